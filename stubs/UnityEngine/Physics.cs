// Stand-in for the Unity engine: axis-aligned colliders, rays, the character controller and
// the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>
        /// Unity's bounds follow the collider's real shape and rotation. This base version is only
        /// a box of the object's scale around its position.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        /// <summary>
        /// The box keeps its unrotated size here, while Unity's bounds grow to enclose a rotated
        /// box.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.position + transform.rotation * center, Abs(Vector3.Scale(size, transform.lossyScale))); } }
    }

    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        public Vector3 center;
        public Vector3 velocity { get; private set; }
        public override Bounds bounds { get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); } }

        // Moves by the motion and sets velocity from it; the stand-in does not stop at walls.
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
        }
    }

    /// <summary>
    /// In this stub a Rigidbody is only a marker, with no gravity, mass or velocity, so it never
    /// moves the object the way Unity's does. Contacts counts a collider as moving when one is
    /// present.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = distance;
            foreach (var c in Colliders(Peer.Current).Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var b = c.bounds;
                if (b.Contains(ray.origin) || !Slab(ray, b, out float t, out Vector3 normal) || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, distance = t, collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Raycast(new Ray(start, end - start), out hitInfo, Vector3.Distance(start, end), layerMask);
        }

        // The distance along the ray to the box and the normal of the face it enters.
        static bool Slab(Ray ray, Bounds b, out float enter, out Vector3 normal)
        {
            enter = 0; normal = Vector3.zero;
            float exit = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < min[i] || o[i] > max[i]) return false; continue; }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float sign = -1;
                if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1; }
                if (t1 > enter) { enter = t1; normal = Vector3.zero; normal.x = i == 0 ? sign : 0; normal.y = i == 1 ? sign : 0; normal.z = i == 2 ? sign : 0; }
                exit = Math.Min(exit, t2);
                if (enter > exit) return false;
            }
            return true;
        }

        static List<Collider> Colliders(Peer peer)
        {
            return peer.Active().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();
        }

        // Each frame: overlapping bounds send OnTriggerEnter/Exit where one is a trigger, else
        // OnCollisionEnter, when one of the two moves (a Rigidbody or a CharacterController).
        internal static void Contacts(Peer peer, HashSet<(Collider, Collider)> contacts)
        {
            var all = Colliders(peer);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root || !a.bounds.Intersects(b.bounds)) continue;
                    if (!(Moves(a) || Moves(b))) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // This stub never sends OnTriggerStay, OnCollisionStay or OnCollisionExit, all
                    // of which Unity sends.
                    Send(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)b : new Collision { collider = b });
                    Send(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", trigger ? (object)a : new Collision { collider = a });
                }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                if (a != null && b != null) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static bool Moves(Collider c) { return c is CharacterController || c.GetComponent<Rigidbody>() != null; }

        static void Send(Collider c, string message, object arg)
        {
            if (c != null && c.gameObject.activeInHierarchy) Peer.Catch(() => c.gameObject.Message(message, new[] { arg }));
        }
    }
}
