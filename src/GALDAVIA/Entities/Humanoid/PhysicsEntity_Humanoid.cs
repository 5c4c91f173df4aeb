/*
 * A humanoid is a controlled entity with a serialized ragdoll, of which only the top rigidbody is
 * kept here, and a state whose physics setup starts as Alive. The AI, human and zombie kinds add
 * nothing of their own and differ only by type.
 */
using UnityEngine;

namespace GALDAVIA.Entities.Humanoid
{
    /// <summary>
    /// The physics setups of a humanoid's body.
    /// </summary>
    public enum PhysicsSetup
    {
        Alive,
        Dead
    }

    /// <summary>
    /// A controlled entity with a ragdoll body.
    /// </summary>
    public class PhysicsEntity_Humanoid : PhysicsEntity_Controlled
    {
        [System.Serializable]
        public class HumanoidRagdoll
        {
            public Rigidbody2D TopRigidbody;
        }

        public class HumanoidState
        {
            public PhysicsSetup PhysicsSetup { get; set; } = PhysicsSetup.Alive;
        }

        [SerializeField]
        private HumanoidRagdoll ragdoll = new HumanoidRagdoll();

        public HumanoidRagdoll Ragdoll => ragdoll;
        /// <summary>
        /// Made with each humanoid and never replaced, so callers may keep the reference.
        /// </summary>
        public HumanoidState State { get; } = new HumanoidState();
    }

    public class PhysicsEntity_AI : PhysicsEntity_Humanoid
    {
    }

    public class PhysicsEntity_AI_Human : PhysicsEntity_AI
    {
    }

    public class PhysicsEntity_AI_Zombie : PhysicsEntity_AI
    {
    }
}
