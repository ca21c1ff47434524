// Stand-in for the Unity engine (physics module): Rigidbody. Holds what scripts set; Physics.Simulate integrates
// velocity with gravity and drag into the transform. There is no collision response.
using System;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }

    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2, ContinuousSpeculative = 3 }

    public class Rigidbody : Component
    {
        private Vector3 velocity_;
        private Vector3 angularVelocity_;
        private bool sleeping_;
        private RigidbodyConstraints constraints_;

        public Vector3 velocity { get { return velocity_; } set { velocity_ = value; sleeping_ = false; } }
        public Vector3 angularVelocity { get { return angularVelocity_; } set { angularVelocity_ = value; sleeping_ = false; } }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7f;
        public float maxDepenetrationVelocity { get; set; } = 1e32f;
        public float sleepThreshold { get; set; } = 0.005f;
        public int solverIterations { get; set; } = 6;
        public bool detectCollisions { get; set; } = true;
        public RigidbodyInterpolation interpolation { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }
        public Vector3 inertiaTensor { get; set; } = Vector3.one;

        public RigidbodyConstraints constraints { get { return constraints_; } set { constraints_ = value; } }

        public bool freezeRotation
        {
            get { return (constraints_ & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) constraints_ |= RigidbodyConstraints.FreezeRotation;
                else constraints_ &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        /// <summary>
        /// MovePosition and MoveRotation set the transform at once in this stub; Unity applies them
        /// during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        public void Sleep() { sleeping_ = true; velocity_ = Vector3.zero; angularVelocity_ = Vector3.zero; }
        public void WakeUp() { sleeping_ = false; }
        public bool IsSleeping() { return sleeping_; }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }

        /// <summary>
        /// The velocity changes at once, and Force and Acceleration are scaled by
        /// Time.fixedDeltaTime; Unity stores the force and applies it in the next physics step, so
        /// velocity reads unchanged until then.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            velocity = velocity_ + VelocityChange(force, mode);
        }

        public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }

        public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            angularVelocity = angularVelocity_ + VelocityChange(torque, mode);
        }

        /// <summary>
        /// The position is ignored, so no torque results, unlike Unity, which also turns the body
        /// by the force's offset from the centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForce(force, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { AddForce(force, mode); }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f, ForceMode.Force);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float scale = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            Vector3 dir = dist > 0f ? d / dist : Vector3.up;
            dir.y += upwardsModifier;
            AddForce(dir.normalized * explosionForce * scale, mode);
        }

        public Vector3 GetPointVelocity(Vector3 worldPoint)
        {
            return velocity_ + Vector3.Cross(angularVelocity_, worldPoint - worldCenterOfMass);
        }

        public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return GetPointVelocity(transform.TransformPoint(relativePoint)); }

        /// <summary>
        /// Does nothing in this stub; Unity sets mass from this density and the volume of the
        /// attached colliders.
        /// </summary>
        public void SetDensity(float density) { }
        public void ResetCenterOfMass() { centerOfMass = Vector3.zero; }
        public void ResetInertiaTensor() { inertiaTensor = Vector3.one; }

        private Vector3 VelocityChange(Vector3 v, ForceMode mode)
        {
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: return v * (Time.fixedDeltaTime / m);
                case ForceMode.Acceleration: return v * Time.fixedDeltaTime;
                case ForceMode.Impulse: return v / m;
                default: return v;
            }
        }

        // One physics step: gravity, drag, constraints, then the move.
        internal void Step(float dt)
        {
            if (isKinematic || sleeping_ || dt <= 0f) return;
            Vector3 v = velocity_;
            if (useGravity) v += Physics.gravity * dt;
            v *= Mathf.Max(0f, 1f - drag * dt);
            if ((constraints_ & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((constraints_ & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((constraints_ & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            velocity_ = v;
            if (v != Vector3.zero) transform.position = transform.position + v * dt;

            Vector3 w = angularVelocity_ * Mathf.Max(0f, 1f - angularDrag * dt);
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            if ((constraints_ & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((constraints_ & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((constraints_ & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
            angularVelocity_ = w;
            float angle = w.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, w.normalized) * transform.rotation;
        }
    }
}
