/*
 * Per-level registry of the characters present in the scene and the protagonist entity for each,
 * with both looked up by character Id. Registering keeps the list sorted by Id and points the
 * selected-character binding at its first entry. Registering and unregistering only raise a flag.
 * LateUpdate then sends one change notification, however many registrations happened that frame.
 */
using CS.Essentials;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALDAVIA.Entities.Humanoid;
using UnityEngine;

public class CharacterRegistry : SingletonInitializationBehaviour<CharacterRegistry>
{
	public List<Character> LevelCharacters { get; private set; } = new List<Character>();

	private Dictionary<string, Character> levelCharacterLookup = new Dictionary<string, Character>();
	private Dictionary<string, PhysicsEntity_Protagonist> characterEntitiesLookup = new Dictionary<string, PhysicsEntity_Protagonist>();

	[SerializeField]
	private string selectedCharacterBindingName = "";

	[Injected]
	private RootBinding<Character> selectedCharacterBinding;

	private bool lateChanged;

	protected override IEnumerable AwakeEx()
	{
		// The selected-character binding must be resolved by name before any RegisterCharacter
		// call, since registration writes to it.
		return WaitAll(base.AwakeEx(), GetService(out selectedCharacterBinding, selectedCharacterBindingName));
	}

	public void RegisterCharacter(Character character, PhysicsEntity_Protagonist entity)
	{
		if (character == null)
		{
			return;
		}

		// Registering the same asset again is ignored.
		if (LevelCharacters.Contains(character))
		{
			return;
		}

		LevelCharacters.Add(character);
		// Sorting after every add keeps index 0 at the smallest Id: registering "b" then "a"
		// selects "b" first, then "a".
		LevelCharacters.Sort((x, y) => x.Id.CompareTo(y.Id));

		// Every new registration moves the selection to the first character by Id, replacing any
		// selection made in between.
		selectedCharacterBinding.SetImmediate(LevelCharacters[0]);

		levelCharacterLookup.Add(character.Id, character);
		characterEntitiesLookup.Add(character.Id, entity);

		lateChanged = true;
	}

	public void UnRegisterCharacter(Character character)
	{
		// Removal leaves the selected binding unchanged, even when it held this character.
		LevelCharacters.Remove(character);
		levelCharacterLookup.Remove(character.Id);
		characterEntitiesLookup.Remove(character.Id);

		lateChanged = true;
	}

	public Character GetCharacterById(string id)
	{
		// An unknown Id yields null, since TryGetValue leaves the out value at its default.
		levelCharacterLookup.TryGetValue(id, out Character character);
		return character;
	}

	public PhysicsEntity_Protagonist GetCharacterEntityById(string id)
	{
		characterEntitiesLookup.TryGetValue(id, out PhysicsEntity_Protagonist entity);
		return entity;
	}

	private void LateUpdate()
	{
		if (!lateChanged)
		{
			return;
		}

		lateChanged = false;

		// Several registrations in one frame lead to a single SetChanged call here.
		SetChanged();
	}
}
