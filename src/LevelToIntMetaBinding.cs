/*
 * Derives an integer from a level's scene metadata. The result is the value stored under metaKey,
 * or -1 when no level is bound, the key is blank, the metadata is not available yet, or the key is
 * absent. When the metadata arrives later, the binding is recomputed.
 */
using CS.Essentials;
using CS.Serializer;
using System.Collections.Generic;
using UnityEngine;

public class LevelToIntMetaBinding : BindingToBinding<Level, int>
{
	[SerializeField]
	private string metaKey = "";

	private List<KeyValuePair<string, string>> meta;

	protected override int GetData()
	{
		// Cleared first so a stale result from an earlier level is never reused.
		meta = null;

		if (!Source.IsBound || string.IsNullOrWhiteSpace(metaKey))
		{
			return -1;
		}

		// The cache may return null now and invoke OnResult once loaded.
		meta = CSSceneMetaDataCache.GetMetaData(Source.Data.SceneFileName, OnResult);

		if (meta == null)
		{
			return -1;
		}

		for (int i = 0; i < meta.Count; i++)
		{
			KeyValuePair<string, string> metaPair = meta[i];

			if (metaPair.Key == metaKey)
			{
				// The first matching key wins; int.Parse throws on a non-numeric value.
				return int.Parse(metaPair.Value);
			}
		}

		return -1;
	}

	private void OnResult(string sceneName, List<KeyValuePair<string, string>> meta)
	{
		if (!Source.IsBound)
		{
			return;
		}

		// Drops results that arrive for a level no longer bound.
		if (Source.Data.SceneFileName != sceneName)
		{
			return;
		}

		this.meta = meta;

		UpdateBindingImmediate();
	}
}
