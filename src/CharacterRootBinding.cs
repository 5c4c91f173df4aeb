/*
 * Character binding that, after base initialization, binds the character found by Id in
 * AllCharactersLookup; a blank or whitespace Id leaves it unbound.
 */
using CS.Essentials;
using System.Collections;
using UnityEngine;

public class CharacterRootBinding : RootBinding<Character>
{
	[SerializeField]
	private string defaultCharacterId;

	protected override IEnumerable AwakeEx()
	{
		yield return base.AwakeEx();

		if (!string.IsNullOrWhiteSpace(defaultCharacterId))
		{
			SetImmediate(AllCharactersLookup.instance.GetCharacter(defaultCharacterId));
		}
	}
}
