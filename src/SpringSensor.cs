/*
 * A trigger form of Spring: any player who enters gets the same sound, free jump and velocity
 * change, without the planet status check.
 */
using UnityEngine;

public class SpringSensor : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.HasTag(Tag.PLAYER))
        {
            if (Utils.PlayerScript.IsInitJump()) {
            }
            Utils.SoundScript.Play(Sound.Clips.SPRING);
            Utils.PlayerScript.JumpFree(0.5f);
            var jumpVector = (((transform.rotation * Vector3.up).normalized + Utils.PlayerScript.MovementVector() / 5) * Constants.JUMP_FORCE * 9f);
            other.GetComponent<Rigidbody>().AddForce(jumpVector, ForceMode.VelocityChange);
        }
    }
}
