// Part of the stand-in for the engine: plain box physics with no rotation: gravity, push-out,
// collision and trigger messages, and ray casts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>Adds the impulse to the velocity; the mass is 1.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Adds to the velocity even of a kinematic body, which Unity leaves unaffected by
            // forces.
            velocity += force;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Every collider is a box with a center and size in this stub; in Unity only BoxCollider
        /// has these, and other shapes collide by their own form.
        /// </summary>
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The box in world space: center and size in the object's axes, scaled by its world
        /// scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 s = Vector3.Scale(size, scale);
                return new Bounds(transform.position + Vector3.Scale(center, scale), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }
    }

    /// <summary>
    /// Carries only the other collider, whereas Unity's Collision also gives contact points,
    /// relative velocity and the other object.
    /// </summary>
    public class Collision
    {
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float contact = 0.01f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

        internal static void Forget()
        {
            touching.Clear();
            overlapping.Clear();
        }

        internal static void Step(float dt)
        {
            List<Collider> live = Engine.colliders.FindAll(c => c.Live);
            foreach (Rigidbody body in Engine.bodies.ToArray())
            {
                if (!body.destroyed && !body.isKinematic && body.gameObject.activeInHierarchy)
                {
                    // Gravity applies to every non-kinematic body here; Unity also lets a body
                    // turn it off with useGravity.
                    body.velocity += gravity * dt;
                    body.transform.position += body.velocity * dt;
                    PushOut(body, live);
                }
            }

            HashSet<(Collider, Collider)> nowTouching = new HashSet<(Collider, Collider)>();
            HashSet<(Collider, Collider)> nowOverlapping = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider, string)> sends = new List<(Collider, Collider, string)>();
            bool[] moving = live.ConvertAll(c => c.GetComponent<Rigidbody>() is not null).ToArray();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || (!moving[i] && !moving[j]))
                    {
                        continue;
                    }
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (a.bounds.Intersects(b.bounds))
                        {
                            nowOverlapping.Add((a, b));
                            sends.Add((a, b, overlapping.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter"));
                        }
                    }
                    else if (Grown(a.bounds).Intersects(b.bounds))
                    {
                        nowTouching.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            // Only entering a collision is reported; Unity also sends
                            // OnCollisionStay and OnCollisionExit.
                            sends.Add((a, b, "OnCollisionEnter"));
                        }
                    }
                }
            }
            foreach ((Collider a, Collider b) in overlapping)
            {
                if (!nowOverlapping.Contains((a, b)) && a.Live && b.Live)
                {
                    sends.Add((a, b, "OnTriggerExit"));
                }
            }
            touching = nowTouching;
            overlapping = nowOverlapping;

            foreach ((Collider a, Collider b, string message) in sends)
            {
                if (message == "OnCollisionEnter")
                {
                    Engine.SendToObject(a.gameObject, message, new Collision { collider = b });
                    Engine.SendToObject(b.gameObject, message, new Collision { collider = a });
                }
                else
                {
                    Engine.SendToObject(a.gameObject, message, b);
                    Engine.SendToObject(b.gameObject, message, a);
                }
            }
        }

        static Bounds Grown(Bounds b)
        {
            return new Bounds(b.center, b.size + new Vector3(2 * contact, 2 * contact, 2 * contact));
        }

        /// <summary>Moves the body's solid colliders out of every other solid collider along the axis of
        /// least overlap, and stops its velocity toward the other on that axis.</summary>
        static void PushOut(Rigidbody body, List<Collider> live)
        {
            foreach (Collider mine in body.GetComponents<Collider>())
            {
                if (mine.isTrigger || !mine.Live)
                {
                    continue;
                }
                foreach (Collider other in live)
                {
                    if (other.isTrigger || other.gameObject == body.gameObject)
                    {
                        continue;
                    }
                    Bounds a = mine.bounds, b = other.bounds;
                    float[] overlap =
                    {
                        Math.Min(a.max.x, b.max.x) - Math.Max(a.min.x, b.min.x),
                        Math.Min(a.max.y, b.max.y) - Math.Max(a.min.y, b.min.y),
                        Math.Min(a.max.z, b.max.z) - Math.Max(a.min.z, b.min.z)
                    };
                    if (overlap[0] <= 1e-5f || overlap[1] <= 1e-5f || overlap[2] <= 1e-5f)
                    {
                        continue;
                    }
                    int axis = overlap[0] <= overlap[1] && overlap[0] <= overlap[2] ? 0 : overlap[1] <= overlap[2] ? 1 : 2;
                    float[] gap = { a.center.x - b.center.x, a.center.y - b.center.y, a.center.z - b.center.z };
                    float away = gap[axis] >= 0 ? 1 : -1;
                    Vector3 push = new Vector3(axis == 0 ? away * overlap[0] : 0, axis == 1 ? away * overlap[1] : 0, axis == 2 ? away * overlap[2] : 0);
                    body.transform.position += push;
                    Vector3 v = body.velocity;
                    if (axis == 0 && v.x * away < 0) v.x = 0;
                    if (axis == 1 && v.y * away < 0) v.y = 0;
                    if (axis == 2 && v.z * away < 0) v.z = 0;
                    body.velocity = v;
                }
            }
        }

        /// <summary>The nearest live collider, triggers included, that the ray enters; colliders that
        /// hold the ray's origin are not hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider c in Engine.colliders)
            {
                if (!c.Live)
                {
                    continue;
                }
                Bounds b = c.bounds;
                float near = float.MinValue, far = float.MaxValue;
                bool inside = true;
                float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
                float[] lo = { b.min.x, b.min.y, b.min.z };
                float[] hi = { b.max.x, b.max.y, b.max.z };
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    inside &= o[i] > lo[i] && o[i] < hi[i];
                    if (d[i] == 0)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i])
                        {
                            far = float.MinValue;
                        }
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!inside && near <= far && near >= 0 && near < nearest)
                {
                    nearest = near;
                    hit.collider = c;
                    hit.point = ray.origin + ray.direction * near;
                }
            }
            return hit.collider is not null;
        }
    }
}
