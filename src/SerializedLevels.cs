/*
 * Protobuf record of overall level progress: two highest-reached counters and a list of per-level
 * records.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

[ProtoContract, ProtoBufHeader("1.0")]
public class SerializedLevels
{

	[ProtoMember(1), DefaultValue(0)]
	public int HighestSucceededLevel { get; set; }
	[ProtoMember(2), DefaultValue(0)]
	public int HighestUnlockedLevelPackage { get; set; }
	[ProtoMember(3)]
	public List<SerializedLevel> Levels { get; set; } = new List<SerializedLevel>();

	public SerializedLevels() {
		// Keeps Levels non-null after construction, so callers can add entries without a null
		// check.
		if (Levels == null)
		{
			Levels = new List<SerializedLevel>();
		}
	}
}
