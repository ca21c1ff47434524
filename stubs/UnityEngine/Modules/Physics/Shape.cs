// Stand-in for the Unity engine (physics module): the world-space shapes behind colliders and queries, with
// ray, closest-point and overlap tests (real geometry).
using System;

namespace UnityEngine
{
    internal enum ShapeKind { None, Sphere, Capsule, Box }

    internal struct Shape
    {
        public ShapeKind kind;
        public Vector3 a;          // sphere/box centre, capsule end A
        public Vector3 b;          // capsule end B
        public float r;            // sphere/capsule radius
        public Quaternion rot;     // box orientation
        public Vector3 half;       // box half extents

        public static readonly Shape None = new Shape { kind = ShapeKind.None };

        public static Shape Sphere(Vector3 c, float r) { return new Shape { kind = ShapeKind.Sphere, a = c, b = c, r = r }; }
        public static Shape Capsule(Vector3 a, Vector3 b, float r) { return new Shape { kind = ShapeKind.Capsule, a = a, b = b, r = r }; }
        public static Shape Box(Vector3 c, Quaternion rot, Vector3 half) { return new Shape { kind = ShapeKind.Box, a = c, rot = rot, half = half }; }

        public static Shape Of(Collider c) { return c.WorldShape(); }

        // The same shape grown by d in every direction (a box keeps its corners square).
        public Shape Inflate(float d)
        {
            Shape s = this;
            if (kind == ShapeKind.Box) s.half = half + new Vector3(d, d, d);
            else s.r = r + d;
            return s;
        }

        public Bounds Bounds()
        {
            switch (kind)
            {
                case ShapeKind.Sphere: return new Bounds(a, Vector3.one * (2f * r));
                case ShapeKind.Capsule:
                {
                    Vector3 min = Vector3.Min(a, b) - Vector3.one * r, max = Vector3.Max(a, b) + Vector3.one * r;
                    return new Bounds((min + max) * 0.5f, max - min);
                }
                case ShapeKind.Box:
                {
                    Vector3 ex = rot * new Vector3(half.x, 0f, 0f), ey = rot * new Vector3(0f, half.y, 0f), ez = rot * new Vector3(0f, 0f, half.z);
                    Vector3 e = new Vector3(
                        Mathf.Abs(ex.x) + Mathf.Abs(ey.x) + Mathf.Abs(ez.x),
                        Mathf.Abs(ex.y) + Mathf.Abs(ey.y) + Mathf.Abs(ez.y),
                        Mathf.Abs(ex.z) + Mathf.Abs(ey.z) + Mathf.Abs(ez.z));
                    return new Bounds(a, e * 2f);
                }
                default: return new Bounds(a, Vector3.zero);
            }
        }

