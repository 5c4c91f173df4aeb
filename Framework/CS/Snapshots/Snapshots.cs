using System;

namespace CS.Snapshots
{
	/// <summary>
	/// A component whose [ComponentSnapshot] members are kept in the simulation's snapshot.
	/// </summary>
	public interface ISnapshotComponent
	{
		void BeforeSnapshot();
	}

	/// <summary>
	/// A snapshot component told, with the step, before its snapshot is taken and after it is
	/// restored. An Action it does not need is null.
	/// </summary>
	public interface IComplexComponentSnapshot
	{
		Action<int> BeforeCreateSnapshot { get; }

		Action<int> AfterRestoreSnapshot { get; }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class ComponentSnapshotAttribute : Attribute
	{
		public ComponentSnapshotAttribute(bool isReference)
		{
		}
	}
}
