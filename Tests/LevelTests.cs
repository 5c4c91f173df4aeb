/*
 * Writes level scene files into the streaming assets folder and loads them back. Each file is a
 * length-prefixed header followed by the serialized scene data; the header holds the version, data
 * size, checksum and key/value metadata. Each prefab lists its components by path and their fields
 * by id, as separately serialized bytes. The tests read integer metadata through a level binding.
 * They also load a scene to check names, transforms, field values, editor-only fields and a
 * buildable-elements override, and they check that a checksum mismatch creates nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CS.BridgeGameSDK;
using CS.Essentials;
using CS.Serializer;
using GALDAVIA.Entities;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.UnityDataTypes;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// The checksum is computed over the finished data bytes so the header matches them; corrupt
	/// adds 1, which makes the load see a mismatch.
	/// </summary>
	static void WriteScene(string name, List<SceneDataPrefab> objects, bool corrupt = false, params (string key, string value)[] meta)
	{
		var model = new CSSerializerSerializer();
		var data = new MemoryStream();
		model.Serialize(data, new SceneData { sceneObjects = objects });
		byte[] bytes = data.ToArray();
		var header = new SceneDataHeader
		{
			version = SceneDataHeader.Version.Version1, dataByteCount = bytes.Length, dataCheckSum = CSSceneLoader.CheckSum(bytes) + (corrupt ? 1 : 0),
			metaData = meta.Select(m => new KeyValuePair<string, string>(m.key, m.value)).ToList(),
		};
		using var file = File.Create(Path.Combine(Application.streamingAssetsPath, name));
		// The header goes first, with a base-128 length prefix and field number 0, so a reader can
		// take exactly the header and treat the rest as data.
		model.SerializeWithLengthPrefix(file, header, typeof(SceneDataHeader), PrefixStyle.Base128, 0);
		file.Write(bytes);
	}

	/// <summary>
	/// Each field value is serialized on its own with the default runtime model and stored as raw
	/// bytes under its id; editor marks a field that only a load with false applies.
	/// </summary>
	static SceneDataPrefabComponentField Field(int id, object value, bool editor = false)
	{
		var data = new MemoryStream();
		RuntimeTypeModel.Default.Serialize(data, value);
		return new SceneDataPrefabComponentField { internalFieldID = id, fieldData = data.ToArray(), isEditorField = editor };
	}

	static SceneDataPrefabComponent Component(string path, params SceneDataPrefabComponentField[] fields) =>
		new SceneDataPrefabComponent { internalComponentPath = path, serializedComponentFields = fields.ToList() };

	/// <summary>
	/// Rounds to 4 decimals to absorb float error in world positions.
	/// </summary>
	static float Round(float value) => (float)System.Math.Round(value, 4);

	[Fact]
	public void LevelMetaBindingGivesTheIntegerUnderItsKey()
	{
		WriteScene("Meta1.scene", new List<SceneDataPrefab>(), false, ("Badges", "3"));
		WriteScene("Meta2.scene", new List<SceneDataPrefab>(), false, ("Other", "1"), ("Badges", "7"));
		Level Level(string file) => ScriptableObject.CreateInstance<Level>().With(("sceneFileName", file));
		using var scene = new Scene();
		var level = scene.Add("Level").AddComponent<RootBinding<Level>>();
		LevelToIntMetaBinding Meta(string key) => scene.Add("Meta").AddComponent<LevelToIntMetaBinding>().With(("sourceName", "Level"), ("metaKey", key));
		LevelToIntMetaBinding badges = Meta("Badges"), blank = Meta(" "), missing = Meta("Missing");
		scene.Start();

		// With no level bound, the value is -1.
		Assert.Equal(-1, badges.Data);
		level.SetImmediate(Level("Meta1.scene"));
		// A blank key or a key missing from the metadata also gives -1.
		Assert.Equal((3, -1, -1), (badges.Data, blank.Data, missing.Data));
		level.SetImmediate(Level("Meta2.scene"));
		// The key is found even when another entry comes before it.
		Assert.Equal(7, badges.Data);
		level.SetImmediate(Level("Absent.scene"));
		// A level whose file does not exist gives -1.
		Assert.Equal(-1, badges.Data);
	}

	[Fact]
	public void LevelSceneLoadsItsObjectsAndValues()
	{
		using var world = new World();
		var handler = world.Systems.AddComponent<ConstructionElementsAvailabilityHandler>();
		var configs = Enumerable.Range(0, 3).Select(_ => ScriptableObject.CreateInstance<ConstructionElementConfig>()).ToList();
		GameObject Prefab(string name)
		{
			var prefab = new GameObject(name);
			// Each prefab is registered as a resource under the same name that the scene data uses
			// in prefabName.
			Host.MakePrefab(prefab);
			Host.AddResource(name, prefab);
			return prefab;
		}
		Prefab("Entity").AddComponent<PhysicsEntity_Base>();
		GameObject level = Prefab("LevelConfig");
		level.AddComponent<LevelBadgeConfiguration>();
		level.AddComponent<SetBuildableElementsOverrideOnSceneLoad>().With(("constructionElementConfigs", configs));
		var crateB = new SceneDataPrefab
		{
			prefabName = "Entity", displayName = "Crate B", position = new float3 { x = 3f, y = 2f }, scale = new float3 { x = 2f, y = 2f, z = 1f },
			prefabComponentsWithSerializedFields = new List<SceneDataPrefabComponent> { Component("PhysicsEntity_Base", Field(99, 43), Field(1, true, editor: true)) },
		};
		var objects = new List<SceneDataPrefab>
		{
			new SceneDataPrefab { prefabName = "LevelConfig", displayName = "Level", prefabComponentsWithSerializedFields = new List<SceneDataPrefabComponent>
			{
				Component("LevelBadgeConfiguration", Field(1, 2500)), Component("SetBuildableElementsOverrideOnSceneLoad", Field(0, new List<int> { 2, 0 })),
			} },
			new SceneDataPrefab
			{
				prefabName = "Entity", displayName = "Crate A", position = new float3 { x = 1f, y = 2f }, rotation = new float3 { z = 90f },
				prefabComponentsWithSerializedFields = new List<SceneDataPrefabComponent> { Component("PhysicsEntity_Base", Field(1, true), Field(2, false), Field(99, 42)) },
				childPrefabs = new List<SceneDataPrefab> { crateB },
			},
		};
		WriteScene("Level.scene", objects);
		WriteScene("Corrupt.scene", objects, corrupt: true);
		world.Scene.Start();

		// Loading with true leaves editor fields out, so Crate B stays unflipped.
		List<GameObject> made = CSSceneLoader.Load("Level.scene", true);
		// Objects come back in file order: index 1 is Crate A, with Crate B as its only child.
		var a = made[1].GetComponent<PhysicsEntity_Base>();
		var b = made[1].transform.Cast<Transform>().Single().GetComponent<PhysicsEntity_Base>();
		Assert.Equal(("Crate A", 1f, 2f, 90f), (a.name, a.transform.position.x, a.transform.position.y, a.transform.rotation.eulerAngles.z));
		// Fields 1, 2 and 99 on this component land in Flipped, Active and RefID.
		Assert.Equal((true, false, 42), (a.Flipped, a.Active, a.RefID));
		// Crate B's stored position and scale are expected back as its world values, even though
		// it sits under the rotated Crate A.
		Assert.Equal(("Crate B", 3f, 2f, 2f, false, 43), (b.name, Round(b.transform.position.x), Round(b.transform.position.y), b.transform.lossyScale.x, b.Flipped, b.RefID));
		Assert.Equal(2500, made[0].GetComponent<LevelBadgeConfiguration>().BadgeBudgetThreshold);
		Assert.Equal(new[] { configs[2], configs[0] }, handler.OverrideAvailability);

		// Clearing the override first shows whether the next load sets it again.
		handler.SetOverrideAvailability(null);
		List<GameObject> edited = CSSceneLoader.Load("Level.scene", false);
		// Loading with false applies the editor field, so Crate B is flipped, but it does not set
		// the override.
		Assert.True(edited[1].transform.Cast<Transform>().Single().GetComponent<PhysicsEntity_Base>().Flipped);
		Assert.Null(handler.OverrideAvailability);

		// Counting all objects before and after shows that a corrupt file leaves nothing behind.
		int objectCount = Object.FindObjectsOfType<GameObject>().Length;
		Assert.Empty(CSSceneLoader.Load("Corrupt.scene", true));
		Assert.Equal(objectCount, Object.FindObjectsOfType<GameObject>().Length);
		// The loaded objects are destroyed here so they do not stay in the scene.
		made.Concat(edited).ToList().ForEach(Object.DestroyImmediate);
	}
}