        public static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len2 = Vector3.Dot(ab, ab);
            if (len2 <= 1e-12f) return a;
            float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / len2);
            return a + ab * t;
        }

        // The point of the shape (surface or inside) nearest to p; p itself when p is inside.
        public Vector3 ClosestPoint(Vector3 p)
        {
            switch (kind)
            {
                case ShapeKind.Sphere:
                case ShapeKind.Capsule:
                {
                    Vector3 c = kind == ShapeKind.Sphere ? a : ClosestOnSegment(a, b, p);
                    Vector3 d = p - c;
                    float m = d.magnitude;
                    return m <= r ? p : c + d * (r / m);
                }
                case ShapeKind.Box:
                {
                    Quaternion inv = Quaternion.Inverse(rot);
                    Vector3 l = inv * (p - a);
                    l = new Vector3(Mathf.Clamp(l.x, -half.x, half.x), Mathf.Clamp(l.y, -half.y, half.y), Mathf.Clamp(l.z, -half.z, half.z));
                    return a + rot * l;
                }
                default: return a;
            }
        }

        // Ray o + t*d (d normalised) against the surface, entering from outside; origins inside do not hit.
        public bool Ray(Vector3 o, Vector3 d, float tMin, out float t, out Vector3 normal)
        {
            t = 0f; normal = Vector3.zero;
            switch (kind)
            {
                case ShapeKind.Sphere:
                    if (!RaySphere(o, d, a, r, out t)) return false;
                    normal = (o + d * t - a).normalized;
                    return t >= tMin;
                case ShapeKind.Capsule:
                    if (!RayCapsule(o, d, out t)) return false;
                    Vector3 p = o + d * t;
                    normal = (p - ClosestOnSegment(a, b, p)).normalized;
                    return t >= tMin;
                case ShapeKind.Box:
                    if (!RayBox(o, d, out t, out normal)) return false;
                    return t >= tMin;
                default: return false;
            }
        }

        private static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
        {
            t = 0f;
            Vector3 m = o - c;
            float bq = Vector3.Dot(m, d);
            float cq = Vector3.Dot(m, m) - r * r;
            if (cq <= 0f) return false;
            if (bq > 0f) return false;
            float disc = bq * bq - cq;
            if (disc < 0f) return false;
            t = -bq - Mathf.Sqrt(disc);
            return true;
        }

        private bool RayCapsule(Vector3 o, Vector3 d, out float t)
        {
            t = 0f;
            Vector3 cp = ClosestOnSegment(a, b, o);
            if ((o - cp).sqrMagnitude <= r * r) return false;
            float best = float.PositiveInfinity;
            float ts;
            if (RaySphere(o, d, a, r, out ts)) best = Math.Min(best, ts);
            if (RaySphere(o, d, b, r, out ts)) best = Math.Min(best, ts);
            Vector3 ab = b - a;
            float len = ab.magnitude;
            if (len > 1e-6f)
            {
                Vector3 w = ab / len;
                Vector3 m = o - a;
                Vector3 dp = d - w * Vector3.Dot(d, w);
                Vector3 mp = m - w * Vector3.Dot(m, w);
                float qa = Vector3.Dot(dp, dp), qb = Vector3.Dot(dp, mp), qc = Vector3.Dot(mp, mp) - r * r;
                if (qa > 1e-12f)
                {
                    float disc = qb * qb - qa * qc;
                    if (disc >= 0f)
                    {
                        float tc = (-qb - Mathf.Sqrt(disc)) / qa;
                        float s = Vector3.Dot(m + d * tc, w);
                        if (tc >= 0f && s >= 0f && s <= len) best = Math.Min(best, tc);
                    }
                }
            }
            if (float.IsPositiveInfinity(best)) return false;
            t = best;
            return true;
        }

        private bool RayBox(Vector3 o, Vector3 d, out float t, out Vector3 normal)
        {
            t = 0f; normal = Vector3.zero;
            Quaternion inv = Quaternion.Inverse(rot);
            Vector3 lo = inv * (o - a), ld = inv * d;
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = -1; float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = lo[i], di = ld[i], hi = half[i];
                if (Math.Abs(di) < 1e-12f)
                {
                    if (oi < -hi || oi > hi) return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                float s = -1f;
                if (t1 > t2) { float x = t1; t1 = t2; t2 = x; s = 1f; }
                if (t1 > tNear) { tNear = t1; axis = i; sign = s; }
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar || tFar < 0f) return false;
            }
            if (axis < 0 || tNear < 0f) return false; // origin inside
            Vector3 ln = Vector3.zero;
            ln[axis] = sign;
            t = tNear;
            normal = rot * ln;
            return true;
        }

        // Closest points between two segments.
        public static void SegmentSegment(Vector3 p1, Vector3 q1, Vector3 p2, Vector3 q2, out Vector3 c1, out Vector3 c2)
        {
            Vector3 d1 = q1 - p1, d2 = q2 - p2, rr = p1 - p2;
            float a = Vector3.Dot(d1, d1), e = Vector3.Dot(d2, d2), f = Vector3.Dot(d2, rr);
            float s, t;
            if (a <= 1e-12f && e <= 1e-12f) { c1 = p1; c2 = p2; return; }
            if (a <= 1e-12f) { s = 0f; t = Mathf.Clamp01(f / e); }
            else
            {
                float c = Vector3.Dot(d1, rr);
                if (e <= 1e-12f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                else
                {
                    float bb = Vector3.Dot(d1, d2), denom = a * e - bb * bb;
                    s = denom != 0f ? Mathf.Clamp01((bb * f - c * e) / denom) : 0f;
                    t = (bb * s + f) / e;
                    if (t < 0f) { t = 0f; s = Mathf.Clamp01(-c / a); }
                    else if (t > 1f) { t = 1f; s = Mathf.Clamp01((bb - c) / a); }
                }
            }
            c1 = p1 + d1 * s;
            c2 = p2 + d2 * t;
        }

        // The core of a round shape: a segment (a point for a sphere).
        private bool Round { get { return kind == ShapeKind.Sphere || kind == ShapeKind.Capsule; } }

        public static bool Overlap(Shape x, Shape y)
        {
            if (x.kind == ShapeKind.None || y.kind == ShapeKind.None) return false;
            if (x.Round && y.Round)
            {
                Vector3 c1, c2;
                SegmentSegment(x.a, x.b, y.a, y.b, out c1, out c2);
                float rr = x.r + y.r;
                return (c1 - c2).sqrMagnitude <= rr * rr;
            }
            if (x.Round || y.Round)
            {
                Shape round = x.Round ? x : y, box = x.Round ? y : x;
                // Alternate projections between the segment and the box converge on the closest pair.
                Vector3 p = ClosestOnSegment(round.a, round.b, box.a), q = p;
                for (int i = 0; i < 8; i++)
                {
                    q = box.ClosestPoint(p);
                    Vector3 np = ClosestOnSegment(round.a, round.b, q);
                    if ((np - p).sqrMagnitude < 1e-10f) { p = np; break; }
                    p = np;
                }
                q = box.ClosestPoint(p);
                return (p - q).sqrMagnitude <= round.r * round.r;
            }
            return BoxBox(x, y);
        }

        // Separating-axis test for two oriented boxes.
        private static bool BoxBox(Shape x, Shape y)
        {
            Vector3[] ax = { x.rot * Vector3.right, x.rot * Vector3.up, x.rot * Vector3.forward };
            Vector3[] ay = { y.rot * Vector3.right, y.rot * Vector3.up, y.rot * Vector3.forward };
            Vector3 d = y.a - x.a;
            for (int i = 0; i < 3; i++)
            {
                if (Separated(ax[i], d, x, ax, y, ay)) return false;
                if (Separated(ay[i], d, x, ax, y, ay)) return false;
            }
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                {
                    Vector3 c = Vector3.Cross(ax[i], ay[j]);
                    if (c.sqrMagnitude < 1e-10f) continue;
                    if (Separated(c, d, x, ax, y, ay)) return false;
                }
            return true;
        }

        private static bool Separated(Vector3 axis, Vector3 d, Shape x, Vector3[] ax, Shape y, Vector3[] ay)
        {
            float rx = 0f, ry = 0f;
            for (int i = 0; i < 3; i++)
            {
                rx += x.half[i] * Mathf.Abs(Vector3.Dot(ax[i], axis));
                ry += y.half[i] * Mathf.Abs(Vector3.Dot(ay[i], axis));
            }
            return Mathf.Abs(Vector3.Dot(d, axis)) > rx + ry;
        }
    }
}
