// Stand-in for the Unity engine: bodies, sphere colliders and the contacts that the host reports. There is no
// simulation: nothing moves bodies by their velocity and no contact is detected.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool freezeRotation;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force / mass;
        }

        public void MovePosition(Vector3 position)
        {
            // The body moves at once here, whereas Unity applies MovePosition during the next
            // physics step.
            transform.position = position;
        }
    }

    public class Collider : Component
    {
        public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct LayerMask
    {
        private int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Spheres(position, radius).ToArray<Collider>();
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask)
        {
            return Spheres(position, radius).Any(s => (layerMask & (1 << s.gameObject.layer)) != 0);
        }

        private static IEnumerable<SphereCollider> Spheres(Vector3 position, float radius)
        {
            // Only SphereColliders count here, each centred on its transform with an unscaled
            // radius, whereas Unity's queries test every collider shape.
            return GameObject.loaded.Select(o => o.GetComponent<SphereCollider>())
                .Where(s => s != null && Vector3.Distance(s.transform.position, position) <= s.radius + radius);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
        public float separation;
    }
}
