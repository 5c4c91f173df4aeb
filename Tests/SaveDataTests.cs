/*
 * Round-trips save data through the serializer models. The bridge model covers bridges and their
 * header; the data-profile model covers options, player prefs and raw profile bytes; the progress
 * model covers levels, sequences and statistics. Level constructions use the default protobuf-net
 * runtime model, and scene files use the scene model. The tests also pin down wire behavior:
 * default option values are left out so merging does not overwrite, unknown enum values throw
 * ProtoException and unknown fields are skipped. Raw byte inputs follow protobuf encoding, where
 * each field starts with a varint tag equal to field number × 8 + wire type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.UnityDataTypes;
using UnityEngine;
using Xunit;

public class SaveDataTests
{
	/// <summary>
	/// Serializes, rewinds to the start and then deserializes; without the rewind the reader would
	/// start at the end and read nothing. A non-null into is filled in place, which the options
	/// test uses to show merging.
	/// </summary>
	static T RoundTrip<T>(TypeModel model, T value, object into = null)
	{
		var stream = new MemoryStream();
		model.Serialize(stream, value);
		stream.Position = 0;
		return (T)model.Deserialize(stream, into, typeof(T));
	}

	/// <summary>
	/// Decodes hand-written protobuf bytes so the tests can feed in wire values that no writer
	/// would produce.
	/// </summary>
	static object Read(TypeModel model, Type type, params byte[] bytes)
	{
		return model.Deserialize(new MemoryStream(bytes), null, type);
	}

	[Fact]
	public void BridgeKeepsLinksAndJoints()
	{
		// Three joints, the first built with true, and two links that join 1 to 2 and 2 to 3.
		var bridge = new SerializedBridge(
			new[] { new SerializedBridgeJoint(1, new Vector2(0f, 0f), true), new SerializedBridgeJoint(2, new Vector2(1.5f, -2f), false), new SerializedBridgeJoint(3, new Vector2(3f, 0.5f), false) },
			new[] { new SerializedBridgeLink(7, 10, 1, 2), new SerializedBridgeLink(8, 11, 2, 3) });

		var read = RoundTrip(new BridgeBuildingSystemSerializer(), bridge);

		// Each link keeps its config id, element id and both joint ids, in order.
		Assert.Equal(new[] { "7 10 1 2", "8 11 2 3" }, read.BridgeLinks.Select(l => $"{l.ConfigId} {l.ElementId} {l.FromJointId} {l.ToJointId}"));
		Assert.Equal(3, read.BridgeJoints.Count);
		read.GetJointPosition(2, out int elementId, out Vector2 position);
		Assert.Equal((2, 1.5f, -2f), (elementId, position.x, position.y));
		read.GetJointPosition(3, out elementId, out position);
		Assert.Equal((3, 3f, 0.5f), (elementId, position.x, position.y));
		// The joint built with true reports element id 0 rather than its own id.
		read.GetJointPosition(1, out elementId, out position);
		Assert.Equal(0, elementId);
		// An id with no joint throws a plain Exception.
		Assert.Throws<Exception>(() => read.GetJointPosition(9, out _, out _));
	}

	[Theory]
	[InlineData(SerializedBridgeHeader.Version.Initial)]
	[InlineData(SerializedBridgeHeader.Version.SeparatedJoints)]
	public void BridgeHeaderKeepsItsVersion(SerializedBridgeHeader.Version version)
	{
		var read = RoundTrip(new BridgeBuildingSystemSerializer(), new SerializedBridgeHeader { version = version });

		Assert.Equal(version, read.version);
	}

	[Fact]
	public void OptionsKeepChangedValuesAndLeaveDefaultsOffTheWire()
	{
		var model = new DataProfileSerializer();
		var options = new SerializedOptions { effectVolume = 0.25f, showNotifications = false, digitalZoomSensitivity = 2f, postFXPreset = "High" };

		var read = RoundTrip(model, options);

		Assert.Equal((0.25f, false, 2f, "High"), (read.effectVolume, read.showNotifications, read.digitalZoomSensitivity, read.postFXPreset));
		// Fields left at their defaults read back as 1, true and empty.
		Assert.Equal((1f, true, ""), (read.musicVolume, read.tutorialsEnabled, read.shadowPreset));

		var target = new SerializedOptions { musicVolume = 0.5f, tutorialsEnabled = false };
		// An all-default options object writes nothing, so deserializing it into target leaves the
		// target's 0.5 and false in place.
		RoundTrip(model, new SerializedOptions(), target);
		Assert.Equal((0.5f, false), (target.musicVolume, target.tutorialsEnabled));
	}

	[Fact]
	public void PlayerPrefsKeepTheirValues()
	{
		var prefs = new SerializedPlayerPrefs();
		prefs.SetBool("sound", true);
		prefs.SetString("name", "Ada");
		prefs.SetInt("level", 3);
		// A second SetInt on the same key replaces the value, leaving a single int entry.
		prefs.SetInt("level", 4);
		prefs.SetFloat("zoom", 0.5f);

		var read = RoundTrip(new DataProfileSerializer(), prefs);

		Assert.True(read.GetBool("sound"));
		Assert.Equal("Ada", read.GetString("name"));
		Assert.Equal(4, read.GetInt("level"));
		Assert.Single(read.intprefs);
		Assert.Equal(0.5f, read.GetFloat("zoom"));
		Assert.True(read.FloatExists("zoom"));
		Assert.False(read.IntExists("missing"));
		// Missing keys give false, an empty string and -1.
		Assert.Equal((false, "", -1), (read.GetBool("missing"), read.GetString("missing"), read.GetInt("missing")));
	}

	[Fact]
	public void ProfileKeepsItsBytes()
	{
		var read = RoundTrip(new DataProfileSerializer(), new SerializedProfile { profileData = new byte[] { 1, 0, 255 } });

		Assert.Equal(new byte[] { 1, 0, 255 }, read.profileData);
	}

	[Fact]
	public void ProgressKeepsLevelsSequencesAndStatistics()
	{
		var model = new GALDAVIAProfileSerializer();
		// HackerSafeInt holds masked parts and a checksum, so the loop below compares the parts
		// rather than a value.
		var best = new HackerSafeInt(120);
		var levels = new SerializedLevels { HighestSucceededLevel = 4, HighestUnlockedLevelPackage = 2 };
		levels.Levels.Add(new SerializedLevel { Name = "Bridge", ResourcesBest = best, UniqueKillsBest = new HackerSafeInt(-1) });
		// Tunnel's best fields are left as created, and the loop below compares them too.
		levels.Levels.Add(new SerializedLevel { Name = "Tunnel" });

		var read = RoundTrip(model, levels);

		Assert.Equal((4, 2), (read.HighestSucceededLevel, read.HighestUnlockedLevelPackage));
		Assert.Equal(new[] { "Bridge", "Tunnel" }, read.Levels.Select(l => l.Name));
		foreach (var (written, got) in levels.Levels.SelectMany(l => new[] { l.ResourcesBest, l.UniqueKillsBest }).Zip(read.Levels.SelectMany(l => new[] { l.ResourcesBest, l.UniqueKillsBest })))
		{
			Assert.Equal((written.i1, written.i2, written.checksum), (got.i1, got.i2, got.checksum));
		}
		// The first part is 120 xor-ed with a mask, not 120 itself.
		Assert.NotEqual(120, best.i1);

		var sequences = new SerializedSequences();
		sequences.FinishedSequences.AddRange(new[] { "Intro", "Outro" });
		Assert.Equal(new[] { "Intro", "Outro" }, RoundTrip(model, sequences).FinishedSequences);

		var statistics = RoundTrip(model, new SerializedStatistics { TotalEnemyKills = 9, EnemyKills_Zombie = 7, EnemyKills_Human = 2, ProtagonistDeaths = 1 });
		Assert.Equal((9, 7, 2, 1), (statistics.TotalEnemyKills, statistics.EnemyKills_Zombie, statistics.EnemyKills_Human, statistics.ProtagonistDeaths));
	}

	[Fact]
	public void LevelConstructionsRoundTripThroughTheRuntimeModel()
	{
		var all = new SerializedLevelsConstructions();
		var level = new SerializedLevelConstructions { LevelName = "Canyon" };
		level.LevelConstructions.Add(new SerializedLevelConstruction { ConstructionName = "Arch", ConstructionData = new byte[] { 4, 2 }, TimeStamp = 1234567890123L });
		level.LevelConstructions.Add(new SerializedLevelConstruction { ConstructionName = "Plain" });
		all.LevelConstructions.Add(level);
		var stream = new MemoryStream();

		// Uses the static default runtime model rather than one of the serializer classes.
		Serializer.Serialize(stream, all);
		stream.Position = 0;
		var read = Serializer.Deserialize<SerializedLevelsConstructions>(stream);

		var constructions = read.LevelConstructions.Single().LevelConstructions;
		Assert.Equal("Canyon", read.LevelConstructions[0].LevelName);
		Assert.Equal(("Arch", 1234567890123L), (constructions[0].ConstructionName, constructions[0].TimeStamp));
		Assert.Equal(new byte[] { 4, 2 }, constructions[0].ConstructionData);
		// A construction with no timestamp reads back as -1.
		Assert.Equal(("Plain", -1L), (constructions[1].ConstructionName, constructions[1].TimeStamp));
	}

	[Fact]
	public void SceneFileKeepsHeaderAndNestedPrefabs()
	{
		var model = new CSSerializerSerializer();
		var child = new SceneDataPrefab { prefabName = "Wheel", position = new float3 { x = 1f, y = -1f } };
		var prefab = new SceneDataPrefab
		{
			prefabName = "Car", displayName = "Car (1)",
			position = new float3 { x = 2f, y = 3f }, rotation = new float3 { z = 90f }, scale = new float3 { x = 1f, y = 1f, z = 1f },
			prefabComponentsWithSerializedFields = new List<SceneDataPrefabComponent>
			{
				new SceneDataPrefabComponent
				{
					internalComponentPath = "Body/Vehicle",
					serializedComponentFields = new List<SceneDataPrefabComponentField>
					{
						new SceneDataPrefabComponentField { internalFieldID = 1, fieldData = new byte[] { 8, 1 } },
						new SceneDataPrefabComponentField { internalFieldID = 2, fieldData = new byte[] { 9 }, isEditorField = true },
					},
				},
			},
			childPrefabs = new List<SceneDataPrefab> { child },
		};
		var header = new SceneDataHeader { version = SceneDataHeader.Version.Version1, dataByteCount = 42, dataCheckSum = -7, metaData = new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("Badges", "3") } };
		var stream = new MemoryStream();

		// The header is length-prefixed as in a scene file, so the reader stops right after it and
		// reads SceneData from the rest of the same stream.
		model.SerializeWithLengthPrefix(stream, header, typeof(SceneDataHeader), PrefixStyle.Base128, 0);
		model.Serialize(stream, new SceneData { sceneObjects = new List<SceneDataPrefab> { prefab } });
		stream.Position = 0;
		var readHeader = (SceneDataHeader)model.DeserializeWithLengthPrefix(stream, null, typeof(SceneDataHeader), PrefixStyle.Base128, 0);
		var read = (SceneData)model.Deserialize(stream, null, typeof(SceneData));

		Assert.Equal((SceneDataHeader.Version.Version1, 42, -7), (readHeader.version, readHeader.dataByteCount, readHeader.dataCheckSum));
		Assert.Equal(header.metaData, readHeader.metaData);
		var car = read.sceneObjects.Single();
		Assert.Equal(("Car", "Car (1)", 2f, 3f, 90f, 1f), (car.prefabName, car.displayName, car.position.x, car.position.y, car.rotation.z, car.scale.z));
		var component = car.prefabComponentsWithSerializedFields.Single();
		Assert.Equal("Body/Vehicle", component.internalComponentPath);
		// Field bytes are compared as hex, so 8, 1 shows as 0801 and 9 as 09.
		Assert.Equal(new[] { "1 0801 False", "2 09 True" }, component.serializedComponentFields.Select(f => $"{f.internalFieldID} {Convert.ToHexString(f.fieldData)} {f.isEditorField}"));
		var wheel = car.childPrefabs.Single();
		Assert.Equal(("Wheel", 1f, -1f), (wheel.prefabName, wheel.position.x, wheel.position.y));
	}

	[Fact]
	public void UnknownEnumWireValuesAreRefused()
	{
		// Field 21 (bridge header version) and field 1 (scene header version), each holding 3.
		Assert.Throws<ProtoException>(() => Read(new BridgeBuildingSystemSerializer(), typeof(SerializedBridgeHeader), 0xA8, 0x01, 3));
		// 0x08 is 1 × 8 + 0, field 1 as a varint.
		Assert.Throws<ProtoException>(() => Read(new CSSerializerSerializer(), typeof(SceneDataHeader), 0x08, 3));
	}

	[Fact]
	public void UnknownFieldsAreSkipped()
	{
		// Link: field 1 = 5, field 3 (unused) = 9, field 2 = 6.
		var link = (SerializedBridgeLink)Read(new BridgeBuildingSystemSerializer(), typeof(SerializedBridgeLink), 0x08, 5, 0x18, 9, 0x10, 6);
		Assert.Equal((5, 6), (link.ConfigId, link.ElementId));

		// Statistics: field 9 = "x", field 2 = 4.
		var statistics = (SerializedStatistics)Read(new GALDAVIAProfileSerializer(), typeof(SerializedStatistics), 0x4A, 1, (byte)'x', 0x10, 4);
		Assert.Equal(4, statistics.EnemyKills_Zombie);

		// Options: field 99 = 1, field 2 = 0.5f.
		var options = (SerializedOptions)Read(new DataProfileSerializer(), typeof(SerializedOptions), 0x98, 0x06, 1, 0x15, 0, 0, 0, 0x3F);
		Assert.Equal(0.5f, options.musicVolume);
	}
}
