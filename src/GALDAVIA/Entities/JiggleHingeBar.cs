/*
 * Simulates a rigid bar swinging from a hinge on a parent rigidbody and writes the result to the
 * bar's transform rotation, without a rigidbody of its own. Each enabled bar registers with
 * JiggleHingeBarHandler, which calls UpdateAngle once per consistent step. The angle integrates
 * torque from the hinge point's acceleration plus gravity, is damped each step, and can bounce
 * between limits set relative to the parent. Subclasses supply the parent rigidbody, the hinge
 * point in the parent's local space and a rotation captured between the parent and the bar.
 * HumanoidArmsJiggleHingeBar takes its parent from the humanoid ragdoll and mirrors the bar when
 * the humanoid is flipped.
 */
using System.Collections;
using CS.Essentials;
using CS.Essentials.Math;
using CS.GameSDK.ConsistentPhysics;
using CS.Snapshots;
using GALDAVIA.Entities.Humanoid;
using UnityEngine;
namespace GALDAVIA.Entities
{
    public abstract class AJiggleHingeBar : InitializationBehaviour, ISnapshotComponent
    {
        [SerializeField]
        private float mass = 1f;

        [SerializeField]
        private float length = 1f;

        /// <summary>
        /// Multiplies the angular velocity once per step, not per second. A value of 1 keeps all of
        /// it, and 0.9 keeps 90% each step.
        /// </summary>
        [SerializeField]
        private float dampingFactor = 1f;

        /// <summary>
        /// Fraction of both the overshoot and the angular velocity kept when the bar bounces off a
        /// limit. Staying below 1 makes each reflection shrink the overshoot.
        /// </summary>
        [SerializeField]
        [Range(0f, 0.9999f)]
        private float bounceDampingFactor = 0.8f;

        [Header("Angle Limits")]
        [SerializeField]
        private bool useAngleLimits = false;

        /// <summary>
        /// Limits are in degrees relative to the parent rigidbody's rotation and are read as a
        /// range, with the lower limit not above the upper.
        /// </summary>
        [SerializeField]
        private float lowerAngleLimit = 0f;

        [SerializeField]
        private float upperAngleLimit = 0f;

        private float angularVelocity = 0;

        /// <summary>
        /// Hinge-point velocity from the previous step, used to take a finite difference for the
        /// hinge acceleration.
        /// </summary>
        private Vector2 previousHingeVelocity = new();

        /// <summary>
        /// World angle of the bar in degrees from the last step. It is integrated state and is
        /// never read back from the transform.
        /// </summary>
        private float previousAngle = 0;

        /// <summary>
        /// Cleared on disable, so the next UpdateAngle re-seeds the state from the parent instead
        /// of reusing stale velocities.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Marked for component snapshots, so the written rotation is captured and restored with
        /// the snapshot.
        /// </summary>
        [ComponentSnapshot(false)]
        Quaternion TransformRotation { get => transform.rotation; set => transform.rotation = value; }

        protected abstract Quaternion LocalToWorld { get; }
        protected abstract Rigidbody2D ParentRigidbody { get; }
        protected abstract Vector2 LocalHingePosition { get; }

        protected override void OnEnableEx()
        {
            base.OnEnableEx();

            // Registering with the handler is what gets UpdateAngle called each consistent step.
            JiggleHingeBarHandler.instance.Register(this);
        }
        protected override void OnDisableEx()
        {
            base.OnDisableEx();

            // The handler may already be gone during teardown, so its existence is checked before
            // unregistering.
            if (JiggleHingeBarHandler.DoesSingletonInstanceExist())
                JiggleHingeBarHandler.instance.Unregister(this);

            isInitialized = false;
        }

