using System;

namespace CS.Essentials
{
	/// <summary>
	/// An object that others depend on; it raises Changed when what they read from it changes.
	/// </summary>
	public interface IDependencyObject
	{
		event Action<IDependencyObject> Changed;
	}
}
