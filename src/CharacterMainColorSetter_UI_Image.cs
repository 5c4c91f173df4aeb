/*
 * Colors the UI Image on this object with the bound character's main color times a configurable
 * color, reapplied whenever the named binding changes.
 */
using CS.Essentials;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CharacterMainColorSetter_UI_Image : InitializationBehaviour
{
	[Injected]
	private IBinding<Character> Source;
	[SerializeField]
	private string SourceName = "";
	[SerializeField]
	private Color multiplyColor = Color.white;

	private Image image;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out Source, SourceName));
		image = GetComponent<Image>();
	}

	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();

		// Unbinding leaves the last color on the image.
		if (!Source.IsBound)
		{
			return;
		}
		// With the default white multiplier the image takes the main color unchanged.
		image.color = Source.Data.MainColor * multiplyColor;
	}
}
