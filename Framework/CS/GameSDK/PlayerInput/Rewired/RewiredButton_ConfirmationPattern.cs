using CS.Essentials;
using UnityEngine;

namespace CS.GameSDK.PlayerInput.Rewired
{
	/// <summary>
	/// Names the input action that confirms.
	/// </summary>
	public class RewiredButton_ConfirmationPattern : InitializationBehaviour
	{
		[SerializeField]
		private string action = "";

		public string Action => action;
	}
}
