// Stand-in for the Unity engine: plain physics. Colliders are world boxes or spheres (rotation is
// ignored); rays hit the nearest enabled collider; each step sends trigger and collision messages
// and moves rigidbodies by their velocity, forces and gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity physics on axis-aligned bounds. Colliders report bounds, which ray tests,
    /// overlap checks and character moves read. Physics.Step runs in three stages: it integrates
    /// the rigidbodies on active objects, then sends Enter, Stay or Exit messages by comparing this
    /// step's overlapping pairs with the stored touching set, and lastly lets particle systems
    /// collide.
    /// </summary>
    public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic, ContinuousSpeculative }
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public class Collider : Component
    {
        bool enabledValue = true;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        public bool isTrigger;
        public PhysicMaterial material, sharedMaterial;
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual bool Sphere => false;
        internal virtual float Radius => 0;
        public virtual Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public Vector3 ClosestPoint(Vector3 p) => bounds.ClosestPoint(p);
        public bool Raycast(Ray ray, out RaycastHit hit, float max) => Physics.RayTest(this, ray.origin, ray.direction, max, out hit);
    }
    public class PhysicMaterial : Object { public float bounciness, dynamicFriction, staticFriction; }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override bool Sphere => true;
        internal override float Radius => radius * Mathf.Max(Math.Abs(transform.lossyScale.x), Mathf.Max(Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)));
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * Radius * 2);
    }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        public int direction = 1;
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), BoxCollider.Abs(Vector3.Scale(new Vector3(radius * 2, height, radius * 2), transform.lossyScale)));
    }
    /// <summary>A mesh is a box here: its size is what the scene gives it (a unit box by default).</summary>
    public class MeshCollider : Collider
    {
        public bool convex;
        public Mesh sharedMesh;
        public Vector3 size = Vector3.one;
        public override Bounds bounds => new Bounds(transform.position, BoxCollider.Abs(Vector3.Scale(size, transform.lossyScale)));
    }
    /// <summary>The ground: a wide flat box whose top is at the object's height.</summary>
    public class TerrainCollider : Collider
    {
        public TerrainData terrainData;
        public override Bounds bounds => new Bounds(transform.position + new Vector3(0, -5, 0), new Vector3(100000, 10, 100000));
    }
    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2, stepOffset = 0.3f, slopeLimit = 45;
        public Vector3 center, velocity;
        public bool isGrounded { get; private set; }
        public override Bounds bounds => new Bounds(transform.TransformPoint(center), new Vector3(radius * 2, height, radius * 2));
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            transform.position += motion;
            Bounds b = bounds;
            isGrounded = false;
            foreach (Collider c in Physics.AllColliders())
            {
                if (c == this || c.isTrigger || c.transform.IsChildOf(transform)) continue;
                Bounds o = c.bounds;
                if (!b.Intersects(o)) continue;
                float top = o.max.y;
                float depth = top - b.min.y;
                // A step up to stepOffset; a terrain pushes up whatever still reaches above its surface.
                if (depth >= 0 && (depth <= Mathf.Max(stepOffset, -motion.y + 0.01f) + 0.01f || c is TerrainCollider && b.max.y > top))
                {
                    transform.position += new Vector3(0, depth, 0);
                    isGrounded = true;
                    b = bounds;
                }
            }
            if (Time.deltaTime > 0) velocity = (transform.position - start) / Time.deltaTime;
            // Only the upward step-out is resolved, so this returns Below or None and never Sides
            // or Above, unlike Unity, which also pushes out of walls and ceilings and reports
            // them.
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
        /// <summary>
        /// The y part of speed is kept and added to gravity here, unlike Unity's SimpleMove, which
        /// ignores velocity along y.
        /// </summary>
        public bool SimpleMove(Vector3 speed) { Move((speed + Physics.gravity) * Time.deltaTime); return isGrounded; }
    }
    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
        public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public Vector3 centerOfMass;
        bool sleeping;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 f, ForceMode m = ForceMode.Force)
        {
            sleeping = false;
            switch (m)
            {
                case ForceMode.Force: velocity += f / mass * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += f * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                default: velocity += f; break;
            }
        }
        public void AddForce(float x, float y, float z, ForceMode m = ForceMode.Force) => AddForce(new Vector3(x, y, z), m);
        public void AddRelativeForce(Vector3 f, ForceMode m = ForceMode.Force) => AddForce(transform.TransformDirection(f), m);
        /// <summary>
        /// Acceleration is divided by mass like Force, and the inertia tensor is not used, unlike
        /// Unity, where Acceleration ignores mass.
        /// </summary>
        public void AddTorque(Vector3 t, ForceMode m = ForceMode.Force) => angularVelocity += m == ForceMode.Impulse || m == ForceMode.VelocityChange ? t / (m == ForceMode.Impulse ? mass : 1) : t / mass * Time.fixedDeltaTime;
        public void AddTorque(float x, float y, float z, ForceMode m = ForceMode.Force) => AddTorque(new Vector3(x, y, z), m);
        public void AddRelativeTorque(Vector3 t, ForceMode m = ForceMode.Force) => AddTorque(transform.TransformDirection(t), m);
        /// <summary>
        /// The up argument is ignored in this stub, unlike Unity, which applies it as an upward
        /// modifier to the explosion direction.
        /// </summary>
        public void AddExplosionForce(float force, Vector3 pos, float radius, float up = 0, ForceMode m = ForceMode.Force)
        {
            Vector3 d = transform.position - pos;
            if (d.magnitude > radius) return;
            AddForce(d.normalized * force * (1 - d.magnitude / radius), m);
        }
        /// <summary>
        /// The position is ignored and no torque results, unlike Unity, which also spins the body
        /// when the force is off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 f, Vector3 p, ForceMode m = ForceMode.Force) => AddForce(f, m);
        /// <summary>
        /// The transform moves at once in this stub, unlike Unity, which applies the move in the
        /// next physics step.
        /// </summary>
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
        public void Sleep() { sleeping = true; velocity = angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
        public bool IsSleeping() => sleeping;

        internal void Integrate(float dt)
        {
            // Only the full FreezePosition value stops integration, and single-axis position
            // freezes have no effect, unlike Unity, which holds each frozen axis.
            if (isKinematic || sleeping || dt <= 0 || (constraints & RigidbodyConstraints.FreezePosition) == RigidbodyConstraints.FreezePosition) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity *= 1f / (1 + drag * dt);
            angularVelocity *= 1f / (1 + angularDrag * dt);
            Vector3 next = transform.position + velocity * dt;
            // Solid ground: stop falling on the top of a solid collider below.
            Collider own = GetComponent<Collider>();
            if (own != null && velocity.y < 0)
            {
                Bounds b = own.bounds;
                float half = b.extents.y;
                foreach (Collider c in Physics.AllColliders())
                {
                    if (c.isTrigger || c.transform.IsChildOf(transform) || c.attachedRigidbody != null && !c.attachedRigidbody.isKinematic) continue;
                    Bounds o = c.bounds;
                    Vector3 p = new Vector3(next.x, o.center.y, next.z);
                    if (p.x < o.min.x || p.x > o.max.x || p.z < o.min.z || p.z > o.max.z) continue;
                    float bottomNow = b.min.y, bottomNext = bottomNow + velocity.y * dt;
                    if (bottomNow >= o.max.y - 0.01f && bottomNext < o.max.y)
                    {
                        next.y += o.max.y - bottomNext;
                        velocity = new Vector3(velocity.x * 0.5f, 0, velocity.z * 0.5f);
                    }
                }
            }
            transform.position = next;
            if (!freezeRotation && angularVelocity.sqrMagnitude > 0)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * Mathf.Rad2Deg * dt, angularVelocity) * transform.rotation;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Vector2 textureCoord;
        public int triangleIndex;
    }

    public class ContactPoint { public Vector3 point, normal; public Collider thisCollider, otherCollider; }
    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
        public Rigidbody rigidbody => collider?.attachedRigidbody;
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; } = new ContactPoint[0];
        public ContactPoint GetContact(int i) => contacts[i];
        public int contactCount => contacts.Length;
        /// <summary>
        /// This gives the relative velocity, unlike Unity, where impulse is the total impulse
        /// applied to resolve the contact.
        /// </summary>
        public Vector3 impulse => relativeVelocity;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public static int GetMask(params string[] names) => names.Aggregate(0, (m, n) => m | (1 << NameToLayer(n)));
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        /// <summary>
        /// Only the built-in names in the table are known here, unlike Unity, which also returns
        /// the layers named in project settings.
        /// </summary>
        public static int NameToLayer(string n) { int i = Array.IndexOf(builtin, n); return i; }
        public static string LayerToName(int l) => l >= 0 && l < builtin.Length ? builtin[l] : "";
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~4;
        public const int AllLayers = -1;
        public const int IgnoreRaycastLayer = 4;
        public static bool queriesHitTriggers = true;

        internal static List<Collider> AllColliders() =>
            Engine.AllGameObjects().Where(g => g.InScene && g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList();

        internal static bool RayTest(Collider c, Vector3 o, Vector3 d, float max, out RaycastHit hit)
        {
            hit = default;
            d = d.normalized;
            if (d.sqrMagnitude == 0) return false;
            Bounds b = c.bounds;
            float t;
            Vector3 n;
            if (c.Sphere)
            {
                Vector3 oc = o - b.center; float r = c.Radius;
                float bb = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r, disc = bb * bb - cc;
                if (disc < 0) return false;
                t = -bb - Mathf.Sqrt(disc);
                if (t < 0) return false;
                n = (o + d * t - b.center).normalized;
            }
            else
            {
                float tmin = 0, tmax = max; n = Vector3.zero; Vector3 nn = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    float oi = o[i], di = d[i], mn = b.min[i], mx = b.max[i];
                    if (Math.Abs(di) < 1e-8f) { if (oi < mn || oi > mx) return false; continue; }
                    float t1 = (mn - oi) / di, t2 = (mx - oi) / di;
                    Vector3 axis = Vector3.zero; axis[i] = -Math.Sign(di);
                    if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                    if (t1 > tmin) { tmin = t1; nn = axis; }
                    if (t2 < tmax) tmax = t2;
                    if (tmin > tmax) return false;
                }
                if (b.Contains(o)) return false; // rays starting inside a collider do not hit it
                t = tmin; n = nn;
            }
            if (t > max) return false;
            hit = new RaycastHit { point = o + d * t, normal = n, distance = t, collider = c };
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 o, Vector3 d, float max = Mathf.Infinity, int mask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> l = new List<RaycastHit>();
            foreach (Collider c in AllColliders())
            {
                if ((mask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && (q == QueryTriggerInteraction.Ignore || q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers)) continue;
                if (RayTest(c, o, d, max, out RaycastHit h)) l.Add(h);
            }
            return l.OrderBy(h => h.distance).ToArray();
        }
        public static RaycastHit[] RaycastAll(Ray r, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) => RaycastAll(r.origin, r.direction, max, mask);
        public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float max = Mathf.Infinity, int mask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit[] a = RaycastAll(o, d, max, mask, q);
            hit = a.FirstOrDefault();
            return a.Length > 0;
        }
        public static bool Raycast(Vector3 o, Vector3 d, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) => Raycast(o, d, out _, max, mask);
        public static bool Raycast(Ray r, out RaycastHit hit, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) => Raycast(r.origin, r.direction, out hit, max, mask);
        public static bool Raycast(Ray r, float max = Mathf.Infinity, int mask = DefaultRaycastLayers) => Raycast(r.origin, r.direction, out _, max, mask);
        public static Collider[] OverlapSphere(Vector3 p, float r, int mask = AllLayers) =>
            AllColliders().Where(c => (mask & (1 << c.gameObject.layer)) != 0 && (c.bounds.ClosestPoint(p) - p).magnitude <= r).ToArray();
        /// <summary>
        /// The body is empty, so the pair keeps colliding, unlike Unity, which stops collisions
        /// between the two colliders.
        /// </summary>
        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }

        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool Overlap(Collider a, Collider b)
        {
            if (a.Sphere && b.Sphere) return (a.bounds.center - b.bounds.center).magnitude <= a.Radius + b.Radius;
            if (a.Sphere) return (b.bounds.ClosestPoint(a.bounds.center) - a.bounds.center).magnitude <= a.Radius;
            if (b.Sphere) return (a.bounds.ClosestPoint(b.bounds.center) - b.bounds.center).magnitude <= b.Radius;
            return a.bounds.Intersects(b.bounds);
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.AllGameObjects().Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
                rb.Integrate(dt);
            List<Collider> cs = AllColliders();
            // Each collider's rigidbody once a step; a pair without a rigidbody or a character
            // controller sends nothing.
            Rigidbody[] rbs = cs.Select(c => c.attachedRigidbody).ToArray();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Count; i++)
                for (int j = i + 1; j < cs.Count; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (rbs[i] is null && rbs[j] is null && !(a is CharacterController) && !(b is CharacterController)) continue;
                    if (a.transform.root == b.transform.root && rbs[i] == rbs[j] && !Carried(a, b) && !Carried(b, a)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && rbs[i] is null && rbs[j] is null) continue;
                    if (Overlap(a, b)) now.Add((a, b));
                }
            foreach ((Collider a, Collider b) p in now)
                if (touching.Contains(p)) Pair(p.a, p.b, "Stay"); else Pair(p.a, p.b, "Enter");
            foreach ((Collider a, Collider b) p in touching.ToList())
                if (!now.Contains(p) && p.a && p.b) Pair(p.a, p.b, "Exit");
            touching.Clear();
            foreach ((Collider, Collider) p in now) touching.Add(p);
            foreach (ParticleSystem ps in Engine.AllGameObjects().Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.GetComponents<ParticleSystem>()).ToList())
                ps.Collide(dt);
        }

        // A character controller is a body of its own: carried under another object (a platform),
        // it still meets that object's colliders, though not its own children's.
        static bool Carried(Collider cc, Collider o) => cc is CharacterController && !o.transform.IsChildOf(cc.transform);

        static void Pair(Collider a, Collider b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTrigger" + phase, b); Send(b, "OnTrigger" + phase, a);
            }
            else
            {
                Vector3 rel = (a.attachedRigidbody?.velocity ?? Vector3.zero) - (b.attachedRigidbody?.velocity ?? Vector3.zero);
                Vector3 pt = b.bounds.ClosestPoint(a.bounds.center);
                Send(a, "OnCollision" + phase, new Collision { collider = b, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = pt, normal = (a.bounds.center - pt).normalized, thisCollider = a, otherCollider = b } } });
                Send(b, "OnCollision" + phase, new Collision { collider = a, relativeVelocity = rel, contacts = new[] { new ContactPoint { point = pt, normal = (b.bounds.center - pt).normalized, thisCollider = b, otherCollider = a } } });
            }
        }

        // Messages reach every behaviour on the collider's object and on its rigidbody's object,
        // enabled or not, as in the engine.
        static void Send(Collider c, string msg, object arg)
        {
            if (!c || !c.gameObject.activeInHierarchy) return;
            HashSet<GameObject> targets = new HashSet<GameObject> { c.gameObject };
            if (c.attachedRigidbody != null) targets.Add(c.attachedRigidbody.gameObject);
            foreach (GameObject g in targets)
                foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
                    if (mb) Engine.CallMessage(mb, msg, arg);
        }
    }

    /// <summary>
    /// Joints hold fields only in this stub: nothing links the bodies and breakForce is never
    /// checked, unlike Unity, where joints constrain the connected rigidbodies.
    /// </summary>
    public class Joint : Component { public Rigidbody connectedBody; public float breakForce = Mathf.Infinity; }
    public class HingeJoint : Joint { public bool useMotor, useLimits, useSpring; public JointMotor motor; public JointLimits limits; public float angle; }
    public class FixedJoint : Joint { }
    public struct JointMotor { public float targetVelocity, force; public bool freeSpin; }
    public struct JointLimits { public float min, max; }
}
