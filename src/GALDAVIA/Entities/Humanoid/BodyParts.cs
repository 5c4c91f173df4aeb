using System.Collections.Generic;
using UnityEngine;

namespace GALDAVIA.Entities.Humanoid
{
    /// <summary>
    /// The parts of a body by their height ranges.
    /// </summary>
    public class BodyParts : ScriptableObject
    {
        [System.Serializable]
        public class BodyPartConfig
        {
            public string name;
            public float minHeight;
            public float maxHeight;
        }

        [SerializeField]
        private List<BodyPartConfig> configs = new();

        /// <summary>
        /// The config whose height range holds the height; null when none does.
        /// </summary>
        public BodyPartConfig GetMappedBodyPartConfig(float height)
        {
            return configs.Find(config => height >= config.minHeight && height <= config.maxHeight);
        }
    }
}
