// Stand-in for the game engine's script attributes (the engine can't be had here). SerializeField
// marks what a prefab copy and the host's inspector helper set; the others only tell the editor.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class CreateAssetMenu : Attribute
	{
		public string menuName;
		public string fileName;
		public int order;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteAlways : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class SelectionBaseAttribute : Attribute
	{
	}
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName)
		{
		}
	}
}
