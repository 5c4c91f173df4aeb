using System.Collections.Generic;
using ProtoBuf;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006

/// <summary>
/// Has a LevelName and a LevelConstructions list
/// </summary>
[global::ProtoBuf.ProtoContractAttribute()]
public class SerializedLevelConstructions
{
    /// <summary>
    /// Field number for variable level name field
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(1)]
    public string LevelName { get; set; } = "";

    /// <summary>
    /// Field number for the level constructions list field
    /// </summary>
    [global::ProtoBuf.ProtoMemberAttribute(2)]
    public List<global::SerializedLevelConstruction> LevelConstructions { get; set; } = new List<global::SerializedLevelConstruction>();
}
