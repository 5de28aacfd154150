// Stand-in for the engine's physics, without simulation: bodies move by their velocity on each fixed
// step (Engine.Step), colliders are boxes from their transform, and rays and lines are cast against
// those boxes. Trigger and collision messages are sent by the host with a Collision it builds.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.Force) velocity += force / mass * Time.fixedDeltaTime;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else velocity += force;
        }
    }

    /// <summary>A box of size (scaled by the transform) around the object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool enabled = true;

        public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale)); } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>What an object is told about the other one in OnCollisionEnter; the host builds it.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        public Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Cast(ray, float.MaxValue, -1, out hit); }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask)
        {
            return Cast(new Ray(start, end - start), Vector3.Distance(start, end), layerMask, out hit);
        }

        /// <summary>The nearest active collider on the layers of the mask that the ray meets within maxDistance.</summary>
        static bool Cast(Ray ray, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                float distance;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!c.bounds.IntersectRay(ray, out distance) || distance > maxDistance || distance >= best) continue;
                best = distance;
                hit = new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) };
            }
            return hit.collider != null;
        }
    }

    public struct JointMotor
    {
        public float targetVelocity;
        public float force;
    }

    public class HingeJoint : Component
    {
        public Vector3 anchor;
        public Vector3 axis = Vector3.right;
        public Rigidbody connectedBody;
        public JointMotor motor;
        public bool useMotor;
    }
}
