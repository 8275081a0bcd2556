// Stand-in for Unity's Physics queries and hit records (engine not available here): ray casts, sphere overlaps, ignored pairs, gravity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
        public Transform transform { get { var r = rigidbody; return r != null ? r.transform : collider != null ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
        public Collider thisCollider, otherCollider;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
        public ContactPoint[] contacts;
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { var r = rigidbody; return r != null ? r.transform : collider.transform; } }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        // Nearest hit on the mask's layers; a collider the ray starts inside is not hit; triggers are hit (Unity 4).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return StandIn.Cast(new Ray(origin, direction), distance, layerMask, null, false, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return StandIn.Cast(ray, distance, layerMask, null, false, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit h;
            return Raycast(origin, direction, out h, distance, layerMask);
        }

        // As Unity 4, against the colliders' bounds.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var list = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                var s = c.GetShape();
                if ((Vector3.Max(s.min, Vector3.Min(s.max, position)) - position).sqrMagnitude <= radius * radius) list.Add(c);
            }
            return list.ToArray();
        }

        // The project's layer collision matrix: contacts and triggers between the two layers are skipped.
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            StandIn.ignoredLayers[layer1 * 32 + layer2] = StandIn.ignoredLayers[layer2 * 32 + layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return StandIn.ignoredLayers[layer1 * 32 + layer2]; }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (ignore) StandIn.ignoredPairs.Add(StandIn.PairKey(collider1, collider2));
            else StandIn.ignoredPairs.Remove(StandIn.PairKey(collider1, collider2));
        }
    }
}
