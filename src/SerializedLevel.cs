/*
 * Protobuf record of one level's name and its best results, stored as HackerSafeInt.
 */
using ProtoBuf;
using ProtoBuf.UnityDataTypes;

[ProtoContract, ProtoBufHeader("1.0")]
public class SerializedLevel
{
	[ProtoMember(1)]
	public string Name { get; set; }

	[ProtoMember(2)]
	public HackerSafeInt ResourcesBest { get; set; } = new HackerSafeInt(-1);

	[ProtoMember(3)]
	public HackerSafeInt UniqueKillsBest { get; set; } = new HackerSafeInt(0);
}
