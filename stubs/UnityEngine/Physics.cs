// Stand-in for UnityEngine's physics: rigidbodies integrated by velocity and drag, and box
// colliders tested for overlap each step to send the trigger and collision messages. Not a
// physics solver: there is no gravity and no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    /// <summary>
    /// Rigidbody here has no gravity or angular motion, unlike Unity, where useGravity defaults to
    /// true and bodies also spin; the rotation flags in constraints are only stored.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public RigidbodyConstraints constraints;
        Vector3 force;

        public bool freezeRotation
        {
            get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
            set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
        }

        /// <summary>A force in the body's own axes.</summary>
        public void AddRelativeForce(Vector3 f) => force += transform.rotation * f;

        internal void Integrate(float dt)
        {
            velocity += force / mass * dt;
            force = Vector3.zero;
            velocity *= Mathf.Clamp01(1 - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r && r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// Only size is kept, so the box is always centred on the transform's origin, while Unity's
        /// BoxCollider also has a center offset.
        /// </summary>
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>The world-space box around the collider's eight corners.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 h = size * 0.5f;
                var b = new Bounds(transform.TransformPoint(h * -1), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? h.x : -h.x, (i & 2) != 0 ? h.y : -h.y, (i & 4) != 0 ? h.z : -h.z)));
                return b;
            }
        }
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The test uses the transform's position alone and ignores its rotation and scale, which
        /// Unity's OverlapPoint takes into account.
        /// </summary>
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 c = transform.position;
            return Math.Abs(point.x - c.x) <= size.x / 2 && Math.Abs(point.y - c.y) <= size.y / 2;
        }
    }

    public class Collision
    {
        readonly Collider collider;
        internal Collision(Collider other) { collider = other; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }
        internal static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignoredLayers.Contains((layer1, layer2));

        internal static void Reset()
        {
            ignoredLayers.Clear();
            touching.Clear();
        }

        static bool Counts(Collider a, Collider b) =>
            a && b && a.enabled && b.enabled && Engine.IsLive(a) && Engine.IsLive(b)
            && !GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer);

        /// <summary>
        /// Moves the rigidbodies, then sends OnTriggerEnter/Exit and, every step they touch (the first
        /// too), OnTriggerStay (when either box is a trigger)
        /// or OnCollisionEnter to both objects of each pair that has a rigidbody on one side.
        /// </summary>
        internal static void Step(float dt)
        {
            List<Component> live = Engine.LiveObjects().SelectMany(g => g.components).ToList();
            List<Collider> colliders = live.OfType<Collider>().Where(c => c.enabled && !c.destroyed).ToList();
            foreach (Rigidbody rb in live.OfType<Rigidbody>())
                rb.Integrate(dt);

            var bodies = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var boxes = colliders.ToDictionary(c => c, c => c.bounds);
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                if (bodies[a] == null) continue;
                for (int j = 0; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    if (i == j || (bodies[b] != null && j < i) || bodies[b] == bodies[a]) continue;
                    if (Counts(a, b) && boxes[a].Intersects(boxes[b])) now.Add((a, b));
                }
            }

            foreach ((Collider a, Collider b) in now)
            {
                if (!Counts(a, b)) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                bool entered = !touching.Contains((a, b));
                if (trigger && entered) Send(a, b, "OnTriggerEnter", false);
                if (trigger && Counts(a, b)) Send(a, b, "OnTriggerStay", false);
                else if (!trigger && entered) Send(a, b, "OnCollisionEnter", true);
            }
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && Counts(a, b) && (a.isTrigger || b.isTrigger))
                    Send(a, b, "OnTriggerExit", false);
            touching = now;
        }

        static void Send(Collider a, Collider b, string message, bool collision)
        {
            a.gameObject.SendMessage(message, collision ? new Collision(b) : b);
            b.gameObject.SendMessage(message, collision ? new Collision(a) : a);
        }
    }
}
