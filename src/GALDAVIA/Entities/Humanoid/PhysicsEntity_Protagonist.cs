using CS.Essentials;
using UnityEngine;

namespace GALDAVIA.Entities.Humanoid
{
    /// <summary>
    /// The humanoid that a character plays; registered with the level's CharacterRegistry while
    /// enabled.
    /// </summary>
    public class PhysicsEntity_Protagonist : PhysicsEntity_Humanoid
    {
        [SerializeField]
        private Character character;

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            CharacterRegistry.instance.RegisterCharacter(character, this);
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();
            if (CharacterRegistry.DoesSingletonInstanceExist())
                CharacterRegistry.instance.UnRegisterCharacter(character);
        }
    }
}
