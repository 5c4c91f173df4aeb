/*
 * A protobuf-net type model that writes and reads three settings classes and four string-keyed
 * pair shapes by hand-coded field numbers. GetKeyImpl maps a runtime type to its index in
 * knownTypes, and Serialize and Deserialize switch on that index to the matching typed Write or
 * Read overload. Each Write emits a field only when its value is worth storing. Each Read loops
 * over field headers, creates the target lazily through an Ensure helper that registers it with
 * the reader, and skips fields it does not recognise. Player prefs lists travel as repeated nested
 * messages, each holding a key in field 1 and a value in field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

/// <summary>
/// Holds no instance state; every member is static except the three TypeModel overrides, which only
/// dispatch to the static methods.
/// </summary>
public sealed class DataProfileSerializer : TypeModel
{
	/// <summary>
	/// Omits any field still at its assumed default: floats equal to 1, booleans that are true, and
	/// strings that are null. Reading back leaves an omitted field at whatever value the target
	/// object already holds.
	/// </summary>
	private static void Write(SerializedOptions options, ProtoWriter writer)
	{
		// Requires the exact type, so a subclass instance is rejected rather than having its extra
		// members silently dropped.
		if (options.GetType() != typeof(SerializedOptions))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SerializedOptions), options.GetType());
		}
		float effectVolume = options.effectVolume;
		// Exact float comparison: 0.5 is written as field 1 with a 4-byte payload, 1.0 writes
		// nothing, and 0.9999 is still written.
		if (effectVolume != 1f)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(effectVolume, writer);
		}
		float musicVolume = options.musicVolume;
		if (musicVolume != 1f)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(musicVolume, writer);
		}
		float voiceVolume = options.voiceVolume;
		if (voiceVolume != 1f)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(voiceVolume, writer);
		}
		bool showNotifications = options.showNotifications;
		// Only false is stored; true is treated as the default and produces no bytes.
		if (!showNotifications)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(showNotifications, writer);
		}
		bool tutorialsEnabled = options.tutorialsEnabled;
		if (!tutorialsEnabled)
		{
			ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(tutorialsEnabled, writer);
		}
		float cursorSensitivity = options.digitalCursorSensitivity;
		if (cursorSensitivity != 1f)
		{
			ProtoWriter.WriteFieldHeader(30, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(cursorSensitivity, writer);
		}
		float panSensitivity = options.digitalPanSensitivity;
		if (panSensitivity != 1f)
		{
			ProtoWriter.WriteFieldHeader(31, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(panSensitivity, writer);
		}
		float zoomSensitivity = options.digitalZoomSensitivity;
		if (zoomSensitivity != 1f)
		{
			ProtoWriter.WriteFieldHeader(32, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(zoomSensitivity, writer);
		}
		string postFXPreset = options.postFXPreset;
		// A null preset is omitted, but an empty string is still written as a zero-length field.
		if (postFXPreset != null)
		{
			ProtoWriter.WriteFieldHeader(40, WireType.String, writer);
			ProtoWriter.WriteString(postFXPreset, writer);
		}
		string aASetting = options.aASetting;
		if (aASetting != null)
		{
			ProtoWriter.WriteFieldHeader(50, WireType.String, writer);
			ProtoWriter.WriteString(aASetting, writer);
		}
		string shadowPreset = options.shadowPreset;
		if (shadowPreset != null)
		{
			ProtoWriter.WriteFieldHeader(60, WireType.String, writer);
			ProtoWriter.WriteString(shadowPreset, writer);
		}
		string fpsPreset = options.fpsPreset;
		if (fpsPreset != null)
		{
			ProtoWriter.WriteFieldHeader(70, WireType.String, writer);
			ProtoWriter.WriteString(fpsPreset, writer);
		}
	}

	/// <summary>
	/// The options argument may be null, giving a fresh instance, or an existing instance that the
	/// stream's fields are merged into. ReadFieldHeader returns 0 at the end of the message, which
	/// ends the loop.
	/// </summary>
	private static SerializedOptions Read(SerializedOptions options, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				{
					// Creates the instance before the first assignment so a message whose first
					// field is known still has a target to write into.
					options = DataProfileSerializer.EnsureOptions(options, reader);
					float effectVolume = reader.ReadSingle();
					options.effectVolume = effectVolume;
					continue;
				}
				case 2:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					float musicVolume = reader.ReadSingle();
					options.musicVolume = musicVolume;
					continue;
				}
				case 3:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					float voiceVolume = reader.ReadSingle();
					options.voiceVolume = voiceVolume;
					continue;
				}
				case 10:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					bool showNotifications = reader.ReadBoolean();
					options.showNotifications = showNotifications;
					continue;
				}
				case 20:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					bool tutorialsEnabled = reader.ReadBoolean();
					options.tutorialsEnabled = tutorialsEnabled;
					continue;
				}
				case 30:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					float cursorSensitivity = reader.ReadSingle();
					options.digitalCursorSensitivity = cursorSensitivity;
					continue;
				}
				case 31:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					float panSensitivity = reader.ReadSingle();
					options.digitalPanSensitivity = panSensitivity;
					continue;
				}
				case 32:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					float zoomSensitivity = reader.ReadSingle();
					options.digitalZoomSensitivity = zoomSensitivity;
					continue;
				}
				case 40:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					string postFXPreset = reader.ReadString();
					// A null string from the reader leaves the existing value in place instead of
					// clearing it.
					if (postFXPreset != null)
					{
						options.postFXPreset = postFXPreset;
					}
					continue;
				}
				case 50:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					string aASetting = reader.ReadString();
					if (aASetting != null)
					{
						options.aASetting = aASetting;
					}
					continue;
				}
				case 60:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					string shadowPreset = reader.ReadString();
					if (shadowPreset != null)
					{
						options.shadowPreset = shadowPreset;
					}
					continue;
				}
				case 70:
				{
					options = DataProfileSerializer.EnsureOptions(options, reader);
					string fpsPreset = reader.ReadString();
					if (fpsPreset != null)
					{
						options.fpsPreset = fpsPreset;
					}
					continue;
				}
			}
			// Unknown field numbers still cause the instance to be created, and SkipField consumes
			// the payload so the next header read starts at a field boundary.
			options = DataProfileSerializer.EnsureOptions(options, reader);
			reader.SkipField();
		}
		// Ensures a non-null result even for an empty message with no fields at all.
		return DataProfileSerializer.EnsureOptions(options, reader);
	}

	/// <summary>
	/// NoteObject registers the freshly created instance with the reader before it is filled in; an
	/// instance passed in by the caller is returned unchanged.
	/// </summary>
	private static SerializedOptions EnsureOptions(SerializedOptions options, ProtoReader reader)
	{
		if (options == null)
		{
			SerializedOptions created = new SerializedOptions();
			ProtoReader.NoteObject(created, reader);
			options = created;
		}
		return options;
	}

	/// <summary>
	/// Each list entry is written as its own occurrence of the same field number, holding a
	/// length-delimited nested pair message. A null list and an empty list both produce no bytes.
	/// </summary>
	private static void Write(SerializedPlayerPrefs prefs, ProtoWriter writer)
	{
		if (prefs.GetType() != typeof(SerializedPlayerPrefs))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SerializedPlayerPrefs), prefs.GetType());
		}
		if (prefs.boolprefs != null)
		{
			foreach (KeyValuePair<string, bool> boolPair in prefs.boolprefs)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// The returned token must be handed to EndSubItem after the pair's fields are
				// written, so that the nested message is closed and its length recorded.
				SubItemToken token = ProtoWriter.StartSubItem(null, writer);
				DataProfileSerializer.Write(boolPair, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		if (prefs.stringprefs != null)
		{
			foreach (KeyValuePair<string, string> stringPair in prefs.stringprefs)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token2 = ProtoWriter.StartSubItem(null, writer);
				DataProfileSerializer.Write(stringPair, writer);
				ProtoWriter.EndSubItem(token2, writer);
			}
		}
		if (prefs.intprefs != null)
		{
			foreach (KeyValuePair<string, int> intPair in prefs.intprefs)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				SubItemToken token3 = ProtoWriter.StartSubItem(null, writer);
				DataProfileSerializer.Write(intPair, writer);
				ProtoWriter.EndSubItem(token3, writer);
			}
		}
		if (prefs.floatprefs != null)
		{
			foreach (KeyValuePair<string, float> floatPair in prefs.floatprefs)
			{
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				SubItemToken token4 = ProtoWriter.StartSubItem(null, writer);
				DataProfileSerializer.Write(floatPair, writer);
				ProtoWriter.EndSubItem(token4, writer);
			}
		}
	}

	private static SerializedPlayerPrefs Read(SerializedPlayerPrefs prefs, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				{
					prefs = DataProfileSerializer.EnsurePrefs(prefs, reader);
					// Reuses any list already on the object, so reading into an existing instance
					// appends entries. Duplicate keys are kept as separate entries, not merged.
					List<KeyValuePair<string, bool>> boolList = prefs.boolprefs;
					List<KeyValuePair<string, bool>> originalBoolList = boolList;
					if (boolList == null)
					{
						boolList = new List<KeyValuePair<string, bool>>();
					}
					// TryReadFieldHeader consumes the next header only when it carries this same
					// field number, so consecutive entries are read in one pass. If entries for
					// this field appear later in the stream, this case runs again and appends to
					// the same list.
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Each entry starts from a default pair, so a nested message without a key
						// field yields a null key and one without a value yields false.
						KeyValuePair<string, bool> item = DataProfileSerializer.Read(default(KeyValuePair<string, bool>), reader);
						ProtoReader.EndSubItem(token, reader);
						boolList.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
					// The list is assigned back only when a new one was created. For example, a
					// null boolprefs gets a new list assigned here, while an existing list has
					// already been appended to in place.
					originalBoolList = ((originalBoolList == boolList) ? null : boolList);
					if (originalBoolList != null)
					{
						prefs.boolprefs = originalBoolList;
					}
					continue;
				}
				case 2:
				{
					prefs = DataProfileSerializer.EnsurePrefs(prefs, reader);
					List<KeyValuePair<string, string>> stringList = prefs.stringprefs;
					List<KeyValuePair<string, string>> originalStringList = stringList;
					if (stringList == null)
					{
						stringList = new List<KeyValuePair<string, string>>();
					}
					int fieldNumber2 = reader.FieldNumber;
					do
					{
						SubItemToken token2 = ProtoReader.StartSubItem(reader);
						KeyValuePair<string, string> item2 = DataProfileSerializer.Read(default(KeyValuePair<string, string>), reader);
						ProtoReader.EndSubItem(token2, reader);
						stringList.Add(item2);
					}
					while (reader.TryReadFieldHeader(fieldNumber2));
					originalStringList = ((originalStringList == stringList) ? null : stringList);
					if (originalStringList != null)
					{
						prefs.stringprefs = originalStringList;
					}
					continue;
				}
				case 3:
				{
					prefs = DataProfileSerializer.EnsurePrefs(prefs, reader);
					List<KeyValuePair<string, int>> intList = prefs.intprefs;
					List<KeyValuePair<string, int>> originalIntList = intList;
					if (intList == null)
					{
						intList = new List<KeyValuePair<string, int>>();
					}
					int fieldNumber3 = reader.FieldNumber;
					do
					{
						SubItemToken token3 = ProtoReader.StartSubItem(reader);
						KeyValuePair<string, int> item3 = DataProfileSerializer.Read(default(KeyValuePair<string, int>), reader);
						ProtoReader.EndSubItem(token3, reader);
						intList.Add(item3);
					}
					while (reader.TryReadFieldHeader(fieldNumber3));
					originalIntList = ((originalIntList == intList) ? null : intList);
					if (originalIntList != null)
					{
						prefs.intprefs = originalIntList;
					}
					continue;
				}
				case 4:
				{
					prefs = DataProfileSerializer.EnsurePrefs(prefs, reader);
					List<KeyValuePair<string, float>> floatList = prefs.floatprefs;
					List<KeyValuePair<string, float>> originalFloatList = floatList;
					if (floatList == null)
					{
						floatList = new List<KeyValuePair<string, float>>();
					}
					int fieldNumber4 = reader.FieldNumber;
					do
					{
						SubItemToken token4 = ProtoReader.StartSubItem(reader);
						KeyValuePair<string, float> item4 = DataProfileSerializer.Read(default(KeyValuePair<string, float>), reader);
						ProtoReader.EndSubItem(token4, reader);
						floatList.Add(item4);
					}
					while (reader.TryReadFieldHeader(fieldNumber4));
					originalFloatList = ((originalFloatList == floatList) ? null : floatList);
					if (originalFloatList != null)
					{
						prefs.floatprefs = originalFloatList;
					}
					continue;
				}
			}
			// Same handling for unknown fields as in the options reader: create the instance, then
			// skip the payload.
			prefs = DataProfileSerializer.EnsurePrefs(prefs, reader);
			reader.SkipField();
		}
		return DataProfileSerializer.EnsurePrefs(prefs, reader);
	}

	private static SerializedPlayerPrefs EnsurePrefs(SerializedPlayerPrefs prefs, ProtoReader reader)
	{
		if (prefs == null)
		{
			SerializedPlayerPrefs created = new SerializedPlayerPrefs();
			ProtoReader.NoteObject(created, reader);
			prefs = created;
		}
		return prefs;
	}

	/// <summary>
	/// Stores the byte array as length-delimited field 1. A null array is omitted, while an empty
	/// array is written with zero length.
	/// </summary>
	private static void Write(SerializedProfile profile, ProtoWriter writer)
	{
		if (profile.GetType() != typeof(SerializedProfile))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SerializedProfile), profile.GetType());
		}
		byte[] profileData = profile.profileData;
		if (profileData != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteBytes(profileData, writer);
		}
	}

	private static SerializedProfile Read(SerializedProfile profile, ProtoReader reader)
	{
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			if (field != 1)
			{
				profile = DataProfileSerializer.EnsureProfile(profile, reader);
				reader.SkipField();
			}
			else
			{
				profile = DataProfileSerializer.EnsureProfile(profile, reader);
				// AppendBytes concatenates onto any bytes already present. A profile that already
				// holds 3 bytes and reads a 5-byte field ends up with 8, and a repeated field 1
				// likewise accumulates.
				byte[] data = ProtoReader.AppendBytes(profile.profileData, reader);
				if (data != null)
				{
					profile.profileData = data;
				}
			}
		}
		return DataProfileSerializer.EnsureProfile(profile, reader);
	}

	private static SerializedProfile EnsureProfile(SerializedProfile profile, ProtoReader reader)
	{
		if (profile == null)
		{
			SerializedProfile created = new SerializedProfile();
			ProtoReader.NoteObject(created, reader);
			profile = created;
		}
		return profile;
	}

	/// <summary>
	/// Unlike the options writer, the value is always written, even false; only a null key is
	/// omitted.
	/// </summary>
	private static void Write(KeyValuePair<string, bool> pair, ProtoWriter writer)
	{
		string key = pair.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(key, writer);
		}
		bool value = pair.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(value, writer);
	}

	/// <summary>
	/// Starts from the pair passed in, so absent fields keep its values. If a field repeats, its
	/// last occurrence wins.
	/// </summary>
	private static KeyValuePair<string, bool> Read(KeyValuePair<string, bool> pair, ProtoReader reader)
	{
		string key = pair.Key;
		bool value = pair.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				{
					string readKey = reader.ReadString();
					if (readKey != null)
					{
						key = readKey;
					}
					break;
				}
				case 2:
					value = reader.ReadBoolean();
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		// KeyValuePair cannot be modified in place, so a new pair is built from the collected key
		// and value.
		pair = new KeyValuePair<string, bool>(key, value);
		return pair;
	}

	/// <summary>
	/// Both parts are written only when non-null. A pair with a null value therefore reads back
	/// with a null value, taken from the default starting pair.
	/// </summary>
	private static void Write(KeyValuePair<string, string> pair, ProtoWriter writer)
	{
		string key = pair.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(key, writer);
		}
		string value = pair.Value;
		if (value != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(value, writer);
		}
	}

	private static KeyValuePair<string, string> Read(KeyValuePair<string, string> pair, ProtoReader reader)
	{
		string key = pair.Key;
		string value = pair.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				{
					string readKey = reader.ReadString();
					if (readKey != null)
					{
						key = readKey;
					}
					break;
				}
				case 2:
				{
					string readValue = reader.ReadString();
					if (readValue != null)
					{
						value = readValue;
					}
					break;
				}
				default:
					reader.SkipField();
					break;
			}
		}
		pair = new KeyValuePair<string, string>(key, value);
		return pair;
	}

	private static void Write(KeyValuePair<string, int> pair, ProtoWriter writer)
	{
		string key = pair.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(key, writer);
		}
		int value = pair.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
		// Written as a varint, so small non-negative values take few bytes, while negative values
		// take the full 10 bytes.
		ProtoWriter.WriteInt32(value, writer);
	}

	private static KeyValuePair<string, int> Read(KeyValuePair<string, int> pair, ProtoReader reader)
	{
		string key = pair.Key;
		int value = pair.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				{
					string readKey = reader.ReadString();
					if (readKey != null)
					{
						key = readKey;
					}
					break;
				}
				case 2:
					value = reader.ReadInt32();
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		pair = new KeyValuePair<string, int>(key, value);
		return pair;
	}

	private static void Write(KeyValuePair<string, float> pair, ProtoWriter writer)
	{
		string key = pair.Key;
		if (key != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(key, writer);
		}
		// Written as a 4-byte fixed-width float regardless of the value.
		float value = pair.Value;
		ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
		ProtoWriter.WriteSingle(value, writer);
	}

	private static KeyValuePair<string, float> Read(KeyValuePair<string, float> pair, ProtoReader reader)
	{
		string key = pair.Key;
		float value = pair.Value;
		int field;
		while ((field = reader.ReadFieldHeader()) > 0)
		{
			switch (field)
			{
				case 1:
				{
					string readKey = reader.ReadString();
					if (readKey != null)
					{
						key = readKey;
					}
					break;
				}
				case 2:
					value = reader.ReadSingle();
					break;
				default:
					reader.SkipField();
					break;
			}
		}
		pair = new KeyValuePair<string, float>(key, value);
		return pair;
	}

	/// <summary>
	/// Returns the type's index in knownTypes, or -1 for a type not in the array. These indices are
	/// the keys used by Serialize and Deserialize.
	/// </summary>
	protected override int GetKeyImpl(Type key)
	{
		return Array.IndexOf(DataProfileSerializer.knownTypes, key);
	}

	/// <summary>
	/// Each case casts to the type at that index in knownTypes. A key outside 0 to 6 returns
	/// without writing anything.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter dest)
	{
		switch (key)
		{
			case 0:
				DataProfileSerializer.Write((SerializedOptions)value, dest);
				return;
			case 1:
				DataProfileSerializer.Write((SerializedPlayerPrefs)value, dest);
				return;
			case 2:
				DataProfileSerializer.Write((SerializedProfile)value, dest);
				return;
			case 3:
				DataProfileSerializer.Write((KeyValuePair<string, bool>)value, dest);
				return;
			case 4:
				DataProfileSerializer.Write((KeyValuePair<string, string>)value, dest);
				return;
			case 5:
				DataProfileSerializer.Write((KeyValuePair<string, int>)value, dest);
				return;
			case 6:
				DataProfileSerializer.Write((KeyValuePair<string, float>)value, dest);
				return;
			default:
				return;
		}
	}

	/// <summary>
	/// The three classes are cast directly, which accepts null. The pair structs go through
	/// helpers, because unboxing a null object straight to a struct type would throw.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		switch (key)
		{
			case 0:
				return DataProfileSerializer.Read((SerializedOptions)value, source);
			case 1:
				return DataProfileSerializer.Read((SerializedPlayerPrefs)value, source);
			case 2:
				return DataProfileSerializer.Read((SerializedProfile)value, source);
			case 3:
				return DataProfileSerializer.ReadBoolPair(value, source);
			case 4:
				return DataProfileSerializer.ReadStringPair(value, source);
			case 5:
				return DataProfileSerializer.ReadIntPair(value, source);
			case 6:
				return DataProfileSerializer.ReadFloatPair(value, source);
			// A key outside 0 to 6 reads nothing and yields null.
			default:
				return null;
		}
	}

	/// <summary>
	/// A null value means there is no existing pair, so reading starts from a default pair with a
	/// null key and false. Otherwise the boxed pair supplies the starting values.
	/// </summary>
	internal static object ReadBoolPair(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return DataProfileSerializer.Read((KeyValuePair<string, bool>)value, reader);
		}
		return DataProfileSerializer.Read(default(KeyValuePair<string, bool>), reader);
	}

	/// <summary>
	/// Same as ReadBoolPair, but for string values; a null starting value gives a null key and a
	/// null value.
	/// </summary>
	internal static object ReadStringPair(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return DataProfileSerializer.Read((KeyValuePair<string, string>)value, reader);
		}
		return DataProfileSerializer.Read(default(KeyValuePair<string, string>), reader);
	}

	internal static object ReadIntPair(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return DataProfileSerializer.Read((KeyValuePair<string, int>)value, reader);
		}
		return DataProfileSerializer.Read(default(KeyValuePair<string, int>), reader);
	}

	internal static object ReadFloatPair(object value, ProtoReader reader)
	{
		if (value != null)
		{
			return DataProfileSerializer.Read((KeyValuePair<string, float>)value, reader);
		}
		return DataProfileSerializer.Read(default(KeyValuePair<string, float>), reader);
	}

	/// <summary>
	/// The order of this array defines the numeric keys: the position of each type must match its
	/// case in both Serialize and Deserialize, so reordering entries would send values to the wrong
	/// Write or Read overload.
	/// </summary>
	private static readonly Type[] knownTypes = new Type[]
	{
		typeof(SerializedOptions),
		typeof(SerializedPlayerPrefs),
		typeof(SerializedProfile),
		typeof(KeyValuePair<string, bool>),
		typeof(KeyValuePair<string, string>),
		typeof(KeyValuePair<string, int>),
		typeof(KeyValuePair<string, float>)
	};
}
