using System;

/// <summary>
/// Marks a serialized class with the version of its save format.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class ProtoBufHeaderAttribute : Attribute
{
	public ProtoBufHeaderAttribute(string version)
	{
	}
}
