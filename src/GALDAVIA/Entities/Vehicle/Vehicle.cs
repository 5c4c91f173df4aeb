using UnityEngine;

namespace GALDAVIA.Entities.Vehicle
{
    /// <summary>
    /// A controlled vehicle driven by its main body.
    /// </summary>
    public class Vehicle : PhysicsEntity_Controlled
    {
        [SerializeField]
        private Rigidbody2D mainBody;
        [SerializeField]
        private float force;
        [SerializeField]
        private float speed;
        [SerializeField]
        private float initialSpeed;

        public Rigidbody2D MainBody => mainBody;
        public float Force => force;
        public float Speed => speed;
        public float InitialSpeed => initialSpeed;

        /// <summary>
        /// Raised on each physics update of the vehicle's properties.
        /// </summary>
        public event System.Action Updated;
        public event System.Action EngineDestroyed;

        protected override void _UpdateProperties()
        {
            base._UpdateProperties();
            Updated?.Invoke();
        }
    }
}
