// Stand-in for the Unity engine (physics module): Collider and its shapes, PhysicMaterial, RaycastHit, Collision,
// ContactPoint and Collider2D. Each collider answers queries with its shape in world space (real maths).
using System;

namespace UnityEngine
{
    public enum PhysicMaterialCombine { Average = 0, Multiply = 1, Minimum = 2, Maximum = 3 }

    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }

        // The collider that made this copy for itself by reading its material.
        internal Collider owner;

        public float bounciness { get; set; }
        public float dynamicFriction { get; set; } = 0.6f;
        public float staticFriction { get; set; } = 0.6f;
        public PhysicMaterialCombine frictionCombine { get; set; }
        public PhysicMaterialCombine bounceCombine { get; set; }
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public class Collider : Component
    {
        private bool enabled_ = true;
        private PhysicMaterial shared_;

        public bool enabled { get { return enabled_; } set { enabled_ = value; } }
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; } = 0.01f;
        public bool providesContacts { get; set; }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // Unity hands each collider its own copy of the shared material on first read.
        public PhysicMaterial material
        {
            get
            {
                if (shared_ == null || !ReferenceEquals(shared_.owner, this))
                {
                    shared_ = shared_ != null ? Copy(shared_) : new PhysicMaterial();
                    shared_.owner = this;
                }
                return shared_;
            }
            set { shared_ = value; }
        }

        public PhysicMaterial sharedMaterial { get { return shared_; } set { shared_ = value; } }

        private static PhysicMaterial Copy(PhysicMaterial m)
        {
            return new PhysicMaterial(m.name)
            {
                bounciness = m.bounciness, dynamicFriction = m.dynamicFriction, staticFriction = m.staticFriction,
                frictionCombine = m.frictionCombine, bounceCombine = m.bounceCombine
            };
        }

        public Bounds bounds { get { return Shape.Of(this).Bounds(); } }

        public Vector3 ClosestPoint(Vector3 position) { return Shape.Of(this).ClosestPoint(position); }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            Vector3 min = b.min, max = b.max;
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            float t; Vector3 n;
            if (!Shape.Of(this).Ray(ray.origin, ray.direction.normalized, 0f, out t, out n) || t > maxDistance) return false;
            hitInfo = RaycastHit.Make(this, ray.origin + ray.direction.normalized * t, n, t);
            return true;
        }

        // The shape in world space; a bare Collider has none.
        internal virtual Shape WorldShape() { return Shape.None; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            float k = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            return Shape.Sphere(transform.TransformPoint(center), Mathf.Abs(radius) * k);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Vector3 h = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            return Shape.Box(transform.TransformPoint(center), transform.rotation, h);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        // 0 = X, 1 = Y, 2 = Z.
        public int direction { get; set; } = 1;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            float ax = Mathf.Abs(s.x), ay = Mathf.Abs(s.y), az = Mathf.Abs(s.z);
            Vector3 axis; float along, across;
            if (direction == 0) { axis = Vector3.right; along = ax; across = Mathf.Max(ay, az); }
            else if (direction == 2) { axis = Vector3.forward; along = az; across = Mathf.Max(ax, ay); }
            else { axis = Vector3.up; along = ay; across = Mathf.Max(ax, az); }
            float r = Mathf.Abs(radius) * across;
            float half = Mathf.Max(0f, Mathf.Abs(height) * along * 0.5f - r);
            Vector3 c = transform.TransformPoint(center);
            Vector3 w = (transform.rotation * axis).normalized;
            return Shape.Capsule(c - w * half, c + w * half, r);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public float density { get; set; } = 1f;
        public bool usedByEffector { get; set; }

        /// <summary>
        /// A zero-size box at the transform's position in this stub, unlike Unity, which bounds the
        /// collider's shape.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>
        /// Always false in this stub, whereas Unity tests whether the point lies inside the
        /// collider.
        /// </summary>
        public bool OverlapPoint(Vector2 point) { return false; }
    }

    public struct RaycastHit
    {
        private Collider collider_;

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Vector3 barycentricCoordinate { get; set; }
        public int triangleIndex { get { return -1; } }
        public Vector2 textureCoord { get { return Vector2.zero; } }
        public Vector2 textureCoord2 { get { return Vector2.zero; } }
        public Vector2 lightmapCoord { get { return Vector2.zero; } }

        public Collider collider { get { return collider_; } }
        public Rigidbody rigidbody { get { return collider_ != null ? collider_.attachedRigidbody : null; } }
        public Transform transform
        {
            get
            {
                Rigidbody rb = rigidbody;
                if (rb != null) return rb.transform;
                return collider_ != null ? collider_.transform : null;
            }
        }

        internal static RaycastHit Make(Collider c, Vector3 point, Vector3 normal, float distance)
        {
            RaycastHit h = new RaycastHit();
            h.collider_ = c;
            h.point = point;
            h.normal = normal;
            h.distance = distance;
            return h;
        }
    }

    public struct ContactPoint
    {
        internal Collider this_;
        internal Collider other_;

        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float separation { get; internal set; }
        public Collider thisCollider { get { return this_; } }
        public Collider otherCollider { get { return other_; } }
    }

    // What a receiver is told about a contact: "collider", "rigidbody" and the rest are the other party's.
    public class Collision
    {
        internal Collider other_;
        internal ContactPoint[] contacts_ = new ContactPoint[0];

        public Collision() { }

        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
        public Collider collider { get { return other_; } }
        public Rigidbody rigidbody { get { return other_ != null ? other_.attachedRigidbody : null; } }
        public Transform transform { get { Rigidbody rb = rigidbody; return rb != null ? rb.transform : (other_ != null ? other_.transform : null); } }
        public GameObject gameObject { get { return other_ != null ? other_.gameObject : null; } }
        /// <summary>
        /// Hands back the stored array itself, so a caller's writes change this collision, whereas
        /// Unity allocates a new array on each read.
        /// </summary>
        public ContactPoint[] contacts { get { return contacts_; } }
        public int contactCount { get { return contacts_.Length; } }
        public ContactPoint GetContact(int index) { return contacts_[index]; }

        public int GetContacts(ContactPoint[] contacts)
        {
            int n = Math.Min(contacts.Length, contacts_.Length);
            Array.Copy(contacts_, contacts, n);
            return n;
        }
    }
}