        public void UpdateAngle()
        {
            // On the first step after enable, the bar starts at the parent's rotation at rest. The
            // previous hinge velocity equals the current one, so the first acceleration is zero.
            if (!isInitialized)
            {
                isInitialized = true;
                previousAngle = ParentRigidbody.rotation;
                angularVelocity = 0;
                previousHingeVelocity = GetHingeVelocity();
            }

            Vector2 hingeVelocity = GetHingeVelocity();

            // Finite difference over one step. For example, a hinge velocity going from (0,0) to
            // (0,0.2) with a 0.02 s step gives an acceleration of (0,10).
            var linearAcceleration = (hingeVelocity - previousHingeVelocity) / PhysicsStepper.DeltaTime;
            previousHingeVelocity = hingeVelocity;
            // Component-wise product of the normalized velocity and the acceleration, scaled by
            // mass. It is zero when the hinge is not moving.
            var hingeForce = hingeVelocity.normalized * linearAcceleration * mass;
            // Moment of inertia of a uniform rod about its centre, m·L²/12. Mass 1 and length 1
            // give about 0.0833.
            var inertia = (1 / 12f) * mass * length * length;

            // The z component of the lever-cross-force product gives a signed torque about the z
            // axis. The lever is half the length along the negated x axis, rotated by
            // LocalToWorld.
            var torque = Vector3.Dot(Vector3.Cross(-(LocalToWorld * new Vector3(1, 0, 0)) * length / 2, hingeForce), new Vector3(0, 0, 1));

            float angularAccelerationHinge = torque / inertia;

            float angleRad = previousAngle * Mathf.Deg2Rad;
            // Gravity torque uses the previous angle and is largest when the bar is horizontal
            // (cos 0 = 1) and zero when it is vertical. For example, mass 1, length 1, gravity.y
            // -9.81 and angle 0 give about -58.9 rad/s².
            float angAccelGravity = 0.5f * mass * Physics2D.gravity.y * length * Mathf.Cos(angleRad) / inertia;

            float angularAcceleration = angularAccelerationHinge + angAccelGravity;
            // Accelerations are in radians while angularVelocity is kept in degrees per second, so
            // they are converted before integrating.
            angularVelocity += angularAcceleration * Mathf.Rad2Deg * PhysicsStepper.DeltaTime; // in degree
            angularVelocity *= dampingFactor;

            // The velocity is updated first and then moves the angle, so the new velocity drives
            // this step's position.
            float angle = previousAngle + angularVelocity * PhysicsStepper.DeltaTime;

            if (useAngleLimits)
            {
                var parentRotation = ParentRigidbody.rotation;
                float relativeAngle = angle - parentRotation;

                // Each pass mirrors the overshoot back inside the limit, shrinking it by
                // bounceDampingFactor and reversing and damping the velocity, and repeats while
                // still outside. For example, upper 30, relative 40 and factor 0.8 give 30 - 8 =
                // 22.
                while (relativeAngle > upperAngleLimit || relativeAngle < lowerAngleLimit)
                {
                    if (relativeAngle > upperAngleLimit)
                    {
                        float angleError = (relativeAngle - upperAngleLimit);
                        relativeAngle = upperAngleLimit - angleError * bounceDampingFactor;
                        angularVelocity = -angularVelocity * bounceDampingFactor;
                    }
                    if (relativeAngle < lowerAngleLimit)
                    {
                        float angleError = (relativeAngle - lowerAngleLimit);
                        relativeAngle = lowerAngleLimit - angleError * bounceDampingFactor;
                        angularVelocity = -angularVelocity * bounceDampingFactor;
                    }
                }
                // Limits are relative to the parent, so the parent rotation is added back to
                // return to a world angle.
                angle = relativeAngle + parentRotation;
            }

            previousAngle = angle;

            // The subclass Euler angles are combined with the simulated angle on z, such as a 180
            // degree y turn for a flipped humanoid.
            var additionalAngles = GetAdditionalAngles();
            additionalAngles.z += angle;
            TransformRotation = Quaternion.Euler(additionalAngles);
        }

        private Vector2 GetHingeVelocity()
        {
            // Velocity of the hinge point, which is stored in the parent's local space, as the
            // parent rigidbody moves and turns.
            return ParentRigidbody.GetRelativePointVelocity(LocalHingePosition);
        }

        protected virtual Vector3 GetAdditionalAngles()
        {
            return new Vector3(0, 0, 0);
        }

        void ISnapshotComponent.BeforeSnapshot()
        {
        }
    }
}

namespace GALDAVIA.Entities
{
    public class HumanoidArmsJiggleHingeBar : AJiggleHingeBar
    {
        private Rigidbody2D parentRigidbody;
        private PhysicsEntity_Humanoid humanoid;
        private Vector2 localHingePosition;
        private Quaternion localToWorld;

        protected override Rigidbody2D ParentRigidbody => parentRigidbody;
        protected override Vector2 LocalHingePosition => localHingePosition;
        protected override Quaternion LocalToWorld => localToWorld;

        protected override IEnumerable AwakeEx()
        {
            // Waits for the base initialization and the humanoid service before reading the
            // ragdoll.
            yield return WaitAll(base.AwakeEx(), GetService(out humanoid));

            parentRigidbody = humanoid.Ragdoll.TopRigidbody;

            // The hinge is the bar's position at awake, kept in the parent's local space so it
            // follows the parent. localToWorld stores the parent-to-bar rotation from that moment.
            localHingePosition = ParentRigidbody.GetPoint(transform.position.XY());
            localToWorld = parentRigidbody.transform.rotation.FromToRotation(transform.rotation);
        }

        protected override Vector3 GetAdditionalAngles()
        {
            Vector3 angles = new Vector3(0, 0, 0);
            // A flipped humanoid mirrors the bar by turning it 180 degrees about y.
            if (humanoid.Flipped)
                angles.y = 180f;
            return angles;
        }
    }
}
