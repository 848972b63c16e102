// Stand-in for Unity's physics: rigidbodies that move by their velocity (no gravity) and axis-aligned
// box colliders that send OnTriggerEnter / OnCollisionEnter when a pair starts to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * (0.02f / mass);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody body) return body;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal Vector3 Center => transform.position + Vector3.Scale(center, transform.lossyScale);
        internal Vector3 Extents => Vector3.Scale(size, transform.lossyScale) / 2;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Step()
        {
            var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody body in live.Select(o => o.GetComponent<Rigidbody>()).Where(b => b))
                body.transform.position += body.velocity * 0.02f;
            var colliders = live.SelectMany(o => o.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (BoxCollider a in colliders)
            {
                Rigidbody body = a.attachedRigidbody;
                if (!body) continue;
                foreach (BoxCollider b in colliders)
                {
                    if (b == a || b.attachedRigidbody == body || now.Contains((b, a)) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) Enter(a, b, body);
                }
            }
            // Only a pair's first overlap sends a message, and staying or parting sends nothing.
            // Unity also sends the Stay and Exit messages.
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.Center - b.Center, e = a.Extents + b.Extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        // The contact is the middle of the overlap; its normal is the axis of least overlap, pointing from b to a.
        static void Enter(BoxCollider a, BoxCollider b, Rigidbody body)
        {
            Vector3 ca = a.Center, cb = b.Center, ea = a.Extents, eb = b.Extents;
            float Mid(float pa, float pb, float xa, float xb) => (Math.Max(pa - xa, pb - xb) + Math.Min(pa + xa, pb + xb)) / 2;
            var point = new Vector3(Mid(ca.x, cb.x, ea.x, eb.x), Mid(ca.y, cb.y, ea.y, eb.y), Mid(ca.z, cb.z, ea.z, eb.z));
            Vector3 d = ca - cb, depth = ea + eb - new Vector3(Math.Abs(d.x), Math.Abs(d.y), Math.Abs(d.z));
            Vector3 normal = depth.x <= depth.y && depth.x <= depth.z ? new Vector3(Math.Sign(d.x), 0, 0)
                : depth.y <= depth.z ? new Vector3(0, Math.Sign(d.y), 0) : new Vector3(0, 0, Math.Sign(d.z));
            bool trigger = a.isTrigger || b.isTrigger;
            Send(a.gameObject, b, trigger, point, normal);
            Send(b.gameObject, a, trigger, point, -normal);
            if (body.gameObject != a.gameObject) Send(body.gameObject, b, trigger, point, normal);
        }

        static void Send(GameObject receiver, BoxCollider other, bool trigger, Vector3 point, Vector3 normal)
        {
            object argument = trigger ? other : new Collision
            {
                collider = other,
                gameObject = other.gameObject,
                contacts = new[] { new ContactPoint { point = point, normal = normal } }
            };
            foreach (MonoBehaviour m in receiver.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(m, trigger ? "OnTriggerEnter" : "OnCollisionEnter", argument);
        }
    }
}
