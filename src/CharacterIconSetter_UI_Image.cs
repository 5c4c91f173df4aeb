/*
 * Copies the bound character's icon sprite into the Image on the same object whenever the named
 * character binding changes.
 */
using CS.Essentials;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CharacterIconSetter_UI_Image : InitializationBehaviour
{
	[Injected]
	private IBinding<Character> characterBinding;
	[SerializeField]
	private string characterBindingName;

	private Image image;

	protected override IEnumerable AwakeEx()
	{
		// The binding is looked up by name before the Image is fetched, and OnServiceChanged needs
		// both.
		yield return WaitAll(base.AwakeEx(), GetService(out characterBinding, characterBindingName));

		image = GetComponent<Image>();
	}

	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();

		// An unbound binding leaves the previously set sprite in place.
		if (!characterBinding.IsBound)
		{
			return;
		}

		image.sprite = characterBinding.Data.Icon;
	}
}
