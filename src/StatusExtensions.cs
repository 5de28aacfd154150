/*
 * Groups PStatus values into the questions that player code asks: on the surface, jumping, flying,
 * in space, static or dead. It also answers whether atmosphere friction or movement force applies.
 * Several predicates are built from others, so IsInPlanet covers the surface and jumping states
 * plus HIT. GetAnimation maps a status to an animator index.
 */
using UnityEngine;
using DG.Tweening;

public static class StatusExtensions
{
    public static bool IsAffectedByAtmFriction(this PStatus status, bool initJump)
    {
        // ATMOSPHERE always has friction. A jump has friction only when initJump is false.
        return status.Equals(PStatus.ATMOSPHERE) || (status.IsJumping() && !initJump);
    }

    public static bool IsAffectedByAtmFriction(this PStatus status)
    {
        return IsAffectedByAtmFriction(status, false);
    }

    public static bool IsOverPlanetSurface(this PStatus status)
    {
        return status.Equals(PStatus.PLANET) || status.Equals(PStatus.ROLL);
    }

    public static bool IsOverPlanetSurface(this PStatus status, Collision collision, Transform inPlanetPosition)
    {
        // The status counts only when the collision is with the given inPlanetPosition transform.
        bool collisionValid = collision.transform.Equals(inPlanetPosition);
        return status.IsOverPlanetSurface() && collisionValid;
    }

    public static bool IsAffectedByMovementForce(this PStatus status, bool isInMasive)
    {
        // A jumping status gets movement force only when isInMasive is set.
        return status.IsOverPlanetSurface() || (status.IsJumping() && isInMasive);
    }

    public static bool IsInPlanet(this PStatus status)
    {
        return status.Equals(PStatus.PLANET) || status.Equals(PStatus.ROLL) || status.Equals(PStatus.HIT) || status.IsJumping() ;
    }

    public static bool IsFlying(this PStatus status)
    {
        return status.Equals(PStatus.SPACE) || status.Equals(PStatus.ATMOSPHERE);
    }

    public static bool IsJumping(this PStatus status)
    {
        return status.Equals(PStatus.JUMP) || status.Equals(PStatus.DOUBLE_JUMP);
    }

    public static bool IsInSpace(this PStatus status)
    {
        return status.Equals(PStatus.SPACE);
    }

    public static bool IsInTransition(this PStatus status)
    {
        return status.Equals(PStatus.HIT) || status.Equals(PStatus.ROLL);
    }

    public static bool IsVulnerable(this PStatus status)
    {
        return status.Equals(PStatus.PLANET);
    }

    public static bool IsStatic(this PStatus status)
    {
        return status.Equals(PStatus.STATIC) || status.Equals(PStatus.BAILE) || status.Equals(PStatus.START) || status.Equals(PStatus.MUERTE);
    }

    public static bool IsDead(this PStatus status)
    {
        // A scene object named Casco(Clone) counts as dead even when the status is not MUERTE.
        // GameObject.Find searches the whole scene on every call.
        bool cascoInScene = GameObject.Find("Casco(Clone)") != null;
        return cascoInScene || status.Equals(PStatus.MUERTE);
    }

	/* Devuelve: 0 = PLANET, 1 = SPACE, 2 = resto (default), 3 = DANCE, 4 = TAKEOFF, 5 = HIT, 6 = DIE */
	public static int GetAnimation(this PStatus status){
		// Statuses without a case, such as JUMP or ROLL, fall through to 2.
		switch (status) {
		case PStatus.PLANET:
			return 0;
		case PStatus.SPACE:
			return 1;
		case PStatus.BAILE:
			return 3;
		case PStatus.START:
			return 4;
		case PStatus.HIT:
			return 5;
		case PStatus.MUERTE:
			return 6;
		default:
			return 2;
		}
	}
}
