/*
 * On player contact, plays the spring sound, sends Transfer, and clears the player's velocity and
 * spin. It then fires an impulse of boostImpulse along the booster's up direction.
 */
using UnityEngine;

public class SpringBooster : OverPlanet
{

    void Update()
    {

    }
    public float boostImpulse;
    void OnTriggerEnter(Collider other)
    {
        if (other.HasTag(Tag.PLAYER))
        {
            Utils.SoundScript.Play(Sound.Clips.SPRING);
            Utils.PlayerScript.JumpFree(0.5f);
            Vector3 direction = transform.rotation * Vector3.up;
            other.SendMessage("Transfer");
            // Clearing motion first makes the launch the same whatever the incoming speed.
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            other.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            other.attachedRigidbody.AddForce(direction * boostImpulse, ForceMode.Impulse);
        }
    }
}
