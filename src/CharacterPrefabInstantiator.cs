using CS.Essentials;
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps at most one child instance of the bound character's in-game or sequence prefab, destroyed
/// on disable and made again on enable.
/// </summary>
public class CharacterPrefabInstantiator : InitializationBehaviour
{
	public enum PrefabType
	{
		Ingame,
		Sequence
	}

	[SerializeField]
	private PrefabType prefabType;
	[Injected]
	private IBinding<Character> characterBinding;
	[SerializeField]
	private string characterBindingName;

	private GameObject instance;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out characterBinding, characterBindingName));
	}

	protected override void OnEnableEx()
	{
		base.OnEnableEx();

		// The instance destroyed on disable comes back on enable. On the first enable there is
		// none yet, and the service change that follows makes it.
		if (!ReferenceEquals(instance, null))
		{
			OnServiceChanged();
		}
	}

	protected override void OnDisableEx()
	{
		base.OnDisableEx();

		if (instance != null)
		{
			GameObjectHelper.DestroyImmediate(instance);
		}
	}

	protected override void OnServiceChanged()
	{
		// Unbinding keeps any existing instance.
		if (!characterBinding.IsBound)
		{
			return;
		}

		// The old instance goes before the new one, and stays gone if the new character has no
		// prefab.
		if (instance != null)
		{
			GameObjectHelper.DestroyImmediate(instance);
		}

		GameObject prefab = GetPrefab();

		if (prefab == null)
		{
			return;
		}

		instance = GameObjectHelper.Instantiate(prefab, transform);
	}

	private GameObject GetPrefab()
	{
		if (!characterBinding.IsBound)
		{
			return null;
		}

		switch (prefabType)
		{
			case PrefabType.Ingame:
				return characterBinding.Data.Prefab;
			case PrefabType.Sequence:
				return characterBinding.Data.SequencePrefab;
		}

		return null;
	}
}
