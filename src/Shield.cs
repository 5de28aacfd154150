/*
 * A one-use shield. The first player contact parents it to the player at the player's origin and
 * schedules a blinking destruction after 20 seconds. While it is attached, any enemy it touches is
 * destroyed and a cone explosion is spawned under the shield.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

    bool used = false;

    void OnTriggerEnter(Collider other)
    {
        if (other.HasTag(Tag.PLAYER) && !used)
        {
            used = true;
            transform.parent = Utils.Player.transform;
            transform.localPosition = Vector3.zero;
            Invoke("DesactivateShield", 20f);
        }        
        else if (other.HasTag(Tag.ENEMY) && used)
        {
            GameObject explosion = (GameObject)Instantiate(Resources.Load("ConeExplosion"), transform.position, transform.rotation);
            explosion.transform.parent = transform;
            Destroy(other.gameObject);
        }
    }
        void DesactivateShield()
        {
            StartCoroutine(VisualUtils.BlinkDestroyC(transform));
        }
    }
