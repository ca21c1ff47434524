// Stand-in for the Unity engine (physics module): Physics queries over the colliders that exist (ray, sphere, box
// and capsule tests in world space), and Simulate, which moves rigidbodies and sends the trigger and collision
// messages for overlapping colliders. There is no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitTriggers { get; set; } = true;
        /// <summary>
        /// No query in this stub reads this flag; in Unity it decides whether queries hit the back
        /// faces of mesh colliders.
        /// </summary>
        public static bool queriesHitBackfaces { get; set; }
        public static bool autoSimulation { get; set; } = true;
        public static bool autoSyncTransforms { get; set; }
        public static float defaultContactOffset { get; set; } = 0.01f;
        public static float bounceThreshold { get; set; } = 2f;
        public static float sleepThreshold { get; set; } = 0.005f;
        public static int defaultSolverIterations { get; set; } = 6;

        private static readonly HashSet<long> ignoredPairs_ = new HashSet<long>();
        private static readonly bool[,] ignoredLayers_ = new bool[32, 32];

        /// <summary>
        /// Empty here, since the queries and Simulate read each collider's transform at the moment
        /// they run; in Unity it pushes pending Transform changes into the physics scene.
        /// </summary>
        public static void SyncTransforms() { }

        // A fresh engine: Unity's defaults and no contacts.
        internal static void ResetState()
        {
            gravity = new Vector3(0f, -9.81f, 0f);
            queriesHitTriggers = true;
            autoSimulation = true;
            ignoredPairs_.Clear();
            System.Array.Clear(ignoredLayers_, 0, ignoredLayers_.Length);
            contacts_.Clear();
        }

        // ---- rays ----

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return RaycastAll(ray.origin, ray.direction, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(origin, direction, 0f, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Fill(RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction), results);
        }

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Fill(RaycastAll(origin, direction, maxDistance, layerMask, queryTriggerInteraction), results);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Linecast(start, end, out hit, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 d = end - start;
            return Raycast(start, d, out hitInfo, d.magnitude, layerMask, queryTriggerInteraction);
        }

        // ---- sphere and capsule sweeps ----

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            RaycastHit hit;
            return Cast(ray.origin, ray.direction, radius, out hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, ray.direction, radius, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(origin, direction, radius, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return CastAll(ray.origin, ray.direction, radius, maxDistance, layerMask, queryTriggerInteraction);
        }

        // ---- overlaps ----

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape.Sphere(position, radius), layerMask, queryTriggerInteraction);
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Fill(OverlapSphere(position, radius, layerMask, queryTriggerInteraction), results);
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape.Box(center, Orientation(orientation), halfExtents), layerMask, queryTriggerInteraction);
        }

        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask = AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape.Capsule(point0, point1, radius), layerMask, queryTriggerInteraction);
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape.Sphere(position, radius), layerMask, queryTriggerInteraction).Length > 0;
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default(Quaternion), int layermask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape.Box(center, Orientation(orientation), halfExtents), layermask, queryTriggerInteraction).Length > 0;
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Overlap(Shape.Capsule(start, end, radius), layerMask, queryTriggerInteraction).Length > 0;
        }

        /// <summary>
        /// Ignores position and rotation and tests against the collider where it stands, unlike
        /// Unity, which places the collider at the given position and rotation for the test.
        /// </summary>
        public static Vector3 ClosestPoint(Vector3 point, Collider collider, Vector3 position, Quaternion rotation)
        {
            return collider.ClosestPoint(point);
        }

        // ---- ignore lists ----

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            long key = PairKey(collider1, collider2);
            if (ignore) ignoredPairs_.Add(key); else ignoredPairs_.Remove(key);
        }

        public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
        {
            return ignoredPairs_.Contains(PairKey(collider1, collider2));
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignoredLayers_[layer1, layer2] = ignore;
            ignoredLayers_[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoredLayers_[layer1, layer2]; }

        // ---- simulation ----

        private static readonly Dictionary<long, Contact> contacts_ = new Dictionary<long, Contact>();

        private sealed class Contact
        {
            public Collider a, b;
            public bool trigger;
        }

        // One physics step: rigidbodies move, a moving body is pushed out of what it touches, then trigger and
        // collision messages go out for the pairs that touch.
        public static void Simulate(float step)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(step);

            List<Collider> live = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && c.gameObject.activeInHierarchy) live.Add(c);
            Shape[] shapes = new Shape[live.Count];
            Bounds[] boxes = new Bounds[live.Count];
            Rigidbody[] bodies = new Rigidbody[live.Count];
            for (int i = 0; i < live.Count; i++)
            {
                shapes[i] = Shape.Of(live[i]);
                boxes[i] = shapes[i].Bounds();
                bodies[i] = live[i].attachedRigidbody;
            }

            HashSet<long> touching = new HashSet<long>();
            List<Action> messages = new List<Action>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = bodies[i], rb = bodies[j];
                    if (ra == null && rb == null) continue;
                    if (ra != null && ra == rb) continue;
                    if ((ra != null && !ra.detectCollisions) || (rb != null && !rb.detectCollisions)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (ignoredLayers_[a.gameObject.layer & 31, b.gameObject.layer & 31]) continue;
                    long key = PairKey(a, b);
                    if (ignoredPairs_.Contains(key)) continue;
                    if (!boxes[i].Intersects(boxes[j]) || !Shape.Overlap(shapes[i], shapes[j])) continue;
                    touching.Add(key);
                    Contact known;
                    bool stay = contacts_.TryGetValue(key, out known);
                    if (!stay) contacts_[key] = new Contact { a = a, b = b, trigger = trigger };
                    string suffix = stay ? "Stay" : "Enter";
                    Shape sa = shapes[i], sb = shapes[j];
                    if (!trigger) Resolve(a, ra, sa, b, rb, sb);
                    messages.Add(() => Send(a, b, trigger, suffix, sa, sb));
                }
            }
            List<long> gone = new List<long>();
            foreach (KeyValuePair<long, Contact> kv in contacts_)
                if (!touching.Contains(kv.Key)) gone.Add(kv.Key);
            foreach (long key in gone)
            {
                Contact c = contacts_[key];
                contacts_.Remove(key);
                if (c.a == null || c.b == null) continue;
                messages.Add(() => Send(c.a, c.b, c.trigger, "Exit", Shape.Of(c.a), Shape.Of(c.b)));
            }
            foreach (Action m in messages) m();
        }

        // The simple contact response: a dynamic body is pushed out of a static or kinematic collider along the
        // contact normal, and its velocity into the surface is removed (reflected by the bounciness above
        // bounceThreshold). Two moving bodies each take half.
        private static void Resolve(Collider a, Rigidbody ra, Shape sa, Collider b, Rigidbody rb, Shape sb)
        {
            bool da = ra != null && !ra.isKinematic, db = rb != null && !rb.isKinematic;
            Vector3 n; float depth;
            if (!Penetration(sa, sb, out n, out depth) || depth <= 0f) return;
            float share = da && db ? 0.5f : 1f;
            float bounce = (Bounciness(a) + Bounciness(b)) * 0.5f;
            if (da) Push(ra, n, depth * share, bounce);
            if (db) Push(rb, -n, depth * share, bounce);
        }

        private static float Bounciness(Collider c)
        {
            PhysicMaterial m = c.sharedMaterial;
            return m != null ? m.bounciness : 0f;
        }

        private static void Push(Rigidbody body, Vector3 n, float depth, float bounce)
        {
            body.transform.position = body.transform.position + n * depth;
            Vector3 v = body.velocity;
            float vn = Vector3.Dot(v, n);
            if (vn >= 0f) return;
            float keep = -vn > bounceThreshold ? bounce : 0f;
            body.velocity = v - n * (vn * (1f + keep));
        }

        // Direction that moves x out of y, and how far.
        private static bool Penetration(Shape x, Shape y, out Vector3 n, out float depth)
        {
            n = Vector3.up; depth = 0f;
            Vector3 px, py;
            bool xr = x.kind == ShapeKind.Sphere || x.kind == ShapeKind.Capsule, yr = y.kind == ShapeKind.Sphere || y.kind == ShapeKind.Capsule;
            if (xr && yr)
            {
                Shape.SegmentSegment(x.a, x.b, y.a, y.b, out px, out py);
                return Separate(px, py, x.r + y.r, y.a, out n, out depth);
            }
            if (xr && y.kind == ShapeKind.Box) { Core(x, y, out px, out py); return Separate(px, py, x.r, y.a, out n, out depth, y); }
            if (yr && x.kind == ShapeKind.Box)
            {
                Core(y, x, out py, out px);
                bool hit = Separate(py, px, y.r, x.a, out n, out depth, x);
                n = -n;
                return hit;
            }
            if (x.kind == ShapeKind.Box && y.kind == ShapeKind.Box)
            {
                // Boxes: their bounding boxes' smallest overlap.
                Bounds bx = x.Bounds(), by = y.Bounds();
                Vector3 d = bx.center - by.center, o = bx.extents + by.extents - new Vector3(Mathf.Abs(d.x), Mathf.Abs(d.y), Mathf.Abs(d.z));
                if (o.x <= 0f || o.y <= 0f || o.z <= 0f) return false;
                if (o.y <= o.x && o.y <= o.z) { n = new Vector3(0f, d.y >= 0f ? 1f : -1f, 0f); depth = o.y; }
                else if (o.x <= o.z) { n = new Vector3(d.x >= 0f ? 1f : -1f, 0f, 0f); depth = o.x; }
                else { n = new Vector3(0f, 0f, d.z >= 0f ? 1f : -1f); depth = o.z; }
                return true;
            }
            return false;
        }

        // Closest points of a round shape's core segment and a box.
        private static void Core(Shape round, Shape box, out Vector3 p, out Vector3 q)
        {
            p = Shape.ClosestOnSegment(round.a, round.b, box.a);
            q = box.ClosestPoint(p);
            for (int i = 0; i < 8; i++)
            {
                Vector3 np = Shape.ClosestOnSegment(round.a, round.b, q);
                q = box.ClosestPoint(np);
                if ((np - p).sqrMagnitude < 1e-10f) { p = np; break; }
                p = np;
            }
        }

        private static bool Separate(Vector3 p, Vector3 q, float r, Vector3 otherCentre, out Vector3 n, out float depth, Shape box = default(Shape))
        {
            Vector3 d = p - q;
            float dist = d.magnitude;
            if (dist > 1e-6f)
            {
                n = d / dist;
                depth = r - dist;
                return depth > 0f;
            }
            if (box.kind == ShapeKind.Box)
            {
                // The core is inside the box: out through the nearest face.
                Vector3 l = Quaternion.Inverse(box.rot) * (p - box.a);
                Vector3 gap = box.half - new Vector3(Mathf.Abs(l.x), Mathf.Abs(l.y), Mathf.Abs(l.z));
                Vector3 ln;
                if (gap.y <= gap.x && gap.y <= gap.z) { ln = new Vector3(0f, l.y >= 0f ? 1f : -1f, 0f); depth = gap.y + r; }
                else if (gap.x <= gap.z) { ln = new Vector3(l.x >= 0f ? 1f : -1f, 0f, 0f); depth = gap.x + r; }
                else { ln = new Vector3(0f, 0f, l.z >= 0f ? 1f : -1f); depth = gap.z + r; }
                n = box.rot * ln;
                return true;
            }
            n = (p - otherCentre).sqrMagnitude > 1e-12f ? (p - otherCentre).normalized : Vector3.up;
            depth = r;
            return true;
        }

        private static void Send(Collider a, Collider b, bool trigger, string suffix, Shape sa, Shape sb)
        {
            if (a == null || b == null) return;
            if (trigger)
            {
                Deliver(a, "OnTrigger" + suffix, b);
                Deliver(b, "OnTrigger" + suffix, a);
                return;
            }
            Vector3 pa = sa.ClosestPoint(sb.kind == ShapeKind.Box ? sb.a : sb.ClosestPoint(sa.a));
            Vector3 pb = sb.ClosestPoint(pa);
            Vector3 n = (pa - pb).sqrMagnitude > 1e-12f ? (pa - pb).normalized : Vector3.up;
            Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
            Deliver(a, "OnCollision" + suffix, MakeCollision(a, b, pb, n, va - vb));
            Deliver(b, "OnCollision" + suffix, MakeCollision(b, a, pb, -n, vb - va));
        }

        private static Collision MakeCollision(Collider self, Collider other, Vector3 point, Vector3 normal, Vector3 relative)
        {
            Collision c = new Collision();
            c.other_ = other;
            c.relativeVelocity = relative;
            c.contacts_ = new[] { new ContactPoint { this_ = self, other_ = other, point = point, normal = normal } };
            return c;
        }

        // Unity tells the collider's object and, when the rigidbody sits elsewhere, the rigidbody's object too.
        private static void Deliver(Collider self, string message, object arg)
        {
            if (self == null) return;
            GameObject go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != go && self != null) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        // ---- helpers ----

        private static Quaternion Orientation(Quaternion q)
        {
            return q.x == 0f && q.y == 0f && q.z == 0f && q.w == 0f ? Quaternion.identity : q;
        }

        private static long PairKey(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { long t = x; x = y; y = t; }
            return (x << 32) ^ (y & 0xffffffffL);
        }

        private static bool Accept(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if (!c.enabled || !c.gameObject.activeInHierarchy) return false;
            if (((1 << c.gameObject.layer) & layerMask) == 0) return false;
            if (c.isTrigger)
            {
                if (q == QueryTriggerInteraction.Ignore) return false;
                if (q == QueryTriggerInteraction.UseGlobal && !queriesHitTriggers) return false;
            }
            return true;
        }

        /// <summary>
        /// Hits are sorted nearest first, so RaycastAll, SphereCastAll and the NonAlloc forms list
        /// them in distance order in this stub; Unity leaves the order of RaycastAll results
        /// undefined.
        /// </summary>
        private static List<RaycastHit> Hits(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            if (direction.sqrMagnitude <= 0f) return hits;
            Vector3 d = direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!Accept(c, layerMask, q)) continue;
                Shape s = Shape.Of(c);
                if (radius > 0f) s = s.Inflate(radius);
                float t; Vector3 n;
                if (!s.Ray(origin, d, 0f, out t, out n) || t > maxDistance) continue;
                hits.Add(RaycastHit.Make(c, origin + d * t - n * radius, n, t));
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            List<RaycastHit> hits = Hits(origin, direction, radius, maxDistance, layerMask, q);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }

        private static RaycastHit[] CastAll(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            return Hits(origin, direction, radius, maxDistance, layerMask, q).ToArray();
        }

        private static Collider[] Overlap(Shape shape, int layerMask, QueryTriggerInteraction q)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (Accept(c, layerMask, q) && Shape.Overlap(shape, Shape.Of(c))) found.Add(c);
            return found.ToArray();
        }

        private static int Fill<T>(T[] all, T[] results)
        {
            int n = Math.Min(all.Length, results.Length);
            Array.Copy(all, results, n);
            return n;
        }
    }
}
