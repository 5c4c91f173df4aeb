using System;

namespace CS.Essentials
{
	/// <summary>
	/// Marks a field that GetService fills, also with a service that appears later.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class InjectedAttribute : Attribute
	{
	}
}
