namespace CS.Serializer
{
	/// <summary>
	/// A component told when the scene loader has made it, and then when it has made the whole scene.
	/// </summary>
	public interface ICSSceneDeserializationListener
	{
		void OnObjectDeserialized(bool playing);

		void OnSceneDeserialized(bool playing);
	}
}
