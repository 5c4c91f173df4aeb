/*
 * Protobuf record that holds the names of finished sequences as a string list.
 */
using System.Collections.Generic;
using ProtoBuf;

[ProtoContract, ProtoBufHeader("1.1")]
public class SerializedSequences
{
	[ProtoMember(1)]
	public List<string> FinishedSequences { get; set; } = new List<string>();

	public SerializedSequences() {
		// Keeps the list non-null after construction.
		if (FinishedSequences == null)
		{
			FinishedSequences = new List<string>();
		}
	}
}
