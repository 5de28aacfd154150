using UnityEngine;

/// <summary>
/// Main camera: eases toward its target (the player when none is set) and the tk2dCamera's zoom
/// toward targetZoom; an instant request snaps until the next non-instant one.
/// </summary>
public class CameraMovement : MonoBehaviour
{
    public float targetZoom;

    private float startZoom;
    private GameObject target;
    private bool instantMove;
    private bool instantZoom;
    private tk2dCamera tk2dCam;

    void Start()
    {
        tk2dCam = GetComponent<tk2dCamera>();
        startZoom = tk2dCam.ZoomFactor;
        targetZoom = startZoom;
    }

    void Update()
    {
        GameObject followed = target != null ? target : Utils.Player;
        if (followed != null)
        {
            // An ITargetable chooses its own point; the camera keeps its z.
            ITargetable targetable = followed.GetComponent<ITargetable>();
            Vector3 point = targetable != null ? targetable.GetTarget() : followed.transform.position;
            point = new Vector3(point.x, point.y, transform.position.z);
            transform.position = instantMove ? point : Vector3.Lerp(transform.position, point, 5f * Time.deltaTime);
        }
        tk2dCam.ZoomFactor = instantZoom ? targetZoom : Mathf.Lerp(tk2dCam.ZoomFactor, targetZoom, 5f * Time.deltaTime);
    }

    public void SetTarget(GameObject newTarget)
    {
        SetTarget(newTarget, false);
    }

    public void SetTarget(GameObject newTarget, bool instant)
    {
        target = newTarget;
        instantMove = instant;
    }

    public void SetTargetZoom(float zoom)
    {
        SetTargetZoom(zoom, false);
    }

    public void SetTargetZoom(float zoom, bool instant)
    {
        targetZoom = zoom;
        instantZoom = instant;
    }

    /// <summary>
    /// Back to the zoom the camera had at start, e.g. after a revive.
    /// </summary>
    public void SetDefaultExtraLife()
    {
        SetTargetZoom(startZoom);
    }

    /// <summary>
    /// Massive play uses a wider view (a smaller zoom factor).
    /// </summary>
    public void SetCameraMode(bool masive)
    {
        SetTargetZoom(masive ? startZoom * 0.7f : startZoom);
    }
}
