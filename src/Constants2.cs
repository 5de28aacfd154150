/*
 * Holds a second set of physics values with some of the same field names as Constants, at much
 * smaller magnitudes.
 */
using UnityEngine;

public static class Constants2 {
	public static float GRAVITY_FORCE = 1000;
	public static float GRAVITY_FORCE_PLANET = 50;
	public static float DISTANCE_MULTIPLIER = 0.5f;
	public static float JUMP_FORCE = 10;
	public static float FLY_FORCE = 15;
	public static float MOVEMENT_FORCE = 8;
}
