using UnityEngine;

namespace GALDAVIA.Sound
{
    public class HumanoidSound : MonoBehaviour
    {
        /// <summary>
        /// Plays the voice item of that name on this object.
        /// </summary>
        public void PlayVoice(string name)
        {
            CS.AudioToolkit.AudioController.Play(name, transform);
        }
    }
}
