namespace CS.Essentials
{
	/// <summary>
	/// A value that others bind to; it raises Changed when the value changes.
	/// </summary>
	public interface IBinding<T> : IDependencyObject
	{
		bool IsBound { get; }

		T Data { get; }
	}
}
