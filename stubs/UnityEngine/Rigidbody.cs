// Stand-in for Unity's Rigidbody (engine not available here): state and force accumulation; StandIn.Physics integrates it each fixed step.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
        FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity;
        public RigidbodyConstraints constraints;
        public CollisionDetectionMode collisionDetectionMode;
        public RigidbodyInterpolation interpolation;

        // pending changes until the next step: velocity, angular impulse (through the inertia), angular velocity
        internal Vector3 dv, dwI, dw, moved;
        // set by the step from the colliders, or on first read before the body's first step: centre of the colliders (local) and the inertia (body axes)
        internal Vector3 autoCom, inertia = new Vector3(1f, 1f, 1f);
        internal bool massKnown;
        bool comSet;
        Vector3 com;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        public Vector3 centerOfMass { get { if (comSet) return com; MassKnown(); return autoCom; } set { com = value; comSet = true; } }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
        public Vector3 inertiaTensor { get { MassKnown(); return inertia; } }

        void MassKnown() { if (!massKnown) StandIn.MassProps(this); }

        public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass); }
        public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return GetPointVelocity(transform.TransformPoint(relativePoint)); }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: dv += force * (dt / mass); break;
                case ForceMode.Acceleration: dv += force * dt; break;
                case ForceMode.Impulse: dv += force / mass; break;
                default: dv += force; break;
            }
        }
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(rotation * force, mode); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Force: dwI += torque * dt; break;
                case ForceMode.Acceleration: dw += torque * dt; break;
                case ForceMode.Impulse: dwI += torque; break;
                default: dw += torque; break;
            }
        }
        public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(rotation * torque, mode); }
        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeTorque(new Vector3(x, y, z), mode); }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        // Linear fall-off to zero at radius, pushing away from the explosion (moved down by upwardsModifier).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            var d = worldCenterOfMass - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            d += Vector3.up * upwardsModifier;
            if (d.sqrMagnitude < 1e-8f) return;
            AddForce(d.normalized * (explosionForce * (explosionRadius > 0f ? 1f - dist / explosionRadius : 1f)), mode);
        }

        // One semi-implicit Euler step: forces and gravity into velocity, drag, constraints, then the pose (turning about the centre of mass).
        internal void Integrate(float dt)
        {
            moved = Vector3.zero;
            if (isKinematic) { dv = dwI = dw = Vector3.zero; return; }
            var t = transform;
            Quaternion q0 = t.rotation;
            Vector3 p0 = t.position, c0 = worldCenterOfMass;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity += dv;
            // The accumulated angular impulse is turned into body axes and divided by the inertia
            // there, so the inertia is always taken as aligned with the transform. Unity also
            // applies an inertiaTensorRotation, which this stub does not have.
            var l = Quaternion.Inverse(q0) * dwI;
            angularVelocity += q0 * new Vector3(l.x / inertia.x, l.y / inertia.y, l.z / inertia.z) + dw;
            dv = dwI = dw = Vector3.zero;
            velocity *= 1f / (1f + drag * dt);
            angularVelocity *= 1f / (1f + angularDrag * dt);
            if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            var c = constraints;
            if ((c & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;
            if ((c & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
            if ((c & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationX) != 0) angularVelocity.x = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationY) != 0) angularVelocity.y = 0f;
            if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) angularVelocity.z = 0f;
            float a = angularVelocity.magnitude * dt;
            Quaternion q1 = q0;
            if (a > 1e-7f)
            {
                q1 = Quaternion.AngleAxis(a * Mathf.Rad2Deg, angularVelocity.normalized) * q0;
                float n = (float)Math.Sqrt(q1.x * q1.x + q1.y * q1.y + q1.z * q1.z + q1.w * q1.w);
                q1 = new Quaternion(q1.x / n, q1.y / n, q1.z / n, q1.w / n);
            }
            moved = velocity * dt;
            if (a > 1e-7f || moved.sqrMagnitude > 0f) Place(c0 + moved - q1 * (Quaternion.Inverse(q0) * (c0 - p0)), q1);
        }

        // A move by the physics: as in Unity, it does not carry the non-kinematic bodies below this one (their own physics places them).
        internal void Place(Vector3 p, Quaternion q)
        {
            var t = transform;
            var below = StandIn.looseBodies.FindAll(b => !ReferenceEquals(b, this) && b.transform.IsChildOf(t));
            var poses = below.ConvertAll(b => new KeyValuePair<Vector3, Quaternion>(b.transform.position, b.transform.rotation));
            t.rotation = q;
            t.position = p;
            for (int i = 0; i < below.Count; i++) { below[i].transform.rotation = poses[i].Value; below[i].transform.position = poses[i].Key; }
        }
    }
}
