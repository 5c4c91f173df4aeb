using System.Collections.Generic;
using ProtoBuf;
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

/// <summary>
/// Has a list of LevelConstructions
/// </summary>
[global::ProtoBuf.ProtoContractAttribute()]
[global::ProtoBufHeaderAttribute("1.0")]
public class SerializedLevelsConstructions
{
    /// <summary>
    /// Field number for the level constructions field
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1)]
    public List<global::SerializedLevelConstructions> LevelConstructions { get; set; } = new List<global::SerializedLevelConstructions>();
}
