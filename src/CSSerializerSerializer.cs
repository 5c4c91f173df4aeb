/*
 * Reads and writes a scene description in protocol buffer format through protobuf-net's TypeModel.
 * A scene holds a list of prefab entries, each with two names, position, rotation and scale
 * vectors, components carrying raw field bytes, and nested child prefabs; a separate header type
 * holds a version, a byte count, a checksum and string metadata. Each type has a Write/Read pair,
 * the knownTypes array gives each type an integer key, and the overridden Serialize and
 * Deserialize dispatch on that key. Writers emit a field only when it is non-null or differs from
 * its default. Readers loop over field headers, create the target on first use, merge into it and
 * skip unknown fields. Prefab lists go back through the key dispatch instead of calling Read/Write
 * directly.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.UnityDataTypes;
/// <summary>
/// Keys are positions in knownTypes, so reordering that array changes which Write/Read pair a key
/// reaches, including the literal key 2 that the prefab lists pass to WriteObject and ReadObject.
/// </summary>
public sealed class CSSerializerSerializer : ProtoBuf.Meta.TypeModel {
	/// <summary>
	/// Writes each scene object as its own field 1 entry, so a null or empty list produces no bytes
	/// and a reader then leaves the scene's list as it was.
	/// </summary>
	private static void Write(SceneData obj, ProtoWriter writer) {
		// Only the exact type is accepted; an instance of a subclass throws instead of being
		// written with just its base fields.
		if((object)obj.GetType() != (object)typeof(SceneData)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SceneData), obj.GetType());
		global::System.Collections.Generic.List<SceneDataPrefab> val;
		val = obj.sceneObjects;
		if(val != null) {
			global::System.Collections.Generic.List<SceneDataPrefab>.Enumerator en = val.GetEnumerator();
			while(en.MoveNext()) {
				SceneDataPrefab item = en.Current;
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// Key 2 is SceneDataPrefab's index in knownTypes, so the item goes back through
				// Serialize into the prefab writer below, nested as its own sub-message.
				ProtoWriter.WriteObject(item, 2, writer);
			}
		}
	}
	/// <summary>
	/// Reads fields until ReadFieldHeader returns 0 at the end of the message or sub-item, merging
	/// into obj when a non-null one is passed.
	/// </summary>
	private static SceneData Read(SceneData obj, ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				// The instance is created when the first field arrives and registered with
				// NoteObject so the reader knows about it; later fields reuse the same object.
				if(obj == null)
					{ SceneData __obj = new SceneData(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				// newVal keeps the original reference so that the list is assigned back only when
				// a new one had to be created. An existing list is appended to in place: a scene
				// already holding 2 objects, read from a stream with 3, ends up with 5.
				global::System.Collections.Generic.List<SceneDataPrefab> oldVal = obj.sceneObjects, newVal = oldVal;
				if(oldVal == null) oldVal = new global::System.Collections.Generic.List<SceneDataPrefab>();
				// Consecutive entries with the same field number are read in one pass;
				// TryReadFieldHeader consumes the next header only if it matches, otherwise it
				// leaves it for the outer loop.
				int fieldNumber = reader.FieldNumber;
				do
				{
global::System.Collections.Generic.List<SceneDataPrefab> readerTmpList = oldVal;
					// Passing null as the value makes the prefab reader create a fresh instance
					// for every element.
					readerTmpList.Add((SceneDataPrefab)ProtoReader.ReadObject(null, 2, reader));
				} while(reader.TryReadFieldHeader(fieldNumber));
				newVal = oldVal == newVal ? null : oldVal;
				if(newVal != null) obj.sceneObjects = newVal;
				break; }
			default:
				if(obj == null)
					{ SceneData __obj = new SceneData(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				// Unknown field numbers are skipped, so a message carrying extra fields still
				// loads.
				reader.SkipField();
				break;
			}
		}
		// An empty message still yields a new SceneData rather than null.
		if(obj == null)
			{ SceneData __obj = new SceneData(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
		return obj;
	}
	/// <summary>
	/// Writes version, byte count, checksum and metadata as fields 1 to 4. Each scalar is written
	/// only when it differs from its default, so a header with count 0 and checksum 0 writes
	/// neither of them.
	/// </summary>
	private static void Write(SceneDataHeader obj, ProtoWriter writer) {
		if((object)obj.GetType() != (object)typeof(SceneDataHeader)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SceneDataHeader), obj.GetType());
		global::SceneDataHeader.Version val0, val0def;
		val0 = obj.version;
		val0def = default(global::SceneDataHeader.Version);
		if(val0 != val0def) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			global::SceneDataHeader.Version tmpVal;
			tmpVal = val0;
			// Only Version1 has a wire value (1); any other non-default value throws instead of
			// writing an unmapped number.
			switch(tmpVal) {
			case global::SceneDataHeader.Version.Version1:
				ProtoWriter.WriteInt32((int)1, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, val0);
				break;
			}
		}
		int val1, val1def;
		val1 = obj.dataByteCount;
		val1def = default(int);
		if(val1 != val1def) {
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(val1, writer);
		}
		int val2, val2def;
		val2 = obj.dataCheckSum;
		val2def = default(int);
		if(val2 != val2def) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(val2, writer);
		}
		global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>> val;
		val = obj.metaData;
		if(val != null) {
			global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>.Enumerator en = val.GetEnumerator();
			while(en.MoveNext()) {
				global::System.Collections.Generic.KeyValuePair<string, string> item = en.Current;
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				// The pair is bracketed as a length-delimited sub-message; the token from
				// StartSubItem must be handed back to EndSubItem to close it.
				SubItemToken token = ProtoWriter.StartSubItem(null, writer);
				CSSerializerSerializer.Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
	private static SceneDataHeader Read(SceneDataHeader obj, ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				if(obj == null)
					{ SceneDataHeader __obj = new SceneDataHeader(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				// A stored 1 maps to Version1 and any other number, 0 included, throws. When field
				// 1 is absent the version stays at whatever obj held.
				int wt0 = reader.ReadInt32();
				global::SceneDataHeader.Version val0 = default(global::SceneDataHeader.Version);
				switch(wt0) {
				case 1:
					val0 = SceneDataHeader.Version.Version1;
					break;
				default:
					reader.ThrowEnumException(typeof(global::SceneDataHeader.Version), wt0);
					break;
				}
				obj.version = val0;
				break; }
			case 2: {
				if(obj == null)
					{ SceneDataHeader __obj = new SceneDataHeader(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				int vali = reader.ReadInt32();
				obj.dataByteCount = vali;
				break; }
			case 3: {
				if(obj == null)
					{ SceneDataHeader __obj = new SceneDataHeader(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				int vali = reader.ReadInt32();
				obj.dataCheckSum = vali;
				break; }
			case 4: {
				if(obj == null)
					{ SceneDataHeader __obj = new SceneDataHeader(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				// Same merge rule as the scene list: existing metadata is appended to, and a new
				// list is assigned only when the header had none.
				global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>> oldVal = obj.metaData, newVal = oldVal;
				if(oldVal == null) oldVal = new global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>>();
				int fieldNumber = reader.FieldNumber;
				do
				{
global::System.Collections.Generic.List<global::System.Collections.Generic.KeyValuePair<string, string>> readerTmpList = oldVal;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Each pair starts from default, so a key or value missing from the stream
					// comes back null.
					global::System.Collections.Generic.KeyValuePair<string, string> item = CSSerializerSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, string>), reader);
					ProtoReader.EndSubItem(token, reader);
					readerTmpList.Add(item);
				} while(reader.TryReadFieldHeader(fieldNumber));
				newVal = oldVal == newVal ? null : oldVal;
				if(newVal != null) obj.metaData = newVal;
				break; }
			default:
				if(obj == null)
					{ SceneDataHeader __obj = new SceneDataHeader(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				reader.SkipField();
				break;
			}
		}
		// An empty header message still returns a new instance.
		if(obj == null)
			{ SceneDataHeader __obj = new SceneDataHeader(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
		return obj;
	}
	/// <summary>
	/// Fields 1 and 2 hold the names, 3 to 5 the vectors, 10 the components and 11 the child
	/// prefabs.
	/// </summary>
	private static void Write(SceneDataPrefab obj, ProtoWriter writer) {
		if((object)obj.GetType() != (object)typeof(SceneDataPrefab)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SceneDataPrefab), obj.GetType());
		string val0;
		val0 = obj.prefabName;
		if(val0 != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(val0, writer);
		}
		string val1;
		val1 = obj.displayName;
		if(val1 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(val1, writer);
		}
		float3 val2;
		val2 = obj.position;
		// float3 is compared with null here, so a null vector is omitted and, when read back,
		// leaves the target's vector unchanged.
		if(val2 != null) {
			ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(val2, writer);
			CSSerializerSerializer.Write(val2, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		float3 val3;
		val3 = obj.rotation;
		if(val3 != null) {
			ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(val3, writer);
			CSSerializerSerializer.Write(val3, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		float3 val4;
		val4 = obj.scale;
		if(val4 != null) {
			ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(val4, writer);
			CSSerializerSerializer.Write(val4, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		global::System.Collections.Generic.List<SceneDataPrefabComponent> val5;
		val5 = obj.prefabComponentsWithSerializedFields;
		if(val5 != null) {
			global::System.Collections.Generic.List<SceneDataPrefabComponent>.Enumerator en = val5.GetEnumerator();
			while(en.MoveNext()) {
				SceneDataPrefabComponent item = en.Current;
				ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
				// Each component is written directly as a length-delimited sub-message, not
				// through the key dispatch used for prefabs.
				SubItemToken token = ProtoWriter.StartSubItem(item, writer);
				CSSerializerSerializer.Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		global::System.Collections.Generic.List<SceneDataPrefab> val6;
		val6 = obj.childPrefabs;
		if(val6 != null) {
			global::System.Collections.Generic.List<SceneDataPrefab>.Enumerator en = val6.GetEnumerator();
			while(en.MoveNext()) {
				SceneDataPrefab item = en.Current;
				ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				// Children go through key 2 like the scene's top-level list, so each child is
				// written by this same method.
				ProtoWriter.WriteObject(item, 2, writer);
			}
		}
	}
	/// <summary>
	/// Merges into obj when one is passed; fields absent from the stream keep their current values.
	/// </summary>
	private static SceneDataPrefab Read(SceneDataPrefab obj, ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				string vals = reader.ReadString();
				// A string in the stream replaces the current name; a missing field leaves it
				// untouched.
				if(vals != null) obj.prefabName = vals;
				break; }
			case 2: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				string vals = reader.ReadString();
				if(vals != null) obj.displayName = vals;
				break; }
			case 3: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				// The existing vector is passed in and updated in place. Example: a position of
				// (1,2,3) read against a stream holding only y=5 becomes (1,5,3); a saved (0,5,0)
				// produces exactly that stream, since zero components are not written.
				float3 val0 = obj.position;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				val0 = CSSerializerSerializer.Read(val0, reader);
				ProtoReader.EndSubItem(token, reader);
				if(val0 != null) obj.position = val0;
				break; }
			case 4: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				float3 val1 = obj.rotation;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				val1 = CSSerializerSerializer.Read(val1, reader);
				ProtoReader.EndSubItem(token, reader);
				if(val1 != null) obj.rotation = val1;
				break; }
			case 5: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				float3 val2 = obj.scale;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				val2 = CSSerializerSerializer.Read(val2, reader);
				ProtoReader.EndSubItem(token, reader);
				if(val2 != null) obj.scale = val2;
				break; }
			case 10: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				global::System.Collections.Generic.List<SceneDataPrefabComponent> oldVal = obj.prefabComponentsWithSerializedFields, newVal = oldVal;
				if(oldVal == null) oldVal = new global::System.Collections.Generic.List<SceneDataPrefabComponent>();
				int fieldNumber = reader.FieldNumber;
				do
				{
global::System.Collections.Generic.List<SceneDataPrefabComponent> readerTmpList = oldVal;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					// Each component entry is read into a fresh instance and appended, following
					// the same list rule as above.
					SceneDataPrefabComponent item = CSSerializerSerializer.Read((SceneDataPrefabComponent)null, reader);
					ProtoReader.EndSubItem(token, reader);
					readerTmpList.Add(item);
				} while(reader.TryReadFieldHeader(fieldNumber));
				newVal = oldVal == newVal ? null : oldVal;
				if(newVal != null) obj.prefabComponentsWithSerializedFields = newVal;
				break; }
			case 11: {
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				global::System.Collections.Generic.List<SceneDataPrefab> oldVal = obj.childPrefabs, newVal = oldVal;
				if(oldVal == null) oldVal = new global::System.Collections.Generic.List<SceneDataPrefab>();
				int fieldNumber = reader.FieldNumber;
				do
				{
global::System.Collections.Generic.List<SceneDataPrefab> readerTmpList = oldVal;
					// Child prefabs recurse through Deserialize with key 2, each one into a new
					// instance.
					readerTmpList.Add((SceneDataPrefab)ProtoReader.ReadObject(null, 2, reader));
				} while(reader.TryReadFieldHeader(fieldNumber));
				newVal = oldVal == newVal ? null : oldVal;
				if(newVal != null) obj.childPrefabs = newVal;
				break; }
			default:
				if(obj == null)
					{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				reader.SkipField();
				break;
			}
		}
		if(obj == null)
			{ SceneDataPrefab __obj = new SceneDataPrefab(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
		return obj;
	}
	/// <summary>
	/// Writes the component path as field 1 and each serialized field entry as a repeated field 10.
	/// </summary>
	private static void Write(SceneDataPrefabComponent obj, ProtoWriter writer) {
		if((object)obj.GetType() != (object)typeof(SceneDataPrefabComponent)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SceneDataPrefabComponent), obj.GetType());
		string val0;
		val0 = obj.internalComponentPath;
		if(val0 != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(val0, writer);
		}
		global::System.Collections.Generic.List<SceneDataPrefabComponentField> val1;
		val1 = obj.serializedComponentFields;
		if(val1 != null) {
			global::System.Collections.Generic.List<SceneDataPrefabComponentField>.Enumerator en = val1.GetEnumerator();
			while(en.MoveNext()) {
				SceneDataPrefabComponentField item = en.Current;
				ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(item, writer);
				CSSerializerSerializer.Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
	}
	/// <summary>
	/// Merges the path and appends field entries in the same way as the prefab reader.
	/// </summary>
	private static SceneDataPrefabComponent Read(SceneDataPrefabComponent obj, ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				if(obj == null)
					{ SceneDataPrefabComponent __obj = new SceneDataPrefabComponent(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				string vals = reader.ReadString();
				if(vals != null) obj.internalComponentPath = vals;
				break; }
			case 10: {
				if(obj == null)
					{ SceneDataPrefabComponent __obj = new SceneDataPrefabComponent(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				global::System.Collections.Generic.List<SceneDataPrefabComponentField> oldVal = obj.serializedComponentFields, newVal = oldVal;
				if(oldVal == null) oldVal = new global::System.Collections.Generic.List<SceneDataPrefabComponentField>();
				int fieldNumber = reader.FieldNumber;
				do
				{
global::System.Collections.Generic.List<SceneDataPrefabComponentField> readerTmpList = oldVal;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					SceneDataPrefabComponentField item = CSSerializerSerializer.Read((SceneDataPrefabComponentField)null, reader);
					ProtoReader.EndSubItem(token, reader);
					readerTmpList.Add(item);
				} while(reader.TryReadFieldHeader(fieldNumber));
				newVal = oldVal == newVal ? null : oldVal;
				if(newVal != null) obj.serializedComponentFields = newVal;
				break; }
			default:
				if(obj == null)
					{ SceneDataPrefabComponent __obj = new SceneDataPrefabComponent(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				reader.SkipField();
				break;
			}
		}
		if(obj == null)
			{ SceneDataPrefabComponent __obj = new SceneDataPrefabComponent(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
		return obj;
	}
	/// <summary>
	/// An internalFieldID of 0 and an isEditorField of false are not written, so a reader leaves
	/// those members at the object's current values.
	/// </summary>
	private static void Write(SceneDataPrefabComponentField obj, ProtoWriter writer) {
		if((object)obj.GetType() != (object)typeof(SceneDataPrefabComponentField)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SceneDataPrefabComponentField), obj.GetType());
		int val0, val0def;
		val0 = obj.internalFieldID;
		val0def = default(int);
		if(val0 != val0def) {
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(val0, writer);
		}
		byte[] val1;
		val1 = obj.fieldData;
		// A null array is omitted; an empty array is still written as a zero-length field 2.
		if(val1 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteBytes(val1, writer);
		}
		bool val2, val2def;
		val2 = obj.isEditorField;
		val2def = default(bool);
		if(val2 != val2def) {
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(val2, writer);
		}
	}
	private static SceneDataPrefabComponentField Read(SceneDataPrefabComponentField obj, ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				if(obj == null)
					{ SceneDataPrefabComponentField __obj = new SceneDataPrefabComponentField(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				int vali = reader.ReadInt32();
				obj.internalFieldID = vali;
				break; }
			case 2: {
				if(obj == null)
					{ SceneDataPrefabComponentField __obj = new SceneDataPrefabComponentField(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				byte[] val0 = obj.fieldData;
				// AppendBytes adds the field's bytes after any array already present: reading a
				// 2-byte field into an object holding 3 bytes gives 5. A new object starts from
				// null and gets just the field's bytes.
				val0 = ProtoReader.AppendBytes(val0, reader);
				if(val0 != null) obj.fieldData = val0;
				break; }
			case 3: {
				if(obj == null)
					{ SceneDataPrefabComponentField __obj = new SceneDataPrefabComponentField(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				bool vali = reader.ReadBoolean();
				obj.isEditorField = vali;
				break; }
			default:
				if(obj == null)
					{ SceneDataPrefabComponentField __obj = new SceneDataPrefabComponentField(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				reader.SkipField();
				break;
			}
		}
		if(obj == null)
			{ SceneDataPrefabComponentField __obj = new SceneDataPrefabComponentField(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
		return obj;
	}
	/// <summary>
	/// Used for key 5. It writes the field 1 header before mapping the value, so an unmapped value
	/// throws only after the header is written.
	/// </summary>
	private static void Write(global::SceneDataHeader.Version val0, ProtoWriter writer) {
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		global::SceneDataHeader.Version tmpVal;
		tmpVal = val0;
		switch(tmpVal) {
		case global::SceneDataHeader.Version.Version1:
			ProtoWriter.WriteInt32((int)1, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, val0);
			break;
		}
	}
	/// <summary>
	/// Maps a stored 1 to Version1 and throws for any other number.
	/// </summary>
	private static global::SceneDataHeader.Version Read(global::SceneDataHeader.Version val0, ProtoReader reader) {
		int wt0 = reader.ReadInt32();
		switch(wt0) {
		case 1:
			val0 = global::SceneDataHeader.Version.Version1;
			break;
		default:
			reader.ThrowEnumException(typeof(global::SceneDataHeader.Version), wt0);
			break;
		}
		return val0;
	}
	/// <summary>
	/// Writes the key as field 1 and the value as field 2, each omitted when null, so a null key or
	/// value reads back as null.
	/// </summary>
	private static void Write(global::System.Collections.Generic.KeyValuePair<string, string> obj, ProtoWriter writer) {
		string val0;
		val0 = obj.Key;
		if(val0 != null) {
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			ProtoWriter.WriteString(val0, writer);
		}
		string val1;
		val1 = obj.Value;
		if(val1 != null) {
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			ProtoWriter.WriteString(val1, writer);
		}
	}
	/// <summary>
	/// KeyValuePair cannot be changed after construction. Key and value are therefore gathered in
	/// locals, starting from the passed-in pair, and a new pair is built at the end. Parts absent
	/// from the stream keep the passed-in values.
	/// </summary>
	private static global::System.Collections.Generic.KeyValuePair<string, string> Read(global::System.Collections.Generic.KeyValuePair<string, string> obj, ProtoReader reader) {
		string val0 = obj.Key;
		string val1 = obj.Value;
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				string vals = reader.ReadString();
				if(vals != null) val0 = vals;
				break; }
			case 2: {
				string vals = reader.ReadString();
				if(vals != null) val1 = vals;
				break; }
			default:
				reader.SkipField();
				break;
			}
		}
		obj = new KeyValuePair<string, string>(val0, val1);
		return obj;
	}
	/// <summary>
	/// Components are 4-byte singles on fields 1 to 3, and a component equal to 0, including -0, is
	/// left out; (0,0,0) writes an empty sub-message.
	/// </summary>
	private static void Write(global::ProtoBuf.UnityDataTypes.float3 obj, ProtoWriter writer) {
		if((object)obj.GetType() != (object)typeof(global::ProtoBuf.UnityDataTypes.float3)) ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (global::ProtoBuf.UnityDataTypes.float3), obj.GetType());
		float val0, val0def;
		val0 = obj.x;
		val0def = default(float);
		if(val0 != val0def) {
			ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(val0, writer);
		}
		float val1, val1def;
		val1 = obj.y;
		val1def = default(float);
		if(val1 != val1def) {
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(val1, writer);
		}
		float val2, val2def;
		val2 = obj.z;
		val2def = default(float);
		if(val2 != val2def) {
			ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(val2, writer);
		}
	}
	/// <summary>
	/// Each component present in the stream overwrites the matching member of obj; an empty
	/// sub-message yields a new float3 when obj is null.
	/// </summary>
	private static global::ProtoBuf.UnityDataTypes.float3 Read(global::ProtoBuf.UnityDataTypes.float3 obj, ProtoReader reader) {
		int field;
		while((field = reader.ReadFieldHeader()) > 0) {
			switch(field) {
			case 1: {
				if(obj == null)
					{ global::ProtoBuf.UnityDataTypes.float3 __obj = new global::ProtoBuf.UnityDataTypes.float3(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				float vali = reader.ReadSingle();
				obj.x = vali;
				break; }
			case 2: {
				if(obj == null)
					{ global::ProtoBuf.UnityDataTypes.float3 __obj = new global::ProtoBuf.UnityDataTypes.float3(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				float vali = reader.ReadSingle();
				obj.y = vali;
				break; }
			case 3: {
				if(obj == null)
					{ global::ProtoBuf.UnityDataTypes.float3 __obj = new global::ProtoBuf.UnityDataTypes.float3(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				float vali = reader.ReadSingle();
				obj.z = vali;
				break; }
			default:
				if(obj == null)
					{ global::ProtoBuf.UnityDataTypes.float3 __obj = new global::ProtoBuf.UnityDataTypes.float3(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
				reader.SkipField();
				break;
			}
		}
		if(obj == null)
			{ global::ProtoBuf.UnityDataTypes.float3 __obj = new global::ProtoBuf.UnityDataTypes.float3(); ProtoReader.NoteObject(__obj, reader); obj = __obj; }
		return obj;
	}
	/// <summary>
	/// The index of each type is its key, from SceneData at 0 to float3 at 7. Serialize,
	/// Deserialize and the literal 2 in the prefab list code all depend on this order.
	/// </summary>
	private static readonly global::System.Type[] knownTypes = new global::System.Type[]{typeof(SceneData), typeof(SceneDataHeader), typeof(SceneDataPrefab), typeof(SceneDataPrefabComponent), typeof(SceneDataPrefabComponentField), typeof(global::SceneDataHeader.Version), typeof(global::System.Collections.Generic.KeyValuePair<string, string>), typeof(global::ProtoBuf.UnityDataTypes.float3)};
	protected override int GetKeyImpl(global::System.Type type) {
		// Array.IndexOf returns -1 for a type that is not listed.
		return global::System.Array.IndexOf(global::CSSerializerSerializer.knownTypes, type);
	}
	/// <summary>
	/// Casts value to the type for the key and calls its writer; an unknown key writes nothing.
	/// </summary>
	protected override void Serialize(int key, object value, ProtoWriter writer) {
		switch(key) {
		case 0: CSSerializerSerializer.Write((global::SceneData)value, writer); break;
		case 1: CSSerializerSerializer.Write((global::SceneDataHeader)value, writer); break;
		case 2: CSSerializerSerializer.Write((global::SceneDataPrefab)value, writer); break;
		case 3: CSSerializerSerializer.Write((global::SceneDataPrefabComponent)value, writer); break;
		case 4: CSSerializerSerializer.Write((global::SceneDataPrefabComponentField)value, writer); break;
		case 5: CSSerializerSerializer.Write((global::SceneDataHeader.Version)value, writer); break;
		case 6: CSSerializerSerializer.Write((global::System.Collections.Generic.KeyValuePair<string, string>)value, writer); break;
		case 7: CSSerializerSerializer.Write((global::ProtoBuf.UnityDataTypes.float3)value, writer); break;
		default: break;
		}
	}
	/// <summary>
	/// Casts value to the type for the key and returns what its reader produced; an unknown key
	/// returns null.
	/// </summary>
	protected override object Deserialize(int key, object value, ProtoReader reader) {
		switch(key) {
		case 0: return CSSerializerSerializer.Read((global::SceneData)value, reader);
		case 1: return CSSerializerSerializer.Read((global::SceneDataHeader)value, reader);
		case 2: return CSSerializerSerializer.Read((global::SceneDataPrefab)value, reader);
		case 3: return CSSerializerSerializer.Read((global::SceneDataPrefabComponent)value, reader);
		case 4: return CSSerializerSerializer.Read((global::SceneDataPrefabComponentField)value, reader);
		// Enum and KeyValuePair are value types, so a null value cannot be unboxed; the reader
		// starts from the type's default instead.
		case 5: return (value == null)
			? CSSerializerSerializer.Read(default(global::SceneDataHeader.Version), reader)
			: CSSerializerSerializer.Read((global::SceneDataHeader.Version)value, reader);
		case 6: return (value == null)
			? CSSerializerSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, string>), reader)
			: CSSerializerSerializer.Read((global::System.Collections.Generic.KeyValuePair<string, string>)value, reader);
		// float3 is cast like the reference types, so a null value reaches the reader, which then
		// creates the instance.
		case 7: return CSSerializerSerializer.Read((global::ProtoBuf.UnityDataTypes.float3)value, reader);
		default: return null;
		}
	}
}
