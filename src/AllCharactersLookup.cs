/*
 * Scene singleton that scans an inspector-filled list of Character assets for the first whose Id
 * matches exactly, returning null when none does.
 */
using CS.Essentials;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AllCharactersLookup : SingletonInitializationBehaviour<AllCharactersLookup>
{
	[SerializeField]
	private List<Character> characters = new List<Character>();

	public Character GetCharacter(string id)
	{
		return characters.FirstOrDefault(x => x.Id == id);
	}
}
