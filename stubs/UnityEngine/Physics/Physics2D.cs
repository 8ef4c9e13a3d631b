// Stand-in for UnityEngine's 2D physics (Unity engine): Rigidbody2D moves by its velocity each fixed
// step; enabled colliders on active objects (boxes, circles; capsules as boxes; rotated boxes as their
// bounding box) are tested pairwise and raise OnTrigger*2D / OnCollision*2D. A dynamic body's solid
// colliders stop at the solid colliders that have no Rigidbody2D (walls, gates), sliding along them,
// and are pushed out of one they are in; bodies are not pushed apart from each other; layers collide
// unless IgnoreLayerCollision (the project's collision matrix) says otherwise; queries (Raycast,
// RaycastAll, OverlapCircleAll) test the same shapes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public RigidbodyType2D bodyType;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        [NonSerialized] Vector2 force;

        public void AddForce(Vector2 f)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            force += f;
        }
        internal void Step(float dt, IEnumerable<Collider2D> own, (Collider2D c, Shape2D s)[] walls)
        {
            if (bodyType == RigidbodyType2D.Static) { velocity = Vector2.zero; return; }
            velocity += force / mass * dt;
            force = Vector2.zero;
            Vector2 move = velocity * dt;
            if (bodyType == RigidbodyType2D.Dynamic) move = Physics2D.Stop(this, own, walls, move);
            transform.position += (Vector3)move;
        }
    }

    /// <summary>A collider's world shape: a circle (c, r) or an axis-aligned box (c, half).</summary>
    internal struct Shape2D
    {
        public bool circle; public Vector2 c, half; public float r;
        public Vector2 Min => circle ? c - new Vector2(r, r) : c - half;
        public Vector2 Max => circle ? c + new Vector2(r, r) : c + half;
        Vector2 Closest(Vector2 p) => new Vector2(Mathf.Clamp(p.x, c.x - half.x, c.x + half.x), Mathf.Clamp(p.y, c.y - half.y, c.y + half.y));

        /// <summary>Whether the shapes overlap, or come closer than skin.</summary>
        public bool Overlaps(Shape2D o, float skin = 0)
        {
            if (circle && o.circle) return (c - o.c).sqrMagnitude < (r + o.r + skin) * (r + o.r + skin);
            if (circle) return (o.Closest(c) - c).sqrMagnitude < (r + skin) * (r + skin);
            if (o.circle) return (Closest(o.c) - o.c).sqrMagnitude < (o.r + skin) * (o.r + skin);
            return Math.Abs(c.x - o.c.x) < half.x + o.half.x + skin && Math.Abs(c.y - o.c.y) < half.y + o.half.y + skin;
        }
        public Shape2D Moved(Vector2 d) { var s = this; s.c += d; return s; }
        /// <summary>The shortest move along one axis that takes this shape's box out of o's box.</summary>
        public Vector2 Out(Shape2D o)
        {
            Vector2 best = Vector2.zero;
            for (int i = 0; i < 2; i++)
                foreach (float d in new[] { o.Max[i] - Min[i], o.Min[i] - Max[i] })
                    if (best == Vector2.zero || Math.Abs(d) < best.magnitude) { best = Vector2.zero; best[i] = d; }
            return best;
        }
        /// <summary>Distance along the unit direction d at which the ray from o enters the shape (0 when it starts inside).</summary>
        public bool Ray(Vector2 o, Vector2 d, float maxDist, out float t)
        {
            t = 0;
            if (circle)
            {
                Vector2 m = o - c;
                float b = Vector2.Dot(m, d), cc = m.sqrMagnitude - r * r;
                if (cc <= 0) return true;
                float disc = b * b - cc;
                if (b > 0 || disc < 0) return false;
                t = -b - (float)Math.Sqrt(disc);
                return t <= maxDist;
            }
            float tmin = 0, tmax = maxDist;
            for (int i = 0; i < 2; i++)
            {
                float lo = c[i] - half[i], hi = c[i] + half[i];
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo || o[i] > hi) return false; continue; }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal abstract Shape2D Shape();
        internal Vector2 Center => transform.TransformPoint(offset);
        internal Vector2 Scale { get { var s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal Shape2D Box(Vector2 size)
        {
            Vector2 h = Vector2.Scale(size, Scale) / 2;
            float a = transform.eulerAngles.z * Mathf.Deg2Rad, cos = Math.Abs((float)Math.Cos(a)), sin = Math.Abs((float)Math.Sin(a));
            return new Shape2D { c = Center, half = new Vector2(cos * h.x + sin * h.y, sin * h.x + cos * h.y) };
        }
    }
    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; internal override Shape2D Shape() => Box(size); }
    public class CapsuleCollider2D : Collider2D { public Vector2 size = new Vector2(0.5f, 1); internal override Shape2D Shape() => Box(size); }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Shape2D Shape() => new Shape2D { circle = true, c = Center, r = radius * Math.Max(Scale.x, Scale.y) };
    }

    public struct ContactPoint2D { public Vector2 point; }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public ContactPoint2D[] contacts;
        public GameObject gameObject => rigidbody != null ? rigidbody.gameObject : collider.gameObject;
        public Transform transform => gameObject.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        static IEnumerable<Collider2D> Colliders(int mask) => Engine.AllActive()
            .Where(g => (mask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (var c in Colliders(layerMask))
                if (c.Shape().Ray(origin, d, distance, out float t)) hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, distance = t });
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            var probe = new Shape2D { circle = true, c = point, r = radius };
            return Colliders(layerMask).Where(c => c.Shape().Overlaps(probe)).ToArray();
        }
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapCircleAll(point, 1e-4f, layerMask).FirstOrDefault();

        static readonly int[] ignored = new int[32];
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignored[layer1] |= 1 << layer2; ignored[layer2] |= 1 << layer1; }
            else { ignored[layer1] &= ~(1 << layer2); ignored[layer2] &= ~(1 << layer1); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (ignored[layer1] & (1 << layer2)) != 0;

        // ---- the fixed step ----
        static List<(Collider2D a, Collider2D b)> touching = new List<(Collider2D, Collider2D)>();
        // A body stopped at a wall rests this close to it, and still touches it.
        const float Skin = 0.01f;

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register() => Engine.FixedStep += Step;

        static void Step()
        {
            var objects = Engine.AllActive().ToList();
            var colliders = objects.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).Select(c => (c, rb: c.attachedRigidbody)).ToList();
            var walls = colliders.Where(x => !x.c.isTrigger && x.rb == null).Select(x => (x.c, s: x.c.Shape())).ToArray();
            var own = colliders.Where(x => !x.c.isTrigger && x.rb != null).ToLookup(x => x.rb, x => x.c);
            foreach (var rb in objects.SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList()) if (rb) rb.Step(Time.fixedDeltaTime, own[rb], walls);
            // Sorted by left edge, each collider is tested only against those that start before its right edge.
            var cols = colliders.Select(x => (x.c, s: x.c.Shape(), x.rb)).OrderBy(x => x.s.Min.x).ToArray();
            var minX = cols.Select(x => x.s.Min.x).ToArray();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Length; i++)
            {
                float maxX = cols[i].s.Max.x + Skin;
                for (int j = i + 1; j < cols.Length && minX[j] <= maxX; j++)
                {
                    Collider2D a = cols[i].c, b = cols[j].c;
                    bool wall = !a.isTrigger && !b.isTrigger && (cols[i].rb == null || cols[j].rb == null);
                    if (ReferenceEquals(cols[i].rb, cols[j].rb) || !cols[i].s.Overlaps(cols[j].s, wall ? Skin : 0)) continue;
                    if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            var before = new HashSet<(Collider2D, Collider2D)>(touching);
            var after = new HashSet<(Collider2D, Collider2D)>(now);
            touching = now;
            foreach (var p in now) Raise(p.Item1, p.Item2, before.Contains(p) ? "Stay" : "Enter");
            foreach (var p in before) if (!after.Contains(p)) Raise(p.Item1, p.Item2, "Exit");
        }

        /// <summary>The part of the move that takes none of the body's solid colliders into a wall, on a layer that collides,
        /// axis by axis so that the body slides along the wall; the velocity stops on a blocked axis. A wall the body is
        /// already in (a gate shut on it) first pushes it out the shorter way, as Unity's solver does.</summary>
        internal static Vector2 Stop(Rigidbody2D rb, IEnumerable<Collider2D> own, (Collider2D c, Shape2D s)[] walls, Vector2 move)
        {
            var pairs = (from c in own let s = c.Shape() from w in walls
                         where !GetIgnoreLayerCollision(c.gameObject.layer, w.c.gameObject.layer)
                         select (s, w: w.s)).ToArray();
            Vector2 done = Vector2.zero;
            foreach (var p in pairs) if (p.s.Moved(done).Overlaps(p.w)) done += p.s.Moved(done).Out(p.w);
            pairs = pairs.Where(p => !p.s.Moved(done).Overlaps(p.w)).ToArray();
            bool Enters(Vector2 d) => pairs.Any(p => p.s.Moved(d).Overlaps(p.w));
            for (int axis = 0; axis < 2; axis++)
            {
                Vector2 step = Vector2.zero;
                step[axis] = move[axis];
                if (step[axis] == 0 || !Enters(done + step)) { done += step; continue; }
                float lo = 0, hi = 1; // the largest part of the step that enters no wall
                for (int i = 0; i < 16; i++) { float mid = (lo + hi) / 2; if (Enters(done + step * mid)) hi = mid; else lo = mid; }
                done += step * lo;
                rb.velocity[axis] = 0;
            }
            return done;
        }

        // Physics2D.callbacksOnDisable (on by default): a destroyed object's contacts end at once, both sides told.
        internal static void EndContacts(GameObject go)
        {
            var gone = new HashSet<GameObject>(go.SelfAndDescendants(true));
            foreach (var p in touching.Where(p => gone.Contains(p.a.gameObject) || gone.Contains(p.b.gameObject)).ToList())
            {
                touching.Remove(p);
                Raise(p.a, p.b, "Exit");
            }
        }

        static void Raise(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            Deliver(a, b, phase, trigger);
            Deliver(b, a, phase, trigger);
        }
        // Like Unity, the message goes to the collider's object and to its rigidbody's object.
        static void Deliver(Collider2D self, Collider2D other, string phase, bool trigger)
        {
            if (!self) return;
            object arg = other;
            if (!trigger)
            {
                Shape2D s = self.Shape(), o = other.Shape();
                Vector2 lo = s.Min, hi = s.Max, olo = o.Min, ohi = o.Max;
                var point = new Vector2(Math.Max(lo.x, olo.x) + Math.Min(hi.x, ohi.x), Math.Max(lo.y, olo.y) + Math.Min(hi.y, ohi.y)) / 2;
                arg = new Collision2D
                {
                    collider = other, rigidbody = other.attachedRigidbody,
                    contacts = new[] { new ContactPoint2D { point = point } },
                };
            }
            string msg = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            Engine.Send(self.gameObject, msg, arg);
            var rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Engine.Send(rb.gameObject, msg, arg);
        }
    }
}
