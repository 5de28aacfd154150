using UnityEngine;

/// <summary>
/// An object that tells the camera which point to aim at when it is the camera's target.
/// </summary>
public interface ITargetable
{
    Vector3 GetTarget();
}
