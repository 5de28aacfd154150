/*
 * Runs an asteroid that stays dormant until it is seen. Start turns the component off, and only
 * asteroids that pass the HasParentTag PLANET check run the base start and later orbit their
 * parent in Update. Becoming visible calls Activate, which broadcasts Activate under the planet
 * and schedules CheckEnabled, so the whole group wakes together. Once the player is more than 100
 * units away, the group sleeps together through DeActivate. Entering an ATMOS trigger sets the
 * gravity target and shows the trail and halo, and hitting a planet, platform or enemy explodes
 * it.
 */
using UnityEngine;
using DG.Tweening;
using ControlFreak2;

public class Asteroid : AffectedByGravity
{
    private bool isRotate;
    private float rotationPerSecond = 25f;

    #region public methods
    protected override void Start()
    {
        if (transform.HasParentTag(Tag.PLANET))
        {
            base.Start();
            isRotate = true;
        }
        // The component is disabled even when it rotates, so Update stays idle until Activate
        // turns it back on.
        enabled = false;
    }

    void Update()
    {
        if (isRotate && transform.parent != null)
        {
            transform.RotateAround(transform.parent.position, Vector3.back, rotationPerSecond * Time.deltaTime);
        }
    }

    public override void FixAndInit()
    {
        base.Start();
    }

    public override void FixRotationAndInit()
    {

    }

    protected override void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(Tag.ATMOS))
        {
            gravityTarget = other.transform.position;
            gameObject.GetComponent<TrailRenderer>().enabled = true;
            if (transform.Find("Halo") != null) transform.Find("Halo").gameObject.SetActive(true);
            if (GetComponent<Renderer>().isVisible)
                Utils.SoundScript.Play(Sound.Clips.METEOR);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.HasTag(Tag.PLANET) || collision.HasTag(Tag.PLATFORM))
        {
            // The explosion happens at the first contact point rather than at the asteroid's
            // centre.
            Kill(collision.contacts[0].point);
        }
        else if (collision.HasTag(Tag.ENEMY))
        {
            collision.gameObject.SendMessage("Kill");
            Kill(transform.position);
        }
        if (!collision.HasTag(Tag.ASTEROID))
        {
            Detach();
        }
    }

    public bool isInAtm()
    {
        return gravityTarget != null;
    }

    public void Kill()
    {
        Kill(transform.position);
    }

    public void Kill(Vector3 exp)
    {
        VisualUtils.CreateExplosion("ExplosionTrianguloRojo", exp);
        gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        Destroy(gameObject);
    }

    #endregion

    void OnBecameVisible()
    {        
        Activate();
    }

    public void Activate()
    {
        if (enabled)
            return;
        // This must be set before the broadcast, because the broadcast reaches this asteroid again
        // and the enabled check above is what stops the recursion.
        enabled = true;
        if (transform.parent != null && transform.parent.gameObject.CompareTag(Tag.PLANET))
        {
            transform.parent.BroadcastMessage("Activate");
            // The first check runs after 10 seconds and then every 5. DeActivate cancels it.
            InvokeRepeating("CheckEnabled", 10f, 5f);
        }
    }

    public void DeActivate()
    {
        enabled = false;
        CancelInvoke("CheckEnabled");
    }

    void CheckEnabled()
    {
        if (transform.parent != null && transform.parent.gameObject.CompareTag(Tag.PLANET)
            && Vector3.Distance(Utils.Player.transform.position, transform.position) > 100)
        {
            transform.parent.BroadcastMessage("DeActivate");
        }
    }
}
