// Stand-in for the Unity engine (not Unity itself): plain physics. A non-kinematic rigidbody moves
// by its velocity each fixed step, slowed by drag, with frozen axes held; AddForce changes the
// velocity by mass. No gravity, no rotation dynamics and no contact detection: the start reports
// contacts. Raycast tests a ray against the boxes of active, enabled BoxColliders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        internal static readonly List<Rigidbody> all = new List<Rigidbody>();
        public Vector3 velocity;
        public float mass = 1;
        public float drag;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        public Rigidbody() { all.Add(this); }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            force = force / mass;
            if (mode == ForceMode.Force) force = force * Time.fixedDeltaTime;
            velocity += force;
        }

        /// <summary>No rotation dynamics: torque turns nothing.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { }

        internal static void Step(float dt)
        {
            foreach (Rigidbody r in all.ToArray())
            {
                if (r.destroyed || r.isKinematic || !r.gameObject.activeInHierarchy) continue;
                r.velocity = r.velocity * Mathf.Clamp01(1 - r.drag * dt);
                if ((r.constraints & RigidbodyConstraints.FreezePositionX) != 0) r.velocity.x = 0;
                if ((r.constraints & RigidbodyConstraints.FreezePositionY) != 0) r.velocity.y = 0;
                if ((r.constraints & RigidbodyConstraints.FreezePositionZ) != 0) r.velocity.z = 0;
                r.transform.position += r.velocity * dt;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    /// <summary>What OnCollisionEnter gets: the other object.</summary>
    public class Collision
    {
        public Collider collider;
        public Collision(Collider other) { collider = other; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (GameObject go in GameObject.all)
            {
                var box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.activeInHierarchy) continue;
                // The box is taken as axis-aligned around its world center and sized by
                // lossyScale, so the object's rotation is ignored; Unity tests the rotated box.
                Vector3 c = go.transform.TransformPoint(box.center), s = go.transform.lossyScale;
                Vector3 half = new Vector3(Math.Abs(box.size.x * s.x), Math.Abs(box.size.y * s.y), Math.Abs(box.size.z * s.z)) / 2;
                // With near starting at 0, a ray whose origin lies inside a box hits it at
                // distance 0, unlike Unity, where a raycast does not detect colliders it starts
                // inside.
                float near = 0, far = distance;
                if (!Slab(ray.origin.x, ray.direction.x, c.x - half.x, c.x + half.x, ref near, ref far)
                    || !Slab(ray.origin.y, ray.direction.y, c.y - half.y, c.y + half.y, ref near, ref far)
                    || !Slab(ray.origin.z, ray.direction.z, c.z - half.z, c.z + half.z, ref near, ref far)
                    || near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }

        static bool Slab(float origin, float dir, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(dir) < 1e-8f) return origin >= min && origin <= max;
            float a = (min - origin) / dir, b = (max - origin) / dir;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }
}
