using System.ComponentModel;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

/// <summary>
/// Has a ConstructionName, ConstructionData and a TimeStamp
/// </summary>
[global::ProtoBuf.ProtoContractAttribute()]
public class SerializedLevelConstruction
{
    /// <summary>
    /// Field number for the "ConstructionName" field
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1)]
    public string ConstructionName { get; set; } = "";

    /// <summary>
    /// Field number for the "ConstructionData" field
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2)]
    public byte[] ConstructionData { get; set; } = null;

    /// <summary>
    /// Field number for the "TimeStamp" field
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(3)]
    [global::System.ComponentModel.DefaultValueAttribute(-1)]
    public long TimeStamp { get; set; } = -1L;
}
