// Stand-in for Unity's physics (namespace UnityEngine), not Unity's code: wheels push their body,
// velocity moves it (no gravity, no bounce), axis-aligned boxes send trigger and collision
// messages, and rays hit boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;

        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            float scale = mode == ForceMode.Force ? Time.deltaTime / mass : mode == ForceMode.Acceleration ? Time.deltaTime : mode == ForceMode.Impulse ? 1 / mass : 1;
            velocity = velocity + force * scale;
        }
    }

    /// <summary>A box of this size centred on its transform.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// The box always stays aligned to the world axes and ignores the transform's rotation and
        /// scale, unlike Unity's BoxCollider, which turns and scales with its object.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min => transform.position - size * 0.5f;
        internal Vector3 max => transform.position + size * 0.5f;
    }

    public class WheelCollider : Component
    {
        public float motorTorque, brakeTorque, rpm, radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<T> Live<T>() where T : Component =>
            Engine.objects.Where(o => o.live && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        static Rigidbody Body(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r)
                    return r;
            return null;
        }

        internal static void Step(float dt)
        {
            foreach (WheelCollider wheel in Live<WheelCollider>().ToArray())
            {
                Rigidbody body = Body(wheel.transform);
                if (body == null)
                {
                    wheel.rpm = 0;
                    continue;
                }
                Vector3 forward = wheel.transform.rotation * Vector3.forward, side = wheel.transform.rotation * Vector3.right;
                body.velocity = body.velocity + forward * (wheel.motorTorque / wheel.radius / body.mass * dt);
                float along = Vector3.Dot(body.velocity, forward), brake = wheel.brakeTorque / wheel.radius / body.mass * dt;
                float braked = along > 0 ? MathF.Max(0, along - brake) : MathF.Min(0, along + brake);
                // The wheel grips: the body keeps no speed across it.
                body.velocity = body.velocity + forward * (braked - along) - side * Vector3.Dot(body.velocity, side);
                wheel.rpm = braked / (2 * MathF.PI * wheel.radius) * 60;
            }
            foreach (Rigidbody body in Live<Rigidbody>().ToArray())
                body.transform.position = body.transform.position + body.velocity * dt;

            Collider[] boxes = Live<Collider>().ToArray();
            Rigidbody[] bodies = boxes.Select(c => Body(c.transform)).ToArray();
            Vector3[] mins = boxes.Select(c => c.min).ToArray(), maxs = boxes.Select(c => c.max).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    if (bodies[i] == null && bodies[j] == null || ReferenceEquals(bodies[i], bodies[j]))
                        continue;
                    if (mins[i].x > maxs[j].x || mins[j].x > maxs[i].x || mins[i].y > maxs[j].y || mins[j].y > maxs[i].y || mins[i].z > maxs[j].z || mins[j].z > maxs[i].z)
                        continue;
                    Collider a = boxes[i], b = boxes[j];
                    now.Add((a, b));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!contacts.Contains((a, b)))
                        Touch(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger);
                    Touch(a, b, trigger ? "OnTriggerStay" : "OnCollisionStay", trigger);
                }
            // A contact that ends sends no message here, unlike Unity, which sends OnTriggerExit
            // or OnCollisionExit.
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Touch(Collider a, Collider b, string message, bool trigger)
        {
            Engine.Send(a.gameObject, message, trigger ? b : new Collision { gameObject = b.gameObject }, true, false);
            Engine.Send(b.gameObject, message, trigger ? a : new Collision { gameObject = a.gameObject }, true, false);
        }

        /// <summary>The nearest box along the ray within the distance, skipping a box that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (Collider c in Live<Collider>())
            {
                Vector3 lo = c.min, hi = c.max;
                if (origin.x >= lo.x && origin.x <= hi.x && origin.y >= lo.y && origin.y <= hi.y && origin.z >= lo.z && origin.z <= hi.z)
                    continue;
                // Distances are counted in lengths of direction, which this stub does not
                // normalize, unlike Unity, whose hit distance is in world units.
                float near = 0, far = maxDistance;
                if (Slab(origin.x, direction.x, lo.x, hi.x, ref near, ref far) && Slab(origin.y, direction.y, lo.y, hi.y, ref near, ref far)
                    && Slab(origin.z, direction.z, lo.z, hi.z, ref near, ref far) && near < best)
                    best = near;
            }
            if (float.IsPositiveInfinity(best))
                return false;
            hitInfo.distance = best;
            return true;
        }

        static bool Slab(float o, float d, float lo, float hi, ref float near, ref float far)
        {
            if (MathF.Abs(d) < 1e-8f)
                return o >= lo && o <= hi;
            float t1 = (lo - o) / d, t2 = (hi - o) / d;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return near <= far;
        }
    }
}
