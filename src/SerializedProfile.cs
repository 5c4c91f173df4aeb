/*
 * Wraps an opaque profile byte array as protobuf field 1.
 */
using ProtoBuf;

[ProtoContract, ProtoBufHeader("1.0")]
public class SerializedProfile
{
	[ProtoMember(1)]
	public byte[] profileData;
}
