/*
 * Colors the SpriteRenderer on this object with the bound character's main color times a
 * configurable color, updated whenever the named binding changes.
 */
using CS.Essentials;
using System.Collections;
using UnityEngine;

public class CharacterMainColorSetter_Sprite : InitializationBehaviour
{
	[Injected]
	private IBinding<Character> Source;
	[SerializeField]
	private string SourceName = "";
	[SerializeField]
	private Color multiplyColor = Color.white;

	private SpriteRenderer sprite;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out Source, SourceName));
		sprite = GetComponent<SpriteRenderer>();
	}

	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();

		// An unbound binding keeps whatever color was last applied.
		if (!Source.IsBound)
		{
			return;
		}
		// Per-channel product, e.g. gray (0.5,0.5,0.5,1) times (1,1,1,0.5) gives
		// (0.5,0.5,0.5,0.5).
		sprite.color = Source.Data.MainColor * multiplyColor;
	}
}
