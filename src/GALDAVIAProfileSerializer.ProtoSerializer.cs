/*
 * Converts five profile types to and from the protobuf wire format by hand, as a protobuf-net
 * TypeModel. GetKeyImpl maps a type to its index in knownTypes. Serialize and Deserialize switch
 * on that index and call the matching static Write or Read overload. Each Write emits fields in
 * ascending field-number order, leaves out null references and zero ints, and nests
 * SerializedLevel and HackerSafeInt values as length-delimited sub-items. Each Read loops over
 * field headers, creates its target lazily, merges into an instance passed in, and skips unknown
 * field numbers, so data carrying extra fields still loads.
 */
using System;
using ProtoBuf.Meta;

public sealed class GALDAVIAProfileSerializer : TypeModel {

/// <summary>
/// The array index of each type is its model key. The case numbers 0 to 4 in Serialize and
/// Deserialize assume exactly this order. For example, SerializedStatistics sits at index 3 and is
/// handled by case 3, so reordering or inserting entries here without updating both switches would
/// dispatch values to the wrong Write or Read.
/// </summary>
private static readonly System.Type[] knownTypes = new System.Type[] {
    typeof (SerializedLevel),
    typeof (SerializedLevels),
    typeof (SerializedSequences),
    typeof (SerializedStatistics),
    typeof (ProtoBuf.UnityDataTypes.HackerSafeInt)
};

private static void Write(SerializedLevel val, ProtoBuf.ProtoWriter writer) {
    // Only the exact type is accepted. A subclass instance would otherwise be written as its base,
    // silently dropping any extra members, so it throws instead.
    if (val.GetType() != typeof (SerializedLevel))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SerializedLevel), val.GetType());
    System.String field1_current = val.Name;
    // A null Name writes no field 1. On read, the absent field leaves Name at whatever value the
    // new or merged instance already holds.
    if (field1_current != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
        ProtoBuf.ProtoWriter.WriteString(field1_current, writer);
    }
    ProtoBuf.UnityDataTypes.HackerSafeInt field2_current = val.ResourcesBest;
    // WireType.String marks a length-delimited entry here, not text. StartSubItem and EndSubItem
    // must bracket the nested Write so the writer can fill in the sub-message length. Writing
    // without that pair would corrupt everything after it.
    if (field2_current != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken field2_token = ProtoBuf.ProtoWriter.StartSubItem((object) field2_current, writer);
        Write(field2_current, writer);
        ProtoBuf.ProtoWriter.EndSubItem(field2_token, writer);
    }
    ProtoBuf.UnityDataTypes.HackerSafeInt field3_current = val.UniqueKillsBest;
    if (field3_current != null) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
        ProtoBuf.SubItemToken field3_token = ProtoBuf.ProtoWriter.StartSubItem((object) field3_current, writer);
        Write(field3_current, writer);
        ProtoBuf.ProtoWriter.EndSubItem(field3_token, writer);
    }
}
/// <summary>
/// obj is null for a fresh read or an existing instance to merge into. The loop ends when
/// ReadFieldHeader returns 0, at the end of this sub-item or of the stream. Later occurrences of
/// the same field overwrite earlier ones.
/// </summary>
private static SerializedLevel Read(SerializedLevel obj, ProtoBuf.ProtoReader reader) {
    int sck;
    while ((sck = reader.ReadFieldHeader()) > 0) switch (sck) {
        case 1:
            // The instance is created on the first field seen, whatever its number, and registered
            // with the reader through NoteObject before any of its members are filled.
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevel()), reader);
            System.String field1_new = reader.ReadString();
            if (field1_new != null) {
                obj.Name = field1_new;
            }
            break;
        case 2:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevel()), reader);
            // The current ResourcesBest is handed to Read, so incoming i1, i2 and checksum values
            // are merged into the existing HackerSafeInt rather than replacing it with a new
            // object.
            ProtoBuf.UnityDataTypes.HackerSafeInt field2_current = obj.ResourcesBest;
            ProtoBuf.SubItemToken field2_token = ProtoBuf.ProtoReader.StartSubItem(reader);
            ProtoBuf.UnityDataTypes.HackerSafeInt field2_new = Read(field2_current,  reader);
            ProtoBuf.ProtoReader.EndSubItem(field2_token, reader);
            if (field2_new != null) {
                obj.ResourcesBest = field2_new;
            }
            break;
        case 3:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevel()), reader);
            ProtoBuf.UnityDataTypes.HackerSafeInt field3_current = obj.UniqueKillsBest;
            ProtoBuf.SubItemToken field3_token = ProtoBuf.ProtoReader.StartSubItem(reader);
            ProtoBuf.UnityDataTypes.HackerSafeInt field3_new = Read(field3_current,  reader);
            ProtoBuf.ProtoReader.EndSubItem(field3_token, reader);
            if (field3_new != null) {
                obj.UniqueKillsBest = field3_new;
            }
            break;
        default:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevel()), reader);
            reader.SkipField();
            break;
    }
    // Input with no fields at all, such as an empty sub-item, still yields a new SerializedLevel,
    // so this method never returns null.
    if (obj == null)
        ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevel()), reader);
    return obj;
}
private static void Write(SerializedLevels val, ProtoBuf.ProtoWriter writer) {
    if (val.GetType() != typeof (SerializedLevels))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SerializedLevels), val.GetType());
    System.Int32 field1_current = val.HighestSucceededLevel;
    // Zero is not written. A saved 0 therefore reads back as the value the constructor gives,
    // which is 0 only if the constructor leaves it at its default.
    if (field1_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field1_current, writer);
    }
    System.Int32 field2_current = val.HighestUnlockedLevelPackage;
    if (field2_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field2_current, writer);
    }
    // Each element gets its own field-3 header, as repeated unpacked entries. A null list and an
    // empty list both write nothing and read back identically.
    System.Collections.Generic.List<SerializedLevel> field3_list = val.Levels;
    if (field3_list != null) {
        foreach (SerializedLevel field3_current in field3_list) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken field3_token = ProtoBuf.ProtoWriter.StartSubItem((object) field3_current, writer);
            Write(field3_current, writer);
            ProtoBuf.ProtoWriter.EndSubItem(field3_token, writer);
        }
    }
}
private static SerializedLevels Read(SerializedLevels obj, ProtoBuf.ProtoReader reader) {
    int sck;
    while ((sck = reader.ReadFieldHeader()) > 0) switch (sck) {
        case 1:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevels()), reader);
            obj.HighestSucceededLevel = reader.ReadInt32();
            break;
        case 2:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevels()), reader);
            obj.HighestUnlockedLevelPackage = reader.ReadInt32();
            break;
        case 3:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevels()), reader);
            // Incoming levels are appended to any existing list rather than replacing it. For
            // example, merging three field-3 entries into an instance that already holds two
            // levels leaves five.
            System.Collections.Generic.List<SerializedLevel> field3_list = obj.Levels;
            System.Collections.Generic.List<SerializedLevel> field3_new_list = field3_list;
            if (field3_list == null)
                field3_list = new System.Collections.Generic.List<SerializedLevel>();
            // The field number is captured so that TryReadFieldHeader keeps consuming adjacent
            // field-3 headers inside this loop. Field-3 entries separated by other fields re-enter
            // this case and append to the same list.
            int field3_field = reader.FieldNumber;
            do {
                ProtoBuf.SubItemToken field3_token = ProtoBuf.ProtoReader.StartSubItem(reader);
                // Every element is read into a fresh SerializedLevel, unlike the singular
                // sub-messages above, which merge into the existing value.
                SerializedLevel field3_new = Read((SerializedLevel) null, reader);
                ProtoBuf.ProtoReader.EndSubItem(field3_token, reader);
                field3_list.Add(field3_new);
            } while (reader.TryReadFieldHeader(field3_field));
            // The property is assigned only when a new list had to be created because it was null.
            // An existing list was already filled in place.
            if (!ReferenceEquals(field3_new_list, field3_list)) {
                obj.Levels = field3_list;
            }
            break;
        default:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevels()), reader);
            reader.SkipField();
            break;
    }
    if (obj == null)
        ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedLevels()), reader);
    return obj;
}
private static void Write(SerializedSequences val, ProtoBuf.ProtoWriter writer) {
    if (val.GetType() != typeof (SerializedSequences))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SerializedSequences), val.GetType());
    // Strings are written one field-1 entry per element, each carrying its own header.
    System.Collections.Generic.List<System.String> field1_list = val.FinishedSequences;
    if (field1_list != null) {
        foreach (System.String field1_current in field1_list) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(field1_current, writer);
        }
    }
}
private static SerializedSequences Read(SerializedSequences obj, ProtoBuf.ProtoReader reader) {
    int sck;
    while ((sck = reader.ReadFieldHeader()) > 0) switch (sck) {
        case 1:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedSequences()), reader);
            // Same append-or-create pattern as Levels. Strings read here are added after any
            // already present in FinishedSequences.
            System.Collections.Generic.List<System.String> field1_list = obj.FinishedSequences;
            System.Collections.Generic.List<System.String> field1_new_list = field1_list;
            if (field1_list == null)
                field1_list = new System.Collections.Generic.List<System.String>();
            int field1_field = reader.FieldNumber;
            do {
                field1_list.Add(reader.ReadString());
            } while (reader.TryReadFieldHeader(field1_field));
            if (!ReferenceEquals(field1_new_list, field1_list)) {
                obj.FinishedSequences = field1_list;
            }
            break;
        default:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedSequences()), reader);
            reader.SkipField();
            break;
    }
    if (obj == null)
        ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedSequences()), reader);
    return obj;
}
private static void Write(SerializedStatistics val, ProtoBuf.ProtoWriter writer) {
    if (val.GetType() != typeof (SerializedStatistics))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (SerializedStatistics), val.GetType());
    // The four counters are independent varint fields. Any counter that is zero is omitted, so a
    // statistics object with all counters at zero serializes to zero bytes.
    System.Int32 field1_current = val.TotalEnemyKills;
    if (field1_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field1_current, writer);
    }
    System.Int32 field2_current = val.EnemyKills_Zombie;
    if (field2_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field2_current, writer);
    }
    System.Int32 field3_current = val.EnemyKills_Human;
    if (field3_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field3_current, writer);
    }
    System.Int32 field4_current = val.ProtagonistDeaths;
    if (field4_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
        // Negative counters are still written, since only zero is skipped. WriteInt32 encodes a
        // negative int as a ten-byte varint.
        ProtoBuf.ProtoWriter.WriteInt32(field4_current, writer);
    }
}
private static SerializedStatistics Read(SerializedStatistics obj, ProtoBuf.ProtoReader reader) {
    int sck;
    while ((sck = reader.ReadFieldHeader()) > 0) switch (sck) {
        case 1:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedStatistics()), reader);
            obj.TotalEnemyKills = reader.ReadInt32();
            break;
        case 2:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedStatistics()), reader);
            obj.EnemyKills_Zombie = reader.ReadInt32();
            break;
        case 3:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedStatistics()), reader);
            obj.EnemyKills_Human = reader.ReadInt32();
            break;
        case 4:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedStatistics()), reader);
            obj.ProtagonistDeaths = reader.ReadInt32();
            break;
        default:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedStatistics()), reader);
            reader.SkipField();
            break;
    }
    if (obj == null)
        ProtoBuf.ProtoReader.NoteObject((object) (obj = new SerializedStatistics()), reader);
    return obj;
}
/// <summary>
/// The three ints are written as fields 1, 2 and 3 in that order, with zeros omitted. When all
/// three are zero the enclosing sub-item has length 0 and reads back as a new HackerSafeInt.
/// </summary>
private static void Write(ProtoBuf.UnityDataTypes.HackerSafeInt val, ProtoBuf.ProtoWriter writer) {
    if (val.GetType() != typeof (ProtoBuf.UnityDataTypes.HackerSafeInt))
        ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof (ProtoBuf.UnityDataTypes.HackerSafeInt), val.GetType());
    System.Int32 field1_current = val.i1;
    if (field1_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field1_current, writer);
    }
    System.Int32 field2_current = val.i2;
    if (field2_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field2_current, writer);
    }
    System.Int32 field3_current = val.checksum;
    if (field3_current != 0) {
        ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
        ProtoBuf.ProtoWriter.WriteInt32(field3_current, writer);
    }
}
/// <summary>
/// When called from the SerializedLevel reader, obj is the existing property value. Fields missing
/// from the stream keep their current values rather than being reset.
/// </summary>
private static ProtoBuf.UnityDataTypes.HackerSafeInt Read(ProtoBuf.UnityDataTypes.HackerSafeInt obj, ProtoBuf.ProtoReader reader) {
    int sck;
    while ((sck = reader.ReadFieldHeader()) > 0) switch (sck) {
        case 1:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new ProtoBuf.UnityDataTypes.HackerSafeInt()), reader);
            obj.i1 = reader.ReadInt32();
            break;
        case 2:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new ProtoBuf.UnityDataTypes.HackerSafeInt()), reader);
            obj.i2 = reader.ReadInt32();
            break;
        case 3:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new ProtoBuf.UnityDataTypes.HackerSafeInt()), reader);
            obj.checksum = reader.ReadInt32();
            break;
        default:
            if (obj == null)
                ProtoBuf.ProtoReader.NoteObject((object) (obj = new ProtoBuf.UnityDataTypes.HackerSafeInt()), reader);
            reader.SkipField();
            break;
    }
    if (obj == null)
        ProtoBuf.ProtoReader.NoteObject((object) (obj = new ProtoBuf.UnityDataTypes.HackerSafeInt()), reader);
    return obj;
}

