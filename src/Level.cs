using UnityEngine;

/// <summary>
/// A level of the game, played from its scene file in StreamingAssets.
/// </summary>
public class Level : ScriptableObject
{
	[SerializeField]
	private string sceneFileName = "";

	public string SceneFileName => sceneFileName;
}
