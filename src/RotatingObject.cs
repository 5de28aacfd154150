using UnityEngine;

public class RotatingObject : MonoBehaviour
{
    // Degrees a second about z.
    public float speed;

    void Update()
    {
        transform.Rotate(0, 0, speed * Time.deltaTime);
    }
}
