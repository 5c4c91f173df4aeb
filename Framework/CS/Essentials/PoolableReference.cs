namespace CS.Essentials
{
	/// <summary>
	/// A reference to a pooled object, held until Reset.
	/// </summary>
	public class PoolableReference<T> where T : class
	{
		private T value;

		public void Set(T value)
		{
			this.value = value;
		}

		public T Get()
		{
			return value;
		}

		public void Reset()
		{
			value = null;
		}
	}
}
