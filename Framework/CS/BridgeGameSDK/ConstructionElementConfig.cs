using UnityEngine;

namespace CS.BridgeGameSDK
{
	/// <summary>
	/// An element that the player can build.
	/// </summary>
	public class ConstructionElementConfig : ScriptableObject
	{
	}
}
