using System;

namespace CS.GameSDK.ConsistentPhysics
{
	/// <summary>
	/// A service that the physics stepper calls, in Order, when a simulation starts and around each
	/// physics step. An Action it does not need is null.
	/// </summary>
	public interface IConsistentPhysicsService
	{
		int Order { get; }

		Action InitializeSimulation { get; }

		Action BeforePhysics2D { get; }

		Action UpdateConsistent { get; }
	}
}
