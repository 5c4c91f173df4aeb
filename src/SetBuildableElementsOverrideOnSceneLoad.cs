/*
 * When the scene's serialized data is loaded during play, maps the stored index list onto the
 * inspector list of construction element configs and gives the result to the availability handler
 * as an override. In edit mode nothing is applied.
 */
using CS.BridgeGameSDK;
using CS.Serializer;
using System.Collections.Generic;
using UnityEngine;

[SerializeWithScene]
public class SetBuildableElementsOverrideOnSceneLoad : MonoBehaviour, ICSSceneDeserializationListener
{
	[SerializeField]
	private List<ConstructionElementConfig> constructionElementConfigs = new List<ConstructionElementConfig>();

	[SerializeField]
	[SerializeDataWithScene(0)]
	private List<int> constructionElementsIdxs = new List<int>();

	public void OnObjectDeserialized(bool playing)
	{
		if (!playing)
		{
			return;
		}

		List<ConstructionElementConfig> configs = new List<ConstructionElementConfig>(constructionElementsIdxs.Count);

		for (int i = 0; i < constructionElementsIdxs.Count; ++i)
		{
			// Every index must lie within the config list. Indices [2,0] yield the third config,
			// then the first; repeated indices add repeats.
			configs.Add(constructionElementConfigs[constructionElementsIdxs[i]]);
		}

		ConstructionElementsAvailabilityHandler.instance.SetOverrideAvailability(configs);
	}

	/// <summary>
	/// All the work happens per object in OnObjectDeserialized.
	/// </summary>
	public void OnSceneDeserialized(bool playing)
	{
	}
}
