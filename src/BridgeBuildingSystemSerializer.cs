/*
 * Encodes bridge layouts to and from the protocol buffer wire format through protobuf-net's
 * TypeModel hooks. GetKeyImpl maps a type to its position in knownTypes, and Serialize and
 * Deserialize switch on that key to a type-specific Write or Read. A bridge is written as repeated
 * link and joint sub-messages, and each joint nests a float2 position sub-message. Every
 * sub-message is framed by a StartSubItem/EndSubItem token pair. Scalar fields equal to zero or
 * false are not written, so a read relies on the target already holding those defaults, and
 * readers skip field numbers they do not handle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.UnityDataTypes;

public sealed class BridgeBuildingSystemSerializer : TypeModel
{
	/// <summary>
	/// Array order defines the keys used by Serialize and Deserialize: SerializedBridge is 0,
	/// header 1, joint 2, link 3, Version 4 and float2 5. Reordering this array changes which Write
	/// or Read each key reaches.
	/// </summary>
	private static readonly Type[] knownTypes = new Type[]
	{
		typeof(SerializedBridge),
		typeof(SerializedBridgeHeader),
		typeof(SerializedBridgeJoint),
		typeof(SerializedBridgeLink),
		typeof(SerializedBridgeHeader.Version),
		typeof(float2)
	};

	protected override int GetKeyImpl(Type type)
	{
		// IndexOf through IList returns -1 for a type that is not listed, and -1 matches no case
		// in either switch.
		return ((IList)knownTypes).IndexOf(type);
	}

	private static void Write(SerializedBridge obj, ProtoWriter writer)
	{
		List<SerializedBridgeLink> bridgeLinks = obj.BridgeLinks;
		if (!(bridgeLinks == null))
		{
			foreach (SerializedBridgeLink item in bridgeLinks)
			{
				// Each link is its own length-delimited field 1 entry, so a list of three links
				// writes three field 1 headers. A null link list writes nothing, but the joints
				// are still written.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(null, writer);
				Write(item, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
		}
		List<SerializedBridgeJoint> bridgeJoints = obj.BridgeJoints;
		// A null joint list ends the message with only the links written.
		if (bridgeJoints == null)
		{
			return;
		}
		foreach (SerializedBridgeJoint item2 in bridgeJoints)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
			SubItemToken token2 = ProtoWriter.StartSubItem(null, writer);
			Write(item2, writer);
			ProtoWriter.EndSubItem(token2, writer);
		}
	}

	private static SerializedBridge Read(SerializedBridge obj, ProtoReader reader)
	{
		int num;
		// ReadFieldHeader returns 0 at the end of the current message or sub-item, which ends the
		// loop.
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				List<SerializedBridgeLink> bridgeLinks = obj.BridgeLinks;
				List<SerializedBridgeLink> list = bridgeLinks;
				if (bridgeLinks == null)
				{
					bridgeLinks = new List<SerializedBridgeLink>();
				}
				int fieldNumber = reader.FieldNumber;
				// Consecutive entries with the same field number are consumed here. A later,
				// non-adjacent field 1 re-enters this case and appends to the list already on obj.
				do
				{
					SubItemToken token = ProtoReader.StartSubItem(reader);
					SerializedBridgeLink item = Read(default(SerializedBridgeLink), reader);
					ProtoReader.EndSubItem(token, reader);
					bridgeLinks.Add(item);
				}
				while (reader.TryReadFieldHeader(fieldNumber));
				// The property is assigned only when a new list was created. If BridgeLinks was
				// null, list is still null, differs from the new list and becomes it. If a list
				// already existed, the items were appended in place and list becomes null.
				list = ((object)list == bridgeLinks) ? null : bridgeLinks;
				if (list != null)
				{
					obj.BridgeLinks = list;
				}
				break;
			}
			case 2:
			{
				List<SerializedBridgeJoint> bridgeJoints = obj.BridgeJoints;
				List<SerializedBridgeJoint> list2 = bridgeJoints;
				if (bridgeJoints == null)
				{
					bridgeJoints = new List<SerializedBridgeJoint>();
				}
				int fieldNumber2 = reader.FieldNumber;
				do
				{
					SubItemToken token2 = ProtoReader.StartSubItem(reader);
					SerializedBridgeJoint item2 = Read(default(SerializedBridgeJoint), reader);
					ProtoReader.EndSubItem(token2, reader);
					bridgeJoints.Add(item2);
				}
				while (reader.TryReadFieldHeader(fieldNumber2));
				// As with links, the property is assigned only when a new joint list was created.
				list2 = ((object)list2 == bridgeJoints) ? null : bridgeJoints;
				if (list2 != null)
				{
					obj.BridgeJoints = list2;
				}
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		return obj;
	}

	private static void Write(SerializedBridgeHeader obj, ProtoWriter writer)
	{
		// Only the exact type is accepted; an instance of a derived type makes
		// ThrowUnexpectedSubtype throw.
		if (((object)obj).GetType() != typeof(SerializedBridgeHeader))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(SerializedBridgeHeader), ((object)obj).GetType());
		}
		SerializedBridgeHeader.Version version = obj.version;
		// A version whose underlying value is 0 is omitted, so it reads back as the enum's
		// default.
		if (version != 0)
		{
			ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer);
			// Initial is stored as 1 and SeparatedJoints as 2.
			switch (version)
			{
			case SerializedBridgeHeader.Version.Initial:
				ProtoWriter.WriteInt32(1, writer);
				break;
			case SerializedBridgeHeader.Version.SeparatedJoints:
				ProtoWriter.WriteInt32(2, writer);
				break;
			default:
				ProtoWriter.ThrowEnumException(writer, version);
				break;
			}
		}
	}

	private static SerializedBridgeHeader Read(SerializedBridgeHeader obj, ProtoReader reader)
	{
		SerializedBridgeHeader.Version version = default(SerializedBridgeHeader.Version);
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			if (num != 21)
			{
				// The instance is created on the first field of any kind, so a header holding only
				// unknown fields still yields an object.
				if (obj == null)
				{
					ProtoReader.NoteObject(obj = new SerializedBridgeHeader(), reader);
				}
				reader.SkipField();
				continue;
			}
			if (obj == null)
			{
				ProtoReader.NoteObject(obj = new SerializedBridgeHeader(), reader);
			}
			// A repeated field 21 overwrites version, so the last occurrence wins. A value other
			// than 1 or 2 makes ThrowEnumException throw.
			int value = reader.ReadInt32();
			switch (value)
			{
			case 1:
				version = SerializedBridgeHeader.Version.Initial;
				break;
			case 2:
				version = SerializedBridgeHeader.Version.SeparatedJoints;
				break;
			default:
				reader.ThrowEnumException(typeof(SerializedBridgeHeader.Version), value);
				break;
			}
			SerializedBridgeHeader.Version version2 = version;
			obj.version = version2;
		}
		// An empty sub-message still returns a new header rather than null.
		if (obj == null)
		{
			ProtoReader.NoteObject(obj = new SerializedBridgeHeader(), reader);
		}
		return obj;
	}

	private static void Write(SerializedBridgeJoint obj, ProtoWriter writer)
	{
		float2 position_PS = obj.Position_PS;
		// A null position writes no field 1, which leaves Position_PS on the reading side as it
		// was.
		if (position_PS != null)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
			SubItemToken token = ProtoWriter.StartSubItem(position_PS, writer);
			Write(position_PS, writer);
			ProtoWriter.EndSubItem(token, writer);
		}
		int elementId = obj.ElementId;
		if (elementId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(elementId, writer);
		}
		bool grounded = obj.Grounded;
		// Only true is written; false is left to the reader's default.
		if (grounded)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteBoolean(grounded, writer);
		}
	}

	private static SerializedBridgeJoint Read(SerializedBridgeJoint obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				// The current position is passed in so that its x and y are updated in place when
				// present; otherwise Read(float2) creates an instance.
				float2 position_PS = obj.Position_PS;
				SubItemToken token = ProtoReader.StartSubItem(reader);
				float2 float2 = Read(position_PS, reader);
				ProtoReader.EndSubItem(token, reader);
				position_PS = float2;
				if (position_PS != null)
				{
					obj.Position_PS = position_PS;
				}
				break;
			}
			case 2:
			{
				// A repeated field overwrites the earlier one, so the last value wins.
				int elementId = (obj.ElementId = reader.ReadInt32());
				break;
			}
			case 3:
			{
				bool grounded = (obj.Grounded = reader.ReadBoolean());
				break;
			}
			default:
				reader.SkipField();
				break;
			}
		}
		return obj;
	}

	private static void Write(SerializedBridgeLink obj, ProtoWriter writer)
	{
		int configId = obj.ConfigId;
		// Zero ids are omitted. For example, a link with ConfigId 0, ElementId 0, FromJointId 0
		// and ToJointId 4 writes only field 6.
		if (configId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(configId, writer);
		}
		int elementId = obj.ElementId;
		if (elementId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(elementId, writer);
		}
		int fromJointId = obj.FromJointId;
		if (fromJointId != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
			ProtoWriter.WriteInt32(fromJointId, writer);
		}
		int toJointId = obj.ToJointId;
		if (toJointId != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
			ProtoWriter.WriteInt32(toJointId, writer);
		}
	}

	private static SerializedBridgeLink Read(SerializedBridgeLink obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
			{
				int configId = (obj.ConfigId = reader.ReadInt32());
				break;
			}
			case 2:
			{
				int elementId = (obj.ElementId = reader.ReadInt32());
				break;
			}
			case 5:
			{
				int fromJointId = (obj.FromJointId = reader.ReadInt32());
				break;
			}
			case 6:
			{
				int toJointId = (obj.ToJointId = reader.ReadInt32());
				break;
			}
			// Any other field number, including 3 and 4, is skipped without error.
			default:
				reader.SkipField();
				break;
			}
		}
		return obj;
	}

	internal static object ReadBridge(object value, ProtoReader reader)
	{
		// A null target is replaced by the type's default before the read starts.
		if (value == null)
		{
			return Read(default(SerializedBridge), reader);
		}
		return Read((SerializedBridge)value, reader);
	}

	protected override void Serialize(int key, object value, ProtoWriter writer)
	{
		switch (key)
		{
		// Keys follow the knownTypes order, and a key outside 0 to 5 writes nothing here.
		case 4:
			Write((SerializedBridgeHeader.Version)value, writer);
			break;
		case 1:
			Write((SerializedBridgeHeader)value, writer);
			break;
		case 3:
			Write((SerializedBridgeLink)value, writer);
			break;
		case 0:
			Write((SerializedBridge)value, writer);
			break;
		case 2:
			Write((SerializedBridgeJoint)value, writer);
			break;
		case 5:
			Write((float2)value, writer);
			break;
		}
	}

	protected override object Deserialize(int key, object value, ProtoReader source)
	{
		switch (key)
		{
		case 4:
			return ReadVersion(value, source);
		case 1:
			return Read((SerializedBridgeHeader)value, source);
		case 3:
			return ReadLink(value, source);
		case 0:
			return ReadBridge(value, source);
		case 2:
			return ReadJoint(value, source);
		case 5:
			return Read((float2)value, source);
		// Unknown keys, including -1 from GetKeyImpl, return null.
		default:
			return null;
		}
	}

	private static void Write(SerializedBridgeHeader.Version obj, ProtoWriter writer)
	{
		// A standalone Version is written as field 1, using the same 1/2 numbering the header uses
		// for field 21.
		ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
		switch (obj)
		{
		case SerializedBridgeHeader.Version.Initial:
			ProtoWriter.WriteInt32(1, writer);
			break;
		case SerializedBridgeHeader.Version.SeparatedJoints:
			ProtoWriter.WriteInt32(2, writer);
			break;
		default:
			ProtoWriter.ThrowEnumException(writer, obj);
			break;
		}
	}

	private static SerializedBridgeHeader.Version Read(SerializedBridgeHeader.Version obj, ProtoReader reader)
	{
		SerializedBridgeHeader.Version result = default(SerializedBridgeHeader.Version);
		// The result depends only on the next varint: 1 gives Initial, 2 gives SeparatedJoints and
		// any other value throws.
		int num = reader.ReadInt32();
		switch (num)
		{
		case 1:
			result = SerializedBridgeHeader.Version.Initial;
			break;
		case 2:
			result = SerializedBridgeHeader.Version.SeparatedJoints;
			break;
		default:
			reader.ThrowEnumException(typeof(SerializedBridgeHeader.Version), num);
			break;
		}
		return result;
	}

	internal static object ReadJoint(object value, ProtoReader reader)
	{
		if (value == null)
		{
			return Read(default(SerializedBridgeJoint), reader);
		}
		return Read((SerializedBridgeJoint)value, reader);
	}

	internal static object ReadLink(object value, ProtoReader reader)
	{
		if (value == null)
		{
			return Read(default(SerializedBridgeLink), reader);
		}
		return Read((SerializedBridgeLink)value, reader);
	}

	internal static object ReadVersion(object value, ProtoReader reader)
	{
		if (value == null)
		{
			return Read(default(SerializedBridgeHeader.Version), reader);
		}
		return Read((SerializedBridgeHeader.Version)value, reader);
	}

	private static void Write(float2 obj, ProtoWriter writer)
	{
		if (((object)obj).GetType() != typeof(float2))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(float2), ((object)obj).GetType());
		}
		float x = obj.x;
		// Each coordinate is a 4-byte fixed32 field written only when nonzero. -0f compares equal
		// to 0f, so it is omitted as well, and (0, 3.5) writes only field 2.
		if (x != 0f)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(x, writer);
		}
		float y = obj.y;
		if (y != 0f)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(y, writer);
		}
	}

	private static float2 Read(float2 obj, ProtoReader reader)
	{
		int num;
		while ((num = reader.ReadFieldHeader()) > 0)
		{
			switch (num)
			{
			case 1:
				// Each branch creates the instance on first need, so a sub-message holding only
				// unknown fields still yields an object.
				if (obj == null)
				{
					ProtoReader.NoteObject(obj = new float2(), reader);
				}
				obj.x = reader.ReadSingle();
				break;
			case 2:
				if (obj == null)
				{
					ProtoReader.NoteObject(obj = new float2(), reader);
				}
				obj.y = reader.ReadSingle();
				break;
			default:
				if (obj == null)
				{
					ProtoReader.NoteObject(obj = new float2(), reader);
				}
				reader.SkipField();
				break;
			}
		}
		// An empty sub-message returns a new float2, so this method never returns null.
		if (obj == null)
		{
			ProtoReader.NoteObject(obj = new float2(), reader);
		}
		return obj;
	}
}
