namespace CS.Essentials
{
	/// <summary>
	/// An InitializationBehaviour of which the scene holds one, reachable through instance from its
	/// Awake until it is destroyed.
	/// </summary>
	public abstract class SingletonInitializationBehaviour<T> : InitializationBehaviour where T : InitializationBehaviour
	{
		public static T instance;

		public static bool DoesSingletonInstanceExist()
		{
			return instance != null;
		}

		protected override void Awake()
		{
			instance = this as T;
			base.Awake();
		}

		void OnDestroy()
		{
			if (instance == this)
			{
				instance = null;
			}
		}
	}
}
