// Stand-in for the Unity engine: plain physics. Box colliders are axis-aligned boxes of their
// rotated bounds; bodies fall and fly from their forces; overlaps that begin send the
// trigger and collision messages (see EngineHost.PhysicsStep).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Collider : Component
    {
        bool enabledValue = true;
        public bool isTrigger;
        public bool enabled { get { return enabledValue; } set { enabledValue = value; } }

        /// <summary>
        /// Only BoxCollider overrides this, so colliders of any other kind are skipped by
        /// OverlapSphere here. Unity finds them by their shapes.
        /// </summary>
        internal virtual bool Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 e = Vector3.Scale(transform.lossyScale, size) * 0.5f;
            Quaternion r = transform.rotation;
            Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
            Vector3 half = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            min = c - half;
            max = c + half;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public float mass = 1f;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Acceleration) velocity += force * Time.fixedDeltaTime;
            else velocity += force * Time.fixedDeltaTime / mass;
        }

        /// <summary>Pushes away from the centre, weaker with distance, lifted by upwardsModifier.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 dir = transform.position - from;
            float dist = Vector3.Distance(transform.position, explosionPosition);
            if (dist > explosionRadius) return;
            float falloff = explosionRadius > 0 ? 1f - dist / explosionRadius : 1f;
            // Applied as an impulse divided by mass. Unity's AddExplosionForce uses
            // ForceMode.Force when no mode is given.
            AddForce(dir.normalized * explosionForce * falloff, ForceMode.Impulse);
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += new Vector3(0, -9.81f, 0) * dt;
            transform.position += velocity * dt;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in EngineHost.LiveColliders())
            {
                if (!c.Bounds(out Vector3 min, out Vector3 max)) continue;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x),
                    Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if (Vector3.Distance(nearest, position) <= radius) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                // An unknown name is added as a new layer and gets a bit. Unity's GetMask skips
                // names that are not layers.
                if (!names.Contains(n)) names.Add(n);
                mask |= 1 << names.IndexOf(n);
            }
            return mask;
        }
    }
}
