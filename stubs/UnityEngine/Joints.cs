// Stand-in for Unity's joints (engine not available here): Fixed and Hinge hold their body in the pose they had to the connected body; Spring keeps it within maxDistance.
using System;

namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring, damper, targetPosition;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, axis = Vector3.right;
        public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;

        // The pose of the connected body (or the world when none).
        internal void Frame(out Vector3 p, out Quaternion q)
        {
            p = connectedBody != null ? connectedBody.transform.position : Vector3.zero;
            q = connectedBody != null ? connectedBody.transform.rotation : Quaternion.identity;
        }

        // Called before the bodies move when the joint is new or its connected body changed: remembers the relation.
        internal virtual void Bind(StandIn.JointState s, Rigidbody rb)
        {
            Vector3 p;
            Quaternion q;
            Frame(out p, out q);
            var iq = Quaternion.Inverse(q);
            s.pos = iq * (rb.transform.position - p);
            s.rot = iq * rb.transform.rotation;
        }

        // Called after the bodies moved.
        internal virtual void Hold(StandIn.JointState s, Rigidbody rb, float dt)
        {
            Vector3 p;
            Quaternion q;
            Frame(out p, out q);
            var t = rb.transform;
            rb.Place(p + q * s.pos, q * s.rot);
            rb.velocity = connectedBody != null ? connectedBody.GetPointVelocity(t.position) : Vector3.zero;
            rb.angularVelocity = connectedBody != null ? connectedBody.angularVelocity : Vector3.zero;
            rb.moved = Vector3.zero;
        }
    }

    public class FixedJoint : Joint { }

    public class HingeJoint : Joint
    {
        public JointSpring spring;
        public bool useSpring;
    }

    // Free between min and maxDistance; beyond, a spring pulls the anchors together (a stiff one acts as a rope).
    public class SpringJoint : Joint
    {
        public float spring = 10f, damper = 0.2f, minDistance, maxDistance;

        internal override void Bind(StandIn.JointState s, Rigidbody rb)
        {
            Vector3 p;
            Quaternion q;
            Frame(out p, out q);
            s.pos = Quaternion.Inverse(q) * (rb.transform.TransformPoint(anchor) - p);
        }

        internal override void Hold(StandIn.JointState s, Rigidbody rb, float dt)
        {
            Vector3 p;
            Quaternion q;
            Frame(out p, out q);
            var cb = connectedBody;
            Vector3 a = rb.transform.TransformPoint(anchor), b = p + q * s.pos, d = a - b;
            float len = d.magnitude, wa = rb.isKinematic ? 0f : 1f / rb.mass, wb = cb != null && !cb.isKinematic ? 1f / cb.mass : 0f;
            if (len <= maxDistance || len < 1e-6f || wa + wb == 0f || spring <= 0f) return;
            var n = d / len;
            float ex = len - maxDistance, vrel = Vector3.Dot(rb.GetPointVelocity(a) - (cb != null ? cb.GetPointVelocity(b) : Vector3.zero), n);
            if (spring * dt * dt * (wa + wb) < 1f)
            {
                var f = n * -(spring * ex + damper * vrel);
                rb.AddForceAtPosition(f, a);
                if (wb > 0f) cb.AddForceAtPosition(-f, b);
                return;
            }
            rb.Place(rb.transform.position - n * (ex * wa / (wa + wb)), rb.transform.rotation);
            if (wb > 0f) cb.Place(cb.transform.position + n * (ex * wb / (wa + wb)), cb.transform.rotation);
            if (vrel <= 0f) return;
            float j = vrel / (wa + wb);
            rb.velocity -= n * (j * wa);
            if (wb > 0f) cb.velocity += n * (j * wb);
        }
    }
}
