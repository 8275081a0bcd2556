// Stand-in for Unity's physics engine (engine not available here): the fixed step (wheels, bodies, joints, contacts, triggers) and the ray cast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class StandIn
    {
        internal class JointState { public Vector3 pos; public Quaternion rot; public Rigidbody linked; }

        class Item { public Collider c; public Rigidbody rb; public bool dyn, mover, solid, trig; public Vector3 move; public Shape s; }

        internal static readonly HashSet<long> ignoredPairs = new HashSet<long>();
        internal static readonly bool[] ignoredLayers = new bool[32 * 32];
        static HashSet<long> contactPairs = new HashSet<long>();
        static Dictionary<long, Collider[]> triggerPairs = new Dictionary<long, Collider[]>();
        static Dictionary<Joint, JointState> jointStates = new Dictionary<Joint, JointState>();
        // this step's non-kinematic bodies that have a parent: Rigidbody.Place leaves them where they are
        internal static List<Rigidbody> looseBodies = new List<Rigidbody>();

        static partial void ResetPhysics()
        {
            PhysicsSceneCleared();
            jointStates.Clear();
            Array.Clear(ignoredLayers, 0, ignoredLayers.Length);
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
        }

        static partial void PhysicsSceneCleared()
        {
            ignoredPairs.Clear();
            contactPairs.Clear();
            triggerPairs.Clear();
        }

        internal static long PairKey(Object a, Object b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x << 32) | y : (y << 32) | x;
        }

        internal static bool Ignored(Collider a, Collider b)
        {
            return ignoredLayers[a.gameObject.layer * 32 + b.gameObject.layer] || ignoredPairs.Contains(PairKey(a, b));
        }

        static partial void PhysicsStep(float dt)
        {
            var items = new List<Item>();
            var live = new HashSet<Collider>();
            var byBody = new Dictionary<Rigidbody, List<Item>>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled) continue;
                var rb = c.attachedRigidbody;
                var it = new Item { c = c, rb = rb, dyn = rb != null && !rb.isKinematic, mover = rb != null || c is CharacterController, trig = c.isTrigger };
                it.solid = Solid(c);
                items.Add(it);
                live.Add(c);
                if (rb == null) continue;
                List<Item> l;
                if (!byBody.TryGetValue(rb, out l)) byBody[rb] = l = new List<Item>();
                l.Add(it);
            }
            var bodies = Object.FindObjectsOfType(typeof(Rigidbody));
            looseBodies.Clear();
            foreach (Rigidbody rb in bodies) if (!rb.isKinematic && rb.transform.parent != null) looseBodies.Add(rb);
            foreach (Rigidbody rb in bodies) { List<Item> l; byBody.TryGetValue(rb, out l); MassProps(rb, l); }
            foreach (var it in items)
            {
                var w = it.c as WheelCollider;
                if (w != null) w.Drive(dt, it.rb == null ? 1 : byBody[it.rb].FindAll(x => x.c is WheelCollider).Count);
            }

            // joints remember their relation before the bodies move, and hold it after
            var states = new Dictionary<Joint, JointState>();
            var linked = new HashSet<long>();
            foreach (Joint j in Object.FindObjectsOfType(typeof(Joint)))
            {
                var rb = j.GetComponent<Rigidbody>();
                if (rb == null) continue;
                JointState s;
                if (!jointStates.TryGetValue(j, out s) || !ReferenceEquals(s.linked, j.connectedBody)) { s = new JointState { linked = j.connectedBody }; j.Bind(s, rb); }
                states[j] = s;
                if (j.connectedBody != null) linked.Add(PairKey(rb, j.connectedBody));
            }
            jointStates = states;
            foreach (Rigidbody rb in bodies) rb.Integrate(dt);
            foreach (var kv in states)
            {
                var rb = kv.Key.GetComponent<Rigidbody>();
                if (!rb.isKinematic) kv.Key.Hold(kv.Value, rb, dt);
            }

            foreach (var it in items)
            {
                it.s = it.c.GetShape();
                var cc = it.c as CharacterController;
                it.move = it.dyn ? it.rb.moved : cc != null ? cc.moved : Vector3.zero;
            }
            foreach (var it in items) { var cc = it.c as CharacterController; if (cc != null) cc.moved = Vector3.zero; }

            // each body's velocity before this step's contacts: every contact of the step reports it, though an earlier one may have stopped the body
            var before = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody rb in bodies) before[rb] = rb.velocity;
            var events = new List<Action>();
            var contacts = new HashSet<long>();
            var touching = new HashSet<Rigidbody>();
            // Each touching pair is pushed apart and has its velocity corrected once per step, in
            // list order; Unity's solver instead iterates over all contacts together.
            for (int i = 0; i < items.Count; i++)
            {
                var A = items[i];
                if (!A.solid) continue;
                for (int k = i + 1; k < items.Count; k++)
                {
                    var B = items[k];
                    if (!B.solid || !(A.dyn || B.dyn) || (A.rb != null && ReferenceEquals(A.rb, B.rb)) || Far(A.s, B.s, A.move - B.move)) continue;
                    long key = PairKey(A.c, B.c);
                    if (Ignored(A.c, B.c) || (A.rb != null && B.rb != null && linked.Contains(PairKey(A.rb, B.rb)))) continue;
                    Vector3 n;
                    float depth;
                    if (!Contact(A.s, B.s, A.move - B.move, out n, out depth)) continue;
                    contacts.Add(key);
                    Vector3 va = A.rb != null ? A.rb.velocity : Vector3.zero, vb = B.rb != null ? B.rb.velocity : Vector3.zero;
                    // Only OnCollisionEnter is sent, once when a pair starts touching; Unity also
                    // sends OnCollisionStay every step the pair keeps touching and OnCollisionExit
                    // when it separates, and this stub sends neither.
                    if (!contactPairs.Contains(key))
                    {
                        Collider ca = A.c, cb = B.c;
                        Vector3 ua, ub;
                        if (A.rb == null || !before.TryGetValue(A.rb, out ua)) ua = va;
                        if (B.rb == null || !before.TryGetValue(B.rb, out ub)) ub = vb;
                        // The one contact point is the centre of the overlap of the two shapes'
                        // bounds; Unity reports points on the colliders' actual surfaces, often
                        // several for one collision.
                        var p = (Vector3.Max(A.s.min, B.s.min) + Vector3.Min(A.s.max, B.s.max)) * 0.5f;
                        events.Add(() =>
                        {
                            Send(ca, "OnCollisionEnter", new Collision { collider = cb, relativeVelocity = ub - ua, contacts = new[] { new ContactPoint { point = p, normal = n, thisCollider = ca, otherCollider = cb } } });
                            Send(cb, "OnCollisionEnter", new Collision { collider = ca, relativeVelocity = ua - ub, contacts = new[] { new ContactPoint { point = p, normal = -n, thisCollider = cb, otherCollider = ca } } });
                        });
                    }
                    float wa = A.dyn ? 1f / A.rb.mass : 0f, wb = B.dyn ? 1f / B.rb.mass : 0f, w = wa + wb;
                    if (A.dyn) Shift(A.rb, n * (depth * wa / w), byBody);
                    if (B.dyn) Shift(B.rb, n * (-depth * wb / w), byBody);
                    var vrel = va - vb;
                    float vn = Vector3.Dot(vrel, n);
                    if (vn < 0f)
                    {
                        // the inward part goes; friction takes up to mu times that from the sliding part
                        var vt = vrel - n * vn;
                        float lt = vt.magnitude, jn = -vn / w, jt = lt > 1e-6f ? Math.Min(lt / w, jn * (Mu(A.c) + Mu(B.c)) * 0.5f) : 0f;
                        var imp = n * jn - (lt > 1e-6f ? vt * (jt / lt) : Vector3.zero);
                        if (A.dyn) A.rb.velocity += imp * wa;
                        if (B.dyn) B.rb.velocity -= imp * wb;
                    }
                    if (A.dyn && !B.dyn) touching.Add(A.rb);
                    if (B.dyn && !A.dyn) touching.Add(B.rb);
                }
            }
            contactPairs = contacts;
            // no contact torques: a body touching a blocking collider loses half its spin each step instead
            foreach (var rb in touching) rb.angularVelocity *= 0.5f;

            var current = new Dictionary<long, Collider[]>();
            for (int i = 0; i < items.Count; i++)
            {
                var A = items[i];
                for (int k = i + 1; k < items.Count; k++)
                {
                    var B = items[k];
                    var d = A.move - B.move;
                    if (!(A.trig || B.trig) || !(A.mover || B.mover) || (A.rb != null && ReferenceEquals(A.rb, B.rb)) || Far(A.s, B.s, d)) continue;
                    long key = PairKey(A.c, B.c);
                    if (Ignored(A.c, B.c) || !(Overlap(A.s, B.s) || Sweep(A.s, B.s, d))) continue;
                    Collider ca = A.c, cb = B.c;
                    current[key] = new[] { ca, cb };
                    string m = triggerPairs.ContainsKey(key) ? "OnTriggerStay" : "OnTriggerEnter";
                    events.Add(() => { Send(ca, m, cb); Send(cb, m, ca); });
                }
            }
            // Unity 4 sends no exit when a collider is destroyed, disabled or deactivated
            foreach (var kv in triggerPairs)
            {
                if (current.ContainsKey(kv.Key) || !live.Contains(kv.Value[0]) || !live.Contains(kv.Value[1])) continue;
                Collider ca = kv.Value[0], cb = kv.Value[1];
                events.Add(() => { Send(ca, "OnTriggerExit", cb); Send(cb, "OnTriggerExit", ca); });
            }
            triggerPairs = current;
            foreach (var e in events) e();
        }

        // To the collider's object and, when the collider sits on a child, to its body's object.
        static void Send(Collider c, string message, object arg)
        {
            if (c == null) return;
            var go = c.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static float Mu(Collider c) { return c.sharedMaterial != null ? c.sharedMaterial.dynamicFriction : 0.6f; }

        static void Shift(Rigidbody rb, Vector3 delta, Dictionary<Rigidbody, List<Item>> byBody)
        {
            rb.Place(rb.transform.position + delta, rb.transform.rotation);
            foreach (var it in byBody[rb]) it.s.c += delta;
        }

        // Centre of mass (unless the script set one) and inertia of a box around the body's solid colliders; a unit box without any.
        static void MassProps(Rigidbody rb, List<Item> items)
        {
            rb.massKnown = true;
            var t = rb.transform;
            Quaternion q = t.rotation, iq = Quaternion.Inverse(q);
            var p = t.position;
            Vector3 mn = Vector3.one * float.MaxValue, mx = -mn;
            bool any = false;
            if (items != null)
                foreach (var it in items)
                {
                    if (!it.solid) continue;
                    Vector3 c, h;
                    Quaternion r;
                    it.c.Box(out c, out r, out h);
                    var rr = iq * r;
                    Vector3 lc = iq * (c - p), e = Collider.Abs(rr * new Vector3(h.x, 0, 0)) + Collider.Abs(rr * new Vector3(0, h.y, 0)) + Collider.Abs(rr * new Vector3(0, 0, h.z));
                    mn = Vector3.Min(mn, lc - e);
                    mx = Vector3.Max(mx, lc + e);
                    any = true;
                }
            if (!any) { mx = Vector3.one * 0.5f; mn = -mx; }
            rb.autoCom = any ? t.InverseTransformPoint(p + q * ((mn + mx) * 0.5f)) : Vector3.zero;
            var s = mx - mn;
            float m = rb.mass / 12f, lo = rb.mass * 1e-4f;
            rb.inertia = new Vector3(Math.Max(m * (s.y * s.y + s.z * s.z), lo), Math.Max(m * (s.x * s.x + s.z * s.z), lo), Math.Max(m * (s.x * s.x + s.y * s.y), lo));
        }

        // A collider that bodies rest on and bump into: not a trigger, not a wheel.
        static bool Solid(Collider c) { return !c.isTrigger && !(c is WheelCollider); }

        // The same, for a body read before its first step: from its enabled colliders.
        internal static void MassProps(Rigidbody rb)
        {
            var l = new List<Item>();
            foreach (var c in rb.GetComponentsInChildren<Collider>())
                if (c.enabled && ReferenceEquals(c.attachedRigidbody, rb)) l.Add(new Item { c = c, solid = Solid(c) });
            MassProps(rb, l);
        }

        // Nearest hit on the mask's layers (wheels are not hit); inside = a collider the ray starts in is hit at 0.
        internal static bool Cast(Ray ray, float maxDistance, int mask, Func<Collider, bool> skip, bool inside, out RaycastHit hit)
        {
            hit = new RaycastHit();
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled || c is WheelCollider || (mask & (1 << c.gameObject.layer)) == 0 || (skip != null && skip(c))) continue;
                float t;
                Vector3 n;
                if (!RayShape(c.GetShape(), ray, inside, out t, out n) || t > best) continue;
                best = t;
                found = true;
                hit = new RaycastHit { collider = c, distance = t, normal = n, point = ray.GetPoint(t) };
            }
            return found;
        }

        /// <summary>
        /// Rays, overlaps, sweeps and contacts here treat every shape that is not a sphere as the
        /// axis-aligned box from min to max; Unity tests each collider's own rotated box, capsule
        /// or mesh.
        /// </summary>
        internal static bool RayShape(Shape s, Ray ray, bool inside, out float t, out Vector3 n)
        {
            Vector3 o = ray.origin, d = ray.direction;
            if (s.sph)
            {
                var m = o - s.c;
                float r = s.e.x, b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - r * r, disc = b * b - c;
                t = 0f;
                n = -d;
                if (c <= 0f) return inside;
                if (b > 0f || disc < 0f) return false;
                t = -b - (float)Math.Sqrt(disc);
                n = (o + d * t - s.c) / r;
                return true;
            }
            if (Slab(o, d, s.min, s.max, out t, out n)) return true;
            t = 0f;
            n = -d;
            return inside && Overlap(new Shape { c = o }, s);
        }

        // Where the line o + d*t enters the box, for t >= 0, and the face normal there; false when it misses or starts inside.
        static bool Slab(Vector3 o, Vector3 d, Vector3 mn, Vector3 mx, out float t, out Vector3 n)
        {
            float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity, sg = 0f;
            int ax = -1;
            t = 0f;
            n = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < mn[i] || o[i] > mx[i]) return false;
                    continue;
                }
                float a = (mn[i] - o[i]) / d[i], b = (mx[i] - o[i]) / d[i], s = -1f;
                if (a > b) { var x = a; a = b; b = x; s = 1f; }
                if (a > t0) { t0 = a; ax = i; sg = s; }
                if (b < t1) t1 = b;
                if (t0 > t1) return false;
            }
            if (ax < 0 || t0 < 0f) return false;
            t = t0;
            n[ax] = sg;
            return true;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.sph && b.sph) return (a.c - b.c).sqrMagnitude <= (a.e.x + b.e.x) * (a.e.x + b.e.x);
            if (a.sph || b.sph)
            {
                Shape sp = a.sph ? a : b, bx = a.sph ? b : a;
                return (Vector3.Max(bx.min, Vector3.Min(bx.max, sp.c)) - sp.c).sqrMagnitude <= sp.e.x * sp.e.x;
            }
            for (int i = 0; i < 3; i++) if (Math.Abs(a.c[i] - b.c[i]) > a.e[i] + b.e[i]) return false;
            return true;
        }

        // a moved by d relative to b this step: whether it passed into b's box.
        static bool Sweep(Shape a, Shape b, Vector3 d)
        {
            float t;
            Vector3 n;
            return d.sqrMagnitude > 0f && Slab(a.c - d, d, b.min - a.e, b.max + a.e, out t, out n) && t <= 1f;
        }

        static bool Far(Shape a, Shape b, Vector3 d)
        {
            for (int i = 0; i < 3; i++) if (Math.Abs(a.c[i] - d[i] * 0.5f - b.c[i]) > a.e[i] + b.e[i] + Math.Abs(d[i]) * 0.5f + 1e-4f) return true;
            return false;
        }

        // Normal (from b to a) and depth along it: from the sweep when a entered b this step, else from the overlap.
        static bool Contact(Shape a, Shape b, Vector3 d, out Vector3 n, out float depth)
        {
            float t;
            if (d.sqrMagnitude > 0f && Slab(a.c - d, d, b.min - a.e, b.max + a.e, out t, out n) && t <= 1f)
            {
                depth = Math.Max(0f, -Vector3.Dot(d, n) * (1f - t));
                return true;
            }
            n = Vector3.zero;
            depth = 0f;
            if (!Overlap(a, b)) return false;
            if (a.sph && b.sph)
            {
                var v = a.c - b.c;
                float l = v.magnitude;
                n = l > 1e-6f ? v / l : Vector3.up;
                depth = a.e.x + b.e.x - l;
                return true;
            }
            if (a.sph || b.sph)
            {
                Shape sp = a.sph ? a : b, bx = a.sph ? b : a;
                var v = sp.c - Vector3.Max(bx.min, Vector3.Min(bx.max, sp.c));
                float l = v.magnitude;
                if (l > 1e-6f)
                {
                    n = a.sph ? v / l : -v / l;
                    depth = sp.e.x - l;
                    return true;
                }
            }
            int ax = 0;
            depth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float o = a.e[i] + b.e[i] - Math.Abs(a.c[i] - b.c[i]);
                if (o < depth) { depth = o; ax = i; }
            }
            n[ax] = a.c[ax] >= b.c[ax] ? 1f : -1f;
            return true;
        }
    }
}
