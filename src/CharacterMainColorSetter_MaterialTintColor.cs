/*
 * Tints one material of this object's renderer with the bound character's main color multiplied by
 * a configurable color, redone whenever the named binding changes.
 */
using CS.Essentials;
using System.Collections;
using UnityEngine;

public class CharacterMainColorSetter_MaterialTintColor : InitializationBehaviour
{
	[Injected]
	private IBinding<Character> Source;
	[SerializeField]
	private string SourceName = "";
	[SerializeField]
	private Color multiplyColor = Color.white;
	/// <summary>
	/// Shader property that receives the color; the default is the standard main color property.
	/// </summary>
	public string materialParameterName = "_Color";
	public int materialIndex = 0;

	private Material material;
	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out Source, SourceName));
		// Renderer.materials gives this renderer its own material instances, so the tint reaches
		// only this renderer. materialIndex must be below the material count.
		material = GetComponent<Renderer>().materials[materialIndex];
	}

	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();

		if (!Source.IsBound)
		{
			return;
		}
		// Multiplication is per channel: gray (0.5,0.5,0.5,1) times white stays gray, and times
		// red (1,0,0,1) gives (0.5,0,0,1).
		material.SetColor(materialParameterName, Source.Data.MainColor * multiplyColor); 
	}
}
