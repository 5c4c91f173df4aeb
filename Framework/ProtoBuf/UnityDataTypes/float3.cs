namespace ProtoBuf.UnityDataTypes
{
	/// <summary>
	/// A serializable 3D vector; a class, so the serializers treat a missing one as null.
	/// </summary>
	public class float3
	{
		public float x;
		public float y;
		public float z;
	}
}
