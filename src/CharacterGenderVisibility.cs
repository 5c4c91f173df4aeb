/*
 * Shows or hides its target by the bound character's gender, checking it against an inspector list
 * each time the binding changes.
 */
using CS.Essentials;
using System.Collections.Generic;
using UnityEngine;

public class CharacterGenderVisibility : Visibility<IBinding<Character>>
{
	[SerializeField]
	private List<Character.GenderEnum> visibleOn = new List<Character.GenderEnum>();

	protected override void OnServiceChanged()
	{
		base.OnServiceChanged();

		if (!Source.IsBound)
		{
			// With nothing bound, the invert flag itself is passed as the visibility.
			SetVisible(invert);
			return;
		}

		SetVisible(visibleOn.Contains(Source.Data.Gender));
	}
}
