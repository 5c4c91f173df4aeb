/*
 * Base component for simulated entities, registered with PhysicsEntitiesRegistry while enabled.
 * The registry calls InitializeEntity at simulation start and UpdateProperties each consistent
 * step. UpdateProperties runs the ground update only in play mode and then the subclass hook, and
 * is also rerun after a snapshot restore. Flip and active flags are saved with the scene and in
 * snapshots. A change in active raises Changed, which the registry forwards, while flipping only
 * rotates the listed child transforms in Update, which also runs in the editor.
 * PhysicsEntity_Controlled adds an assigned controller and reports control only while active.
 */
using System.Collections.Generic;
using CS.BridgeGameSDK;
using CS.Essentials;
using CS.GameSDK.ConsistentPhysics;
using CS.Serializer;
using CS.Snapshots;
using GALDAVIA.Directions;
using UnityEngine;
using UnityEngine.Serialization;
using static UnityEngine.Rigidbody2D;

namespace GALDAVIA.Entities
{
    [ExecuteAlways]
    [SerializeWithScene]
    public class PhysicsEntity_Base : InitializationBehaviour, IPhysicsEntity, IFlippable, ISnapshotComponent, IComplexComponentSnapshot, ISerializableReference
    {
        [SerializeField, FormerlySerializedAs("_grounedCheckLayerMask")]
        private LayerMask _groundedCheckLayerMask;

        [SerializeField]
        private float _groundCheckRayLength = 0.1f;

        [SerializeField]
        [SerializeDataWithScene(order: 1)]
        [ComponentSnapshot(false)]
        private bool _flipped = false;
        /// <summary>
        /// Last flip state applied to the children, compared in Update so they turn once per change
        /// however _flipped was set. Because it starts false, an entity loaded as flipped turns its
        /// children on the first Update.
        /// </summary>
        private bool _lastFlipped;

        [SerializeField]
        private List<Transform> _flippableChilds = new();

        [SerializeField]
        [SerializeDataWithScene(order: 2)]
        [ComponentSnapshot(false)]
        protected bool _active = true;

        [SerializeDataWithScene(order: 99)]
        public int RefID { get; set; }

        /** The x-coordinate of the object used for creating intersection areas - override if object has its own pivot point. */
        public virtual float IntersectionAreaPositionX => transform.position.x;
        /// <summary>
        /// Points along -right when flipped, so facing is a logical mirror and not read from the
        /// transform rotation.
        /// </summary>
        public Vector2 Forward => Flipped ? -transform.right : transform.right;

        public float GroundCheckRayLength => _groundCheckRayLength;
        public LayerMask GroundedCheckLayerMask => _groundedCheckLayerMask;
        public RaycastHit2D GroundHit { get; set; }
        public bool Grounded => GroundHit.collider != null;
        /// <summary>
        /// Perpendicular to the ground normal, rotated clockwise; for example, normal (0,1) gives
        /// (1,0). It is zero when not grounded.
        /// </summary>
        public Vector2 GroundTangent => Grounded ? new Vector2(GroundHit.normal.y, -GroundHit.normal.x) : new Vector2(0, 0);

        public bool Flipped
        {
            get => _flipped;
            // Setting Flipped raises no change; the children follow in the next Update.
            set
            {
                if (_flipped == value)
                    return;
                _flipped = value;
            }
        }

        public virtual bool Active
        {
            get => _active;
            // Only a real change calls SetChanged; the registry listens to this entity's Changed
            // event.
            set
            {
                if (_active == value)
                    return;

                _active = value;
                SetChanged();
            }
        }

        [ComponentSnapshot(false)]
        public bool Waiting { get; internal set; } = false;

        public Direction LookDirection => Flipped ? Direction.Left : Direction.Right;
        public System.Action<int> BeforeCreateSnapshot => null;
        /// <summary>
        /// After a restore, ground and subclass properties are recomputed for the restored state;
        /// the step argument is ignored.
        /// </summary>
        public System.Action<int> AfterRestoreSnapshot => (step) =>
        {
            UpdateProperties();
        };

        private void FlipChilds()
        {
            for (int i = 0; i < _flippableChilds.Count; i++)
            {
                var child = _flippableChilds[i];
                var rot = child.rotation.eulerAngles;
                // Each flip adds 180 degrees about y, so two flips restore the original rotation.
                child.rotation = Quaternion.Euler(rot.x, rot.y + 180, rot.z);
            }
        }
        private void Update()
        {
            if (_flipped != _lastFlipped)
            {
                FlipChilds();
                _lastFlipped = _flipped;
            }
        }

        internal virtual void InitializeEntity()
        {

        }

        /// <summary>
        /// This method is called by the physics simulation rhythm.
        /// Where the inheritance comes in play, the base implementation needs to be called.
        /// </summary>
        internal void UpdateProperties() /// <== ORDER IS IMPORTANT! FIRST BASE, SECOND CHILD
        {
            // Ground work runs only in play mode, because this component also updates in the
            // editor.
            if (Application.isPlaying)
            {
                using (TordeRelProfiling.Profile("[APhysicsEntity] Grounded checks"))
                {
                    UpdateGroundMeta();
                }
            }

            /// <== ORDER IS IMPORTANT! FIRST BASE, SECOND CHILD
            _UpdateProperties();
        }

        /// <summary>
        /// Subclass hook that runs after the ground update, so overrides can read fresh GroundHit
        /// data.
        /// </summary>
        protected virtual void _UpdateProperties()
        {

        }

        /// <summary>
        /// Expected to set GroundHit. The base leaves it untouched, so Grounded stays false unless
        /// an override or other code sets it.
        /// </summary>
        protected virtual void UpdateGroundMeta()
        {

        }

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            // Registers the entity, then computes its properties at once so they are current
            // before the next step.
            PhysicsEntitiesRegistry.instance.Register(this);
            UpdateProperties();
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();

            // The registry may already be destroyed during teardown, so its existence is checked
            // first.
            if (PhysicsEntitiesRegistry.DoesSingletonInstanceExist())
                PhysicsEntitiesRegistry.instance.Unregister(this);
        }

        public virtual void BeforeSnapshot()
        {

        }
    }

    [SelectionBase]
    public class PhysicsEntity_Controlled : PhysicsEntity_Base, IControlledEntity
    {
        [ComponentSnapshot(true)]
        public IEntityController EntityController { get; set; }

        public bool IsInControl(IEntityController controller)
        {
            // False while inactive, even for the assigned controller; controllers are compared by
            // reference.
            return Active && controller == EntityController;
        }
    }
}
