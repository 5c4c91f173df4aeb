/*
 * Protobuf record of enemy kill and protagonist death counters.
 */
using System.ComponentModel;
using ProtoBuf;

[ProtoContract, ProtoBufHeader("1.0")]
public class SerializedStatistics
{

	/// <summary>
	/// DefaultValue(0) tells protobuf-net not to write counters that are zero, so they stay zero
	/// when absent on read.
	/// </summary>
	[ProtoMember(1), DefaultValue(0)]
	public int TotalEnemyKills { get; set; }
	[ProtoMember(2), DefaultValue(0)]
	public int EnemyKills_Zombie { get; set; }
	[ProtoMember(3), DefaultValue(0)]
	public int EnemyKills_Human { get; set; }
	[ProtoMember(4), DefaultValue(0)]
	public int ProtagonistDeaths { get; set; }
}
