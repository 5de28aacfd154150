using UnityEngine;

/// <summary>
/// The player (tagged Tag.PLAYER): keeps its status, is lost after drifting too long in space, and
/// dies on the "Kill" message unless immune.
/// </summary>
public class Player : MonoBehaviour
{
    // Seconds the player may drift in SPACE before it is lost.
    public float perdidoEnEspacioTime = 5f;
    // Seconds Kill is ignored after a revive.
    public float inmuneExtraLifeTime = 3f;

    private PStatus status;
    private PStatus pausedStatus;
    private Rigidbody rb;
    private float spaceTime;
    private float initJumpLeft;
    private float inmuneLeft;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        status = PStatus.START;
    }

    void Start()
    {
        status = PStatus.PLANET;
    }

    void Update()
    {
        if (initJumpLeft > 0) initJumpLeft -= Time.deltaTime;
        if (inmuneLeft > 0) inmuneLeft -= Time.deltaTime;

        if (status.IsInSpace())
        {
            spaceTime += Time.deltaTime;
            if (spaceTime > perdidoEnEspacioTime) Kill();
        }
        else
        {
            spaceTime = 0;
        }
    }

    public PStatus GetStatus()
    {
        return status;
    }

    public void SetPerdidoEnEspacioTime(float time)
    {
        perdidoEnEspacioTime = time;
    }

    public void InmuneInExtraLife()
    {
        inmuneLeft = inmuneExtraLifeTime;
    }

    /// <summary>
    /// true holds the body still and keeps the status aside; false gives the status back.
    /// </summary>
    public void Pause(bool pause)
    {
        if (pause)
        {
            pausedStatus = status;
            status = PStatus.STATIC;
            rb.velocity = Vector3.zero;
            rb.isKinematic = true;
        }
        else
        {
            status = pausedStatus;
            rb.isKinematic = false;
        }
    }

    public void ExitLevel()
    {
        status = PStatus.BAILE;
        rb.velocity = Vector3.zero;
        rb.isKinematic = true;
    }

    /// <summary>
    /// Jumps with an initial jump phase of t seconds, during which IsInitJump is true.
    /// </summary>
    public void JumpFree(float t)
    {
        status = PStatus.JUMP;
        initJumpLeft = t;
    }

    public bool IsInitJump()
    {
        return initJumpLeft > 0;
    }

    public Vector3 MovementVector()
    {
        return rb.velocity.normalized;
    }

    void Kill()
    {
        if (inmuneLeft > 0 || status.Equals(PStatus.MUERTE))
            return;
        status = PStatus.MUERTE;
        // The helmet and the soul stay where the player was.
        Instantiate(Resources.Load("Casco"), transform.position, transform.rotation);
        Instantiate(Resources.Load("HemeraAlma"), transform.position, transform.rotation);
        VisualUtils.HidePause();
        Destroy(gameObject);
    }

    // Sent by SpringBooster: the player is launched into space.
    void Transfer()
    {
        status = PStatus.SPACE;
    }

    // Landing; ignored while dead or static, and during the initial jump phase so that a spring
    // touched in the same contact keeps its launch.
    void OnCollisionEnter(Collision collision)
    {
        if (!status.IsStatic() && !IsInitJump() && collision.HasTag(Tag.PLANET, Tag.PLATFORM))
            status = PStatus.PLANET;
    }
}
