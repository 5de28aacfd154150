/*
 * Sets off its parent's Detonate handlers when the player touches it. With no target, it
 * broadcasts Detonate at once and destroys itself. With a target, it spins ten times faster and
 * glides toward the target each frame, and when traveling it also takes the camera and pauses the
 * player. It detonates once it comes within half the target's x scale.
 */
using UnityEngine;

public class Detonator : MonoBehaviour, ITargetable
{

    public GameObject target;
    bool activated;

    public bool traveling = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.HasTag(Tag.PLAYER))
        {
            if (target != null)
            {
                activated = true;
                GetComponent<RotatingObject>().speed = GetComponent<RotatingObject>().speed * 10;
                if (traveling)
                {
                    Camera.main.GetComponent<CameraMovement>().SetTarget(gameObject);
                    Utils.PlayerScript.Pause(true);
                }
            }
            else
            {
                transform.parent.BroadcastMessage("Detonate");
                Destroy(this.gameObject);
            }
        }
    }

    void Update()
    {
        if (activated)
        {
            if (Vector3.Distance(transform.position, target.transform.position) < target.transform.lossyScale.x / 2)
            {
                activated = false;
                transform.parent.BroadcastMessage("Detonate");
                Invoke("ReturnCameraToPlayer", 1);
            }
            // Lerping by deltaTime/4 moves a fixed fraction of the remaining gap each frame, about
            // 0.4% at 60 fps, so the glide slows as it closes in.
            transform.position = Vector3.Lerp(transform.position, target.transform.position, Time.deltaTime / 4);
        }
    }

    void ReturnCameraToPlayer ()
    {
        if (traveling)
        {
            Utils.PlayerScript.Pause(false);
            Camera.main.GetComponent<CameraMovement>().SetTarget(Utils.Player, true);
        }
        Destroy(gameObject);
    }

    public Vector3 GetTarget()
    {
        return transform.position;
    }
}
