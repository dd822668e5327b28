/*
 * Plain stand-in of the Unity engine for this project: colliders as boxes and a falling Rigidbody.
 * When two enabled colliders on active objects start to overlap (in x and y), OnTriggerEnter(other)
 * is called on the behaviours of both objects, while both sides stay active with their colliders
 * enabled, unless their layers are set to ignore each other. No other physics.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Defaults to true, unlike Unity's false, and OnTriggerEnter is sent for every new overlap
        /// whatever this flag says, with no Rigidbody needed on either side.
        /// </summary>
        public bool isTrigger = true;

        internal virtual Vector3 Size
        {
            get { return Vector3.one; }
        }

        internal virtual Vector3 Center
        {
            get { return transform.position; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override Vector3 Size
        {
            // Used as given, not scaled by the transform as a Unity BoxCollider is.
            get { return size; }
        }

        internal override Vector3 Center
        {
            get { return transform.position + center; }
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
    }

    public static class Physics
    {
        /// <summary>
        /// A float applied to y only; Unity's Physics.gravity is a Vector3, by default (0, -9.81,
        /// 0).
        /// </summary>
        public static float gravity = -9.81f;
        static readonly HashSet<long> contacts = new HashSet<long>();
        static readonly HashSet<int> ignoredLayers = new HashSet<int>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore)
            {
                ignoredLayers.Add(LayerPair(layer1, layer2));
            }
            else
            {
                ignoredLayers.Remove(LayerPair(layer1, layer2));
            }
        }

        static int LayerPair(int layer1, int layer2)
        {
            return System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
        }

        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Component c in Engine.LiveComponents(typeof(Rigidbody)))
            {
                Rigidbody body = (Rigidbody)c;
                // A body with useGravity off does not move even with a velocity set, whereas a
                // Unity Rigidbody still moves by its velocity.
                if (body.useGravity && !body.isKinematic)
                {
                    body.velocity.y += gravity * dt;
                    body.transform.position += body.velocity * dt;
                }
            }
            List<Collider> live = new List<Collider>();
            foreach (Component c in Engine.LiveComponents(typeof(Collider)))
            {
                if (((Collider)c).enabled)
                {
                    live.Add((Collider)c);
                }
            }
            HashSet<long> now = new HashSet<long>();
            List<Collider[]> entered = new List<Collider[]>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    if (a.gameObject == b.gameObject || !Overlap(a, b)
                        || ignoredLayers.Contains(LayerPair(a.gameObject.layer, b.gameObject.layer)))
                    {
                        continue;
                    }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now.Add(key);
                    if (!contacts.Contains(key))
                    {
                        entered.Add(new[] { a, b });
                    }
                }
            }
            contacts.Clear();
            contacts.UnionWith(now);
            foreach (Collider[] pair in entered)
            {
                Send(pair[0], pair[1]);
                Send(pair[1], pair[0]);
            }
        }

        internal static void Reset()
        {
            contacts.Clear();
            ignoredLayers.Clear();
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.Center - b.Center;
            Vector3 reach = (a.Size + b.Size) * 0.5f;
            return Mathf.Abs(d.x) < reach.x && Mathf.Abs(d.y) < reach.y;
        }

        static void Send(Collider self, Collider other)
        {
            if (self == null || other == null || !self.enabled || !other.enabled
                || !self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && c.awoken && !c.destroyed)
                {
                    Engine.Call(c, "OnTriggerEnter", other);
                }
            }
        }
    }
}
