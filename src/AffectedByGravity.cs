using UnityEngine;

/// <summary>
/// Pulls the object's Rigidbody toward gravityTarget, or toward the closest planet when none is
/// set, once Start has turned gravity on.
/// </summary>
public class AffectedByGravity : MonoBehaviour
{
    protected Vector3? gravityTarget;
    protected bool gravityOn;
    protected Rigidbody rb;

    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody>();
        gravityOn = true;
    }

    protected void FixedUpdate()
    {
        if (!gravityOn)
            return;
        Vector3? centre = GravityCentre();
        if (centre == null)
            return;
        // Falls off with the square of the distance, never stronger than at 1 unit.
        Vector3 toCentre = centre.Value - transform.position;
        float distance = toCentre.magnitude;
        float force = Constants.GRAVITY_FORCE_PLANET * rb.mass / Mathf.Max(1f, distance * distance * Constants.DISTANCE_MULTIPLIER);
        rb.AddForce(toCentre.normalized * force, ForceMode.Force);
    }

    /// <summary>
    /// Unit vector from the gravity centre to the object; up when there is no centre.
    /// </summary>
    public Vector3 Normal()
    {
        Vector3? centre = GravityCentre();
        if (centre == null)
            return Vector3.up;
        return (transform.position - centre.Value).normalized;
    }

    /// <summary>
    /// Takes the object off its parent planet.
    /// </summary>
    public void Detach()
    {
        transform.parent = null;
    }

    public virtual void FixAndInit()
    {
        Start();
    }

    public virtual void FixRotationAndInit()
    {
        transform.rotation = Quaternion.FromToRotation(Vector3.up, Normal());
        Start();
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
    }

    private Vector3? GravityCentre()
    {
        if (gravityTarget != null)
            return gravityTarget;
        Transform planet = transform.GetClosestPlanet();
        if (planet == null)
            return null;
        return planet.position;
    }
}
