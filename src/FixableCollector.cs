/*
 * A star pickup that registers itself with the HUD through AddExistingStar at start. On player
 * contact it sends AddStar, plays the special sound if especial or force is set, and destroys
 * itself.
 */
using UnityEngine;

public class FixableCollector : OverPlanet
{

    public bool especial;
    public bool force;

    // Use this for initialization
    void Start()
    {
        Utils.PlayerHudScript.SendMessage("AddExistingStar");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(Tag.PLAYER))
        {
            Utils.PlayerHudScript.SendMessage("AddStar");
            if (especial || force) Utils.SoundScript.Play(Sound.Clips.COLLECTOR_ESPECIAL);
            else Utils.SoundScript.Play(Sound.Clips.LUZ);
            Destroy(gameObject);
        }
    }
}