/// <summary>
/// Array.IndexOf compares exact Type objects, so a subclass or any unlisted type gets -1. Types
/// that are not listed in knownTypes are not handled by this model.
/// </summary>
protected override int GetKeyImpl(System.Type type)
{
    return Array.IndexOf(knownTypes, type);
}
        
/// <summary>
/// The value is cast to the type that matches its key, so a value whose type does not fit the key
/// throws InvalidCastException. A key outside 0 to 4 falls through and writes nothing.
/// </summary>
protected override void Serialize(int key, object value, ProtoBuf.ProtoWriter writer) {
    switch(key) {
        case 0: Write((SerializedLevel) value, writer); break;
        case 1: Write((SerializedLevels) value, writer); break;
        case 2: Write((SerializedSequences) value, writer); break;
        case 3: Write((SerializedStatistics) value, writer); break;
        case 4: Write((ProtoBuf.UnityDataTypes.HackerSafeInt) value, writer); break;
    }
}

/// <summary>
/// value may be null, in which case a new instance is created, or an existing instance, which is
/// merged into and returned. A key outside 0 to 4 returns null without reading any input.
/// </summary>
protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source) {
    switch(key) {
        case 0: return Read((SerializedLevel) value, source);
        case 1: return Read((SerializedLevels) value, source);
        case 2: return Read((SerializedSequences) value, source);
        case 3: return Read((SerializedStatistics) value, source);
        case 4: return Read((ProtoBuf.UnityDataTypes.HackerSafeInt) value, source);
    }
    return null;
}

}
