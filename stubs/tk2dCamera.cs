// Stand-in for the 2D camera plug-in component (tk2dCamera): only its zoom factor is read.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    public float ZoomFactor = 1f;
}
