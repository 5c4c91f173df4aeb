/*
 * Data asset for one character, read by registries, bindings and UI setters through read-only
 * properties over inspector-set fields. The display name is not stored: each read of Name looks up
 * the stored key through the localizer. Skills decide which waypoint actions the character may
 * perform.
 */
using System.Collections.Generic;
using GALDAVIA.TacticalMode;
using UnityEngine;

public class Character : ScriptableObject
{
	public enum GenderEnum
	{
		Male,
		Female,
		/// <summary>
		/// Unknown is the default for assets whose gender is not set.
		/// </summary>
		Unknown
	}

	[SerializeField] private string _id;
	public string Id => _id;

	[SerializeField] private string _nameKey;
	public string Name => Localizer.Text(_nameKey);

	[SerializeField] private GenderEnum _gender = GenderEnum.Unknown;
	public GenderEnum Gender => _gender;

	[SerializeField] private GameObject _prefab;
	public GameObject Prefab => _prefab;

	/// <summary>
	/// Holds only the extra actions; Move need not be listed here.
	/// </summary>
	[SerializeField] private List<AWaypointAction.WaypointActionType> _skills = new List<AWaypointAction.WaypointActionType>();
	public List<AWaypointAction.WaypointActionType> Skills => _skills;

	[SerializeField] private Color _mainColor = Color.gray;
	public Color MainColor => _mainColor;

	[SerializeField] private Sprite _icon;
	public Sprite Icon => _icon;

	[SerializeField] private GameObject _sequencePrefab;
	public GameObject SequencePrefab => _sequencePrefab;

	[SerializeField] private Sprite _sequenceSprite;
	public Sprite SequenceSprite => _sequenceSprite;

	public bool IsSkilled(AWaypointAction.WaypointActionType interaction)
	{
		// Move counts for every character even when the list lacks it, and any other action must
		// appear in Skills; with an empty list only Move returns true.
		return interaction == AWaypointAction.WaypointActionType.Move || Skills.Contains(interaction);
	}
}
