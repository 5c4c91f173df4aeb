namespace CS.Essentials
{
	/// <summary>
	/// A binding that holds its value itself; bound while the value is not null.
	/// </summary>
	public class RootBinding<T> : InitializationBehaviour, IBinding<T>
	{
		public T Data { get; private set; }

		public bool IsBound => Data != null;

		public void SetImmediate(T data)
		{
			Data = data;
			SetChanged();
		}
	}
}
