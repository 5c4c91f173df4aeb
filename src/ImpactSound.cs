using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Picks an impact's sound by its impulse.
/// </summary>
public static class ImpactSound
{
	[System.Serializable]
	public class ThresholdAudioItem
	{
		public float impulseThreshold;
		public string audioItem;
	}

	/// <summary>
	/// Plays the item of the highest threshold that the impulse reaches, nothing below all of them.
	/// </summary>
	public static void TryPlayItem(List<ThresholdAudioItem> items, float impulse, Vector2 position, Object context, bool debug)
	{
		ThresholdAudioItem item = items.Where(i => impulse >= i.impulseThreshold).OrderByDescending(i => i.impulseThreshold).FirstOrDefault();
		if (debug)
		{
			Debug.Log($"{context.name}: impulse {impulse} plays {item?.audioItem ?? "nothing"}");
		}
		if (item != null)
		{
			CS.AudioToolkit.AudioController.Play(item.audioItem, position, null);
		}
	}
}
