/// <summary>
/// Holds tunable physics and movement values as public static fields that stay writable at run
/// time, plus getters that choose a value from an isMasive flag and a PStatus. Each getter reads
/// the fields on every call, so a field changed at run time shows up in later results.
/// </summary>
public static class Constants {
	public static float GRAVITY_FORCE = 38000;
	public static float GRAVITY_FORCE_PLANET = 3500;
	public static float DISTANCE_MULTIPLIER = 0.42f;
	public static float JUMP_FORCE = 18;
	public static float JUMP_HOLD_FORCE = 140;
	public static float FLY_FORCE = 45;
	public static float MOVEMENT_FORCE = 1600;
	public static float HIT_IMPULSE = 10;
	public static float ATM_FRICTION_COEF = 50;
	public static float MAX_VELOCITY = 40;
	public static float MAX_VELOCITY_PLANET = 22;
	public static float MAX_VELOCITY_PLANET_ACCELERATE = 13;
	public static float FIX_VELOCITY_RECOVER_AFTER_JUMP = 10;
	public static float MAX_DISTANCE_GRAVITY = 35;
	public static float GRAVITY_SENSOR_FORCE = 15;
	public static float HIT_FIX_VELOCITY = 18;
	public static float DOUBLE_JUMP_FIX_VELOCITY = 18;
	public static float TRAIL_MIN = 0.001f;
	public static float TRAIL_MAX = 0.6f;

	public static float GetMovementForce(bool isMasive) {
		if (isMasive) return MOVEMENT_FORCE * 1.3f;
		return MOVEMENT_FORCE;
	}
	public static float GetJumpForce(bool isMasive) {
		if (isMasive) return JUMP_FORCE * 1.2f;
		return JUMP_FORCE;
	}
	/// <summary>
	/// With the flag set, the result comes from JUMP_FORCE, not FLY_FORCE: 18 / 1.5 = 12, against
	/// 45 without it.
	/// </summary>
	public static float GetFlyForce(bool isMasive) {
		if (isMasive) return JUMP_FORCE / 1.5f;
		return FLY_FORCE;
	}
	/// <summary>
	/// A flying status wins over the flag and gives 40; otherwise isMasive gives 22 * 1.5 = 33,
	/// else 22.
	/// </summary>
	public static float GetMaxVelocity(PStatus status, bool isMasive) {
		if (status.IsFlying()) return MAX_VELOCITY;
		if (isMasive) return MAX_VELOCITY_PLANET * 1.5f;
		return MAX_VELOCITY_PLANET;
	}
	public static float GetMaxVelocityAcelerate(bool isMasive) {
		// A fixed 11, lower than the default 13, and not derived from any field.
		if (isMasive) return 11;
		return MAX_VELOCITY_PLANET_ACCELERATE;
	}
}
