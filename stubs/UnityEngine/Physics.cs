// Stand-in for the Unity engine (UnityEngine): plain physics, no physics engine. Rigidbodies
// integrate velocity, gravity and the forces the code adds; colliders are world-space boxes tested
// each fixed step, and trigger and collision messages go to both sides, as Unity sends them. The only
// response: a moving body is pushed out of a still solid collider (a tank resting on the road).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    /// <summary>A body of mass 1.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// The velocity changes at once here. Unity gathers the force and applies it in the next
        /// simulation step, so there the velocity read right after the call is still the old one.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * dt; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force; break;
                default: velocity += force; break;
            }
        }
        /// <summary>
        /// The position is ignored here, so no torque arises. Unity also turns the body when the
        /// point lies off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier, d = transform.position - from;
            float falloff = explosionRadius <= 0 ? 1 : 1 - Mathf.Clamp01(d.magnitude / explosionRadius);
            AddForce((d == Vector3.zero ? Vector3.up : d.normalized) * explosionForce * falloff, mode);
        }

        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>() ?? gameObject.GetComponents<Rigidbody>().FirstOrDefault(); } }
        protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>The world-space box around the collider's local box.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(LocalCenter), h = Vector3.Scale(LocalSize, transform.lossyScale) * 0.5f;
                Vector3 e = Vector3.zero;
                Quaternion r = transform.rotation;
                foreach (Vector3 axis in new[] { Vector3.right * h.x, Vector3.up * h.y, Vector3.forward * h.z })
                {
                    Vector3 a = r * axis;
                    e += new Vector3(Math.Abs(a.x), Math.Abs(a.y), Math.Abs(a.z));
                }
                return new Bounds(c, e * 2);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return size; } }
    }

    /// <summary>No mesh here: the unit box of its transform.</summary>
    public class MeshCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get { return collider.gameObject; } }
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        /// <summary>
        /// Physics never sets this here, so it stays zero, unlike Unity, which fills in the
        /// relative linear velocity of the two colliders.
        /// </summary>
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static Collider[] Live()
        {
            return Engine.Live<Collider>().Where(c => c.enabled).ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c =>
            {
                Bounds b = c.bounds;
                Vector3 p = Vector3.Max(b.min, Vector3.Min(position, b.max));
                return (p - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }

        internal static void Step()
        {
            foreach (Rigidbody r in Engine.Live<Rigidbody>().ToArray())
                r.Integrate(Time.fixedDeltaTime);
            Collider[] all = Live();
            Bounds[] box = all.Select(c => c.bounds).ToArray();
            Rigidbody[] body = all.Select(c => c.attachedRigidbody).ToArray();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Length; i++)
            {
                if (body[i] == null) continue;
                for (int j = 0; j < all.Length; j++)
                {
                    if (i == j || body[j] == body[i] || body[j] != null && j < i || !box[i].Intersects(box[j])) continue;
                    now.Add(Tuple.Create(all[i], all[j]));
                }
            }
            foreach (Tuple<Collider, Collider> p in now)
            {
                bool trigger = p.Item1.isTrigger || p.Item2.isTrigger;
                if (!trigger && Kinematic(p.Item1) && Kinematic(p.Item2)) continue;
                if (!trigger && Kinematic(p.Item1) != Kinematic(p.Item2))
                {
                    if (Kinematic(p.Item2)) Separate(p.Item1, p.Item2); else Separate(p.Item2, p.Item1);
                }
                string stage = touching.Contains(p) ? "Stay" : "Enter";
                Send(p.Item1, p.Item2, trigger, stage);
            }
            foreach (Tuple<Collider, Collider> p in touching)
                if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy)
                    Send(p.Item1, p.Item2, p.Item1.isTrigger || p.Item2.isTrigger, "Exit");
            touching = now;
        }

        /// <summary>Moves the body of a out of b along the axis of least overlap and stops it on that axis.</summary>
        static void Separate(Collider a, Collider b)
        {
            Bounds x = a.bounds, y = b.bounds;
            Vector3 d = x.center - y.center, push = Vector3.zero;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                push[i] = x.extents[i] + y.extents[i] - Math.Abs(d[i]);
                if (push[i] < push[axis]) axis = i;
            }
            Rigidbody r = a.attachedRigidbody;
            Vector3 move = Vector3.zero;
            move[axis] = d[axis] < 0 ? -push[axis] : push[axis];
            r.transform.position += move;
            if (r.velocity[axis] * move[axis] < 0) { Vector3 v = r.velocity; v[axis] = 0; r.velocity = v; }
        }

        static bool Kinematic(Collider c) { Rigidbody r = c.attachedRigidbody; return r == null || r.isKinematic; }

        static void Send(Collider a, Collider b, bool trigger, string stage)
        {
            Deliver(a, b, trigger, stage);
            if (a && b) Deliver(b, a, trigger, stage);
        }

        static void Deliver(Collider self, Collider other, bool trigger, string stage)
        {
            if (!self || !other || !self.gameObject.activeInHierarchy) return;
            object arg = trigger ? (object)other : new Collision { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + stage;
            List<GameObject> targets = new List<GameObject> { self.gameObject };
            Rigidbody r = self.attachedRigidbody;
            if (r != null && r.gameObject != self.gameObject) targets.Add(r.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour m in g.GetComponents<MonoBehaviour>())
                    if (m.enabled && m.gameObject.activeInHierarchy) Messages.Send(m, message, arg);
        }
    }
}
