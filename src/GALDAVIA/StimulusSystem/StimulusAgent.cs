using System.Collections;
using CS.Essentials;
using GALDAVIA.Entities;
using GALDAVIA.Entities.Humanoid;
using GALDAVIA.Sound;

namespace GALDAVIA.StimulusSystem
{
    /// <summary>
    /// What a humanoid perceives and chases; registered with the ZombieChaseSoundPlayer while
    /// enabled.
    /// </summary>
    public class StimulusAgent : InitializationBehaviour
    {
        public PhysicsEntity_Humanoid Humanoid { get; private set; }

        /// <summary>
        /// What the agent now chases, null for nothing; set by the perception that drives it.
        /// </summary>
        public PhysicsEntity_Base StimuliTarget { get; set; }

        protected override IEnumerable AwakeEx()
        {
            Humanoid = GetComponent<PhysicsEntity_Humanoid>();
            return base.AwakeEx();
        }

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            ZombieChaseSoundPlayer.instance.Register(this);
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();
            if (ZombieChaseSoundPlayer.DoesSingletonInstanceExist())
                ZombieChaseSoundPlayer.instance.Unregister(this);
        }
    }
}
