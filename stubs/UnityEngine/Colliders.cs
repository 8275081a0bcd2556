// Stand-in for Unity's colliders (engine not available here): each is a box (an AABB around the rotated box) or a sphere in world space; wheels and the character controller move on ray and box sweeps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    // A collider's world shape: centre, AABB half extents; a sphere has radius e.x.
    internal struct Shape
    {
        public Vector3 c, e;
        public bool sph;
        public Vector3 min { get { return c - e; } }
        public Vector3 max { get { return c + e; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;
        PhysicMaterial instance;

        // Unity's per-collider copy, named "NAME (Instance)".
        public PhysicMaterial material
        {
            get
            {
                if (instance == null)
                {
                    var s = sharedMaterial;
                    instance = new PhysicMaterial((s != null ? s.name : "Default") + " (Instance)");
                    if (s != null) { instance.dynamicFriction = s.dynamicFriction; instance.staticFriction = s.staticFriction; instance.bounciness = s.bounciness; }
                    sharedMaterial = instance;
                }
                return instance;
            }
            set { instance = sharedMaterial = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get { for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }

        internal virtual bool Sphere { get { return false; } }
        internal virtual bool Upright { get { return false; } }
        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalSize { get { return Vector3.one; } }

        // The oriented box: world centre, rotation, half size (scaled).
        internal void Box(out Vector3 c, out Quaternion r, out Vector3 half)
        {
            var t = transform;
            var s = t.lossyScale;
            c = t.TransformPoint(LocalCenter);
            r = Upright ? Quaternion.identity : t.rotation;
            var h = Vector3.Scale(LocalSize, s) * 0.5f;
            half = new Vector3(Math.Abs(h.x), Math.Abs(h.y), Math.Abs(h.z));
            if (Sphere) { float m = Math.Max(half.x, Math.Max(half.y, half.z)); half = new Vector3(m, m, m); }
        }

        internal Shape GetShape()
        {
            Vector3 c, h;
            Quaternion r;
            Box(out c, out r, out h);
            if (Sphere) return new Shape { c = c, e = h, sph = true };
            return new Shape { c = c, e = Abs(r * new Vector3(h.x, 0, 0)) + Abs(r * new Vector3(0, h.y, 0)) + Abs(r * new Vector3(0, 0, h.z)) };
        }

        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        public Bounds bounds { get { var s = GetShape(); return new Bounds(s.c, s.e * 2f); } }

        public Vector3 ClosestPointOnBounds(Vector3 position) { var s = GetShape(); return Vector3.Max(s.min, Vector3.Min(s.max, position)); }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            float t;
            Vector3 n;
            if (!enabled || !StandIn.RayShape(GetShape(), ray, false, out t, out n) || t > distance) return false;
            hitInfo = new RaycastHit { collider = this, distance = t, normal = n, point = ray.GetPoint(t) };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override bool Sphere { get { return true; } }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }
    }

    // A box of its mesh's bounds (the MeshFilter's mesh when none is set); a unit box without a mesh.
    public class MeshCollider : Collider
    {
        Mesh mesh;
        public bool convex, smoothSphereCollisions;
        public Mesh sharedMesh
        {
            get { if (mesh != null) return mesh; var f = GetComponent<MeshFilter>(); return f != null ? f.sharedMesh : null; }
            set { mesh = value; }
        }
        internal override Vector3 LocalCenter { get { var m = sharedMesh; return m != null ? m.bounds.center : Vector3.zero; } }
        internal override Vector3 LocalSize { get { var m = sharedMesh; return m != null && m.bounds.size.sqrMagnitude > 0f ? m.bounds.size : Vector3.one; } }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    // An upright box of radius and height; Move slides it axis by axis (y, x, z) against solid colliders.
    public class CharacterController : Collider
    {
        /// <summary>
        /// Move never reads slopeLimit or stepOffset here, so the controller neither climbs steps
        /// nor checks slopes as Unity's does; any face in its path stops it on that axis.
        /// </summary>
        public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
        public Vector3 center;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        internal Vector3 moved;
        internal override bool Upright { get { return true; } }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius); } }

        public CollisionFlags Move(Vector3 motion)
        {
            var t = transform;
            var start = t.position;
            var others = new List<Shape>();
            foreach (Collider o in Object.FindObjectsOfType(typeof(Collider)))
                if (o.enabled && !o.isTrigger && !(o is WheelCollider) && !o.transform.IsChildOf(t) && !StandIn.Ignored(this, o)) others.Add(o.GetShape());
            var flags = CollisionFlags.None;
            foreach (int ax in new[] { 1, 0, 2 })
            {
                float m = motion[ax];
                if (m == 0f) continue;
                var s = GetShape();
                float allow = Math.Abs(m);
                foreach (var o in others)
                {
                    bool facing = true;
                    for (int k = 0; k < 3; k++) if (k != ax && Math.Abs(s.c[k] - o.c[k]) >= s.e[k] + o.e[k] - 1e-4f) facing = false;
                    if (!facing) continue;
                    float gap = m > 0 ? (o.c[ax] - o.e[ax]) - (s.c[ax] + s.e[ax]) : (s.c[ax] - s.e[ax]) - (o.c[ax] + o.e[ax]);
                    if (gap < -1e-3f) continue;
                    allow = Math.Min(allow, Math.Max(gap, 0f));
                }
                var p = t.position;
                p[ax] += m > 0 ? allow : -allow;
                t.position = p;
                if (allow < Math.Abs(m) - 1e-6f) flags |= ax != 1 ? CollisionFlags.Sides : m < 0 ? CollisionFlags.Below : CollisionFlags.Above;
            }
            moved += t.position - start;
            isGrounded = (flags & CollisionFlags.Below) != 0;
            collisionFlags = flags;
            return flags;
        }
    }

    public struct WheelHit
    {
        public Vector3 point, normal, forwardDir, sidewaysDir;
        public float force, forwardSlip, sidewaysSlip;
        public Collider collider;
    }

    // A ray down the wheel's -up of radius + suspensionDistance; on the ground a spring-damper force carries the body,
    // brake and side grip act at the contact, and a fully compressed wheel holds the body up like a contact.
    public class WheelCollider : Collider
    {
        public Vector3 center;
        /// <summary>
        /// The wheel's own mass is never read here, because the forces use the rigidbody's mass
        /// shared evenly over the wheels; in Unity it is the mass of the wheel in the simulation.
        /// </summary>
        public float radius = 0.5f, suspensionDistance = 0.1f, motorTorque, brakeTorque, mass = 1f;
        /// <summary>
        /// Drive never reads targetPosition here, so the spring pushes by its compression from full
        /// extension, whereas in Unity the suspension rests at targetPosition along its travel.
        /// </summary>
        public JointSpring suspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        public float rpm { get; private set; }
        public bool isGrounded { get { return grounded; } }
        internal bool grounded;
        internal WheelHit hit;
        internal override bool Sphere { get { return true; } }
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalSize { get { return Vector3.one * (2f * radius); } }

        public bool GetGroundHit(out WheelHit wheelHit) { wheelHit = hit; return grounded; }

        internal void Drive(float dt, int wheels)
        {
            grounded = false;
            var rb = attachedRigidbody;
            var t = transform;
            float sc = Math.Abs(t.lossyScale.y), rad = radius * sc, travel = suspensionDistance * sc;
            var c = t.TransformPoint(center);
            RaycastHit h;
            if (rb == null || !StandIn.Cast(new Ray(c, -t.up), rad + travel, -1, o => o.isTrigger || o.attachedRigidbody == rb || StandIn.Ignored(this, o), true, out h))
            {
                rpm *= 0.99f;
                return;
            }
            grounded = true;
            var n = h.normal;
            var fwd = t.forward;
            fwd = (fwd - n * Vector3.Dot(fwd, n)).normalized;
            var side = Vector3.Cross(n, fwd);
            var pv = rb.GetPointVelocity(c);
            float vf = Vector3.Dot(pv, fwd), vs = Vector3.Dot(pv, side), comp = rad + travel - h.distance;
            // spring and damper kept within what one explicit step of this wheel's share of the mass can take
            float share = rb.mass / wheels, vn = Vector3.Dot(pv, n), hold = 0.5f * share / dt;
            float fs = Math.Max(0f, Math.Min(suspensionSpring.spring, hold / dt) * Math.Min(comp, travel) - Mathf.Clamp(suspensionSpring.damper * vn, -hold * Math.Abs(vn), hold * Math.Abs(vn)));
            if (!rb.isKinematic)
            {
                if (comp > travel)
                {
                    rb.Place(rb.transform.position + n * (comp - travel), rb.transform.rotation);
                    float vb = Vector3.Dot(rb.velocity, n);
                    if (vb < 0f) rb.velocity -= n * vb;
                    fs = Math.Max(fs, share * Physics.gravity.magnitude);
                }
                float bmax = brakeTorque / rad;
                float ff = Mathf.Clamp(motorTorque / rad + Mathf.Clamp(-vf * share / dt, -bmax, bmax), -fs, fs);
                float fl = Mathf.Clamp(-vs * share * 0.5f / dt, -fs, fs);
                rb.AddForceAtPosition(n * fs + fwd * ff + side * fl, h.point);
            }
            rpm = vf / (2f * (float)Math.PI * rad) * 60f;
            // The forwardSlip is always 0 here and sidewaysSlip is the sideways speed at the
            // contact, whereas Unity reports both from its tyre friction model.
            hit = new WheelHit { point = h.point, normal = n, forwardDir = fwd, sidewaysDir = side, force = fs, forwardSlip = 0f, sidewaysSlip = vs, collider = h.collider };
        }
    }
}
