using System;

namespace CS.Serializer
{
	/// <summary>
	/// A component whose [SerializeDataWithScene] members a scene file holds.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SerializeWithSceneAttribute : Attribute
	{
	}

	/// <summary>
	/// A member that a scene file holds, under its order as the field id.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class SerializeDataWithSceneAttribute : Attribute
	{
		public int Order { get; }

		public SerializeDataWithSceneAttribute(int order)
		{
			Order = order;
		}
	}

	/// <summary>
	/// An object that a scene refers to by its RefID.
	/// </summary>
	public interface ISerializableReference
	{
		int RefID { get; set; }
	}
}
