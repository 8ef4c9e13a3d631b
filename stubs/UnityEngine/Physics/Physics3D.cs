// Stand-in for UnityEngine's 3D physics as the main hall uses it (Unity engine): Physics.Raycast
// against enabled BoxColliders on active objects (axis-aligned boxes), Ray and RaycastHit.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal bool Hit(Ray ray, float maxDist, out float t)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            // With tmin starting at 0, a ray that starts inside a box hits it at distance 0 here;
            // Unity's Raycast misses colliders that contain its origin.
            float tmin = 0, tmax = maxDist;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float h = Math.Abs(size[i] * s[i]) / 2, o = ray.origin[i], d = ray.direction[i];
                if (Math.Abs(d) < 1e-8f) { if (o < c[i] - h || o > c[i] + h) return false; continue; }
                float t1 = (c[i] - h - o) / d, t2 = (c[i] + h - o) / d;
                tmin = Math.Max(tmin, Math.Min(t1, t2)); tmax = Math.Min(tmax, Math.Max(t1, t2));
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            // Only BoxColliders count here, unrotated; Unity tests all collider types with their
            // rotation.
            foreach (var b in Engine.AllActive().Where(g => (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<BoxCollider>()))
                if (b.enabled && b.Hit(ray, maxDistance, out float t) && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = b };
                }
            return hitInfo.collider != null;
        }
    }
}
