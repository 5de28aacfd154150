/*
 * Launches the player on contact while the player is in a planet status. The velocity change
 * points along the spring's up direction plus a fifth of the player's movement vector, scaled by
 * nine times the jump force.
 */
using UnityEngine;
using DG.Tweening;

public class Spring : Platform
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.HasTag(Tag.PLAYER) && Utils.PlayerScript.GetStatus().IsInPlanet())
        {
            if (Utils.PlayerScript.IsInitJump()) {
            }
            Utils.SoundScript.Play(Sound.Clips.SPRING);
            Utils.PlayerScript.JumpFree(0.5f);
            var jumpVector = (((transform.rotation * Vector3.up).normalized + Utils.PlayerScript.MovementVector() / 5) * Constants.JUMP_FORCE * 9f);
            collision.rigidbody.AddForce(jumpVector, ForceMode.VelocityChange);
        }
    }
}
