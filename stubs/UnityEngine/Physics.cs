// Stand-in for the Unity engine's physics: colliders as plain shapes, Rigidbody, Collision, layers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal abstract float Radius { get; }

        // The world box around the shape: the core's far points along each axis, widened by the radius.
        public Bounds bounds
        {
            get
            {
                Vector3 c = Center, r = Vector3.one * Radius;
                Vector3 min = new Vector3(Closest(c - Vector3.right * 1e4f).x, Closest(c - Vector3.up * 1e4f).y, Closest(c - Vector3.forward * 1e4f).z) - r;
                Vector3 max = new Vector3(Closest(c + Vector3.right * 1e4f).x, Closest(c + Vector3.up * 1e4f).y, Closest(c + Vector3.forward * 1e4f).z) + r;
                return new Bounds((min + max) / 2, max - min);
            }
        }
        internal abstract Vector3 Center { get; }
        internal abstract Vector3 Closest(Vector3 p);
        internal abstract float Reach { get; }

        // Distance of the two cores by alternating projection (both are convex), then the radii.
        internal bool Overlaps(Collider o)
        {
            Vector3 x = Closest(o.Center), y = x;
            for (int i = 0; i < 16; i++)
            {
                y = o.Closest(x);
                x = Closest(y);
            }
            return Vector3.Distance(x, y) <= Radius + o.Radius;
        }

        internal static float Max(Vector3 v) => Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z)));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override float Radius => radius * Max(transform.lossyScale);
        internal override Vector3 Center => transform.TransformPoint(center);
        internal override Vector3 Closest(Vector3 p) => Center;
        internal override float Reach => Radius;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        Vector3 Axis => direction == 0 ? Vector3.right : direction == 1 ? Vector3.up : Vector3.forward;
        internal override float Radius => radius * Max(Vector3.Scale(transform.lossyScale, Vector3.one - Axis));
        internal override Vector3 Center => transform.TransformPoint(center);
        internal override float Reach => Math.Max(Radius, height * Max(Vector3.Scale(transform.lossyScale, Axis)) / 2);

        internal override Vector3 Closest(Vector3 p)
        {
            float half = Math.Max(0, height * Max(Vector3.Scale(transform.lossyScale, Axis)) / 2 - Radius);
            Vector3 axis = transform.rotation * Axis, c = Center;
            return c + axis * Mathf.Clamp(Vector3.Dot(p - c, axis), -half, half);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override float Radius => 0;
        internal override float Reach => (Vector3.Scale(size, transform.lossyScale) / 2).magnitude;
        internal override Vector3 Center => transform.TransformPoint(center);

        internal override Vector3 Closest(Vector3 p)
        {
            Quaternion q = transform.rotation;
            Vector3 h = Vector3.Scale(size, transform.lossyScale) / 2, v = Quaternion.Inverse(q) * (p - Center);
            h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            return Center + q * new Vector3(Mathf.Clamp(v.x, -h.x, h.x), Mathf.Clamp(v.y, -h.y, h.y), Mathf.Clamp(v.z, -h.z, h.z));
        }
    }

    /// <summary>
    /// This Rigidbody holds no state and never moves: nothing falls under gravity or gets pushed
    /// out of an overlap, unlike Unity's. Here a body only decides which colliders report contacts.
    /// </summary>
    public class Rigidbody : Component { }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        internal Collision(Collider other) { collider = other; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // On a new overlap where one side has a Rigidbody: OnTriggerEnter if either is a trigger, else OnCollisionEnter, on both.
        internal static void Simulate()
        {
            // Only the first frame of an overlap sends a message, and overlapping shapes are never
            // separated. Unity also sends OnCollisionStay and OnCollisionExit, and OnTriggerStay
            // and OnTriggerExit, and it resolves solid contacts.
            var live = Host.components.OfType<Collider>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy)
                .Select(c => (c, body: c.attachedRigidbody, at: c.Center, reach: c.Reach)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = 0; live[i].body is object && j < live.Count; j++)
                {
                    var (a, ra, pa, da) = live[i];
                    var (b, rb, pb, db) = live[j];
                    if (rb is object && j <= i || ReferenceEquals(ra, rb) || (pa - pb).sqrMagnitude > (da + db) * (da + db) || !a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                    Hit(a, ra, b);
                    Hit(b, rb, a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Hit(Collider self, Rigidbody body, Collider other)
        {
            if (self.destroyed || other.destroyed) return;
            string message = self.isTrigger || other.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter";
            object arg = message == "OnTriggerEnter" ? other : (object)new Collision(other);
            self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        // Layers not built in take the next free user layer, as if set up in the project.
        public static int NameToLayer(string layerName)
        {
            // An unknown name is added and gets the next index here. Unity's NameToLayer returns
            // -1 for a layer name that has not been defined.
            if (!names.Contains(layerName)) names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }
}
