/// <summary>
/// Holds another set of tuning values named like those in Constants. Nine of them match Constants,
/// while the gravity, distance multiplier, fly, movement, gravity distance and sensor values
/// differ. It has no getters, and the helper methods in Constants read only their own fields.
/// </summary>
public static class Constants3 {
	public static float GRAVITY_FORCE = 45000;
	public static float GRAVITY_FORCE_PLANET = 3500;
	public static float DISTANCE_MULTIPLIER = 0.4f;
	public static float JUMP_FORCE = 18;
	public static float JUMP_HOLD_FORCE = 140;
	public static float FLY_FORCE = 55;
	public static float MOVEMENT_FORCE = 1800;
	public static float HIT_IMPULSE = 10;
	public static float ATM_FRICTION_COEF = 50;
	public static float MAX_VELOCITY = 40;
	public static float MAX_VELOCITY_PLANET = 22;
	public static float MAX_DISTANCE_GRAVITY = 50;
	public static float GRAVITY_SENSOR_FORCE = 50;
	public static float TRAIL_MIN = 0.001f;
	public static float TRAIL_MAX = 0.6f;
}
