/*
 * Steps 2D physics in fixed 0.02-second steps from Update while the state is Playing, calling the
 * registered services in Order around each Physics2D.Simulate. Transitions from the StateManager
 * pick Playing, Paused or Stopped. Stopping restores the snapshot made before the first step and
 * sets the static Step and Time back to 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS.Essentials;
using CS.Essentials.States;
using CS.Snapshots;
using UnityEngine;

namespace CS.GameSDK.ConsistentPhysics
{
	/// <summary>
	/// Runs the physics in fixed steps while the simulate state is set, holds while the pause state
	/// is set, and stops when another state of their layer is set: the snapshot taken at the first
	/// step is restored and Step and Time go back to 0.
	/// </summary>
	public class PhysicsStepper : SingletonInitializationBehaviour<PhysicsStepper>
	{
		public enum SimulationState
		{
			Stopped,
			Playing,
			PlaySlightlyOutOfSync,
			Paused
		}

		/// <summary>
		/// Static, so services can register before the stepper has awoken.
		/// </summary>
		private static readonly List<IConsistentPhysicsService> services = new List<IConsistentPhysicsService>();

		[SerializeField]
		private LayerState simulateState;
		[SerializeField]
		private LayerState pauseState;

		[Injected]
		private StateManager stateManager;

		private SimulationState state;
		private Snapshot snapshot;
		private float lastFrameTime;
		private float unsimulatedTime;

		public static int Step { get; private set; }

		public static float Time { get; private set; }

		public static float DeltaTime => 0.02f;

		public event Action<SimulationState> SimulationStateChanged;

		public static void RegisterConsistentService(IConsistentPhysicsService service)
		{
			services.Add(service);
		}

		public static void UnRegisterConsistentService(IConsistentPhysicsService service)
		{
			services.Remove(service);
		}

		protected override IEnumerable AwakeEx()
		{
			yield return WaitAll(base.AwakeEx(), GetService(out stateManager));
		}

		protected override void OnEnableEx()
		{
			base.OnEnableEx();
			// Subscribing here is safe, because OnEnableEx runs only after AwakeEx has waited for
			// stateManager.
			stateManager.LayerStateChanged += OnLayerStateChanged;
		}

		/// <summary>
		/// A disabled stepper forgets its run.
		/// </summary>
		protected override void OnDisableEx()
		{
			base.OnDisableEx();
			stateManager.LayerStateChanged -= OnLayerStateChanged;
			snapshot = null;
			state = SimulationState.Stopped;
			Step = 0;
			Time = 0f;
		}

		private void OnLayerStateChanged(LayerStateTransition transition)
		{
			if (transition.To == simulateState)
			{
				SetState(SimulationState.Playing);
			}
			else if (transition.To == pauseState)
			{
				SetState(SimulationState.Paused);
			}
			else if (transition.To.Layer == simulateState.Layer)
			{
				// The snapshot is null when no step ran since the last stop, and then nothing is
				// restored.
				snapshot?.Restore();
				snapshot = null;
				Step = 0;
				Time = 0f;
				SetState(SimulationState.Stopped);
			}
		}

		private void SetState(SimulationState newState)
		{
			// Restarting the clock here keeps the time spent paused or stopped from being
			// simulated on resume.
			lastFrameTime = UnityEngine.Time.time;
			unsimulatedTime = 0f;
			state = newState;
			SimulationStateChanged?.Invoke(state);
		}

		/// <summary>
		/// Runs the steps that the frame's time covers.
		/// </summary>
		private void Update()
		{
			if (state != SimulationState.Playing)
			{
				return;
			}
			// For example, 0.045 s of unsimulated time runs two steps and keeps 0.005 s for the
			// next frame.
			unsimulatedTime += UnityEngine.Time.time - lastFrameTime;
			lastFrameTime = UnityEngine.Time.time;
			while (unsimulatedTime >= DeltaTime)
			{
				unsimulatedTime -= DeltaTime;
				RunStep();
			}
		}

		private void RunStep()
		{
			// Copying into an array means that registering or unregistering during a callback does
			// not disturb this step's loops.
			IConsistentPhysicsService[] ordered = services.OrderBy(s => s.Order).ToArray();
			if (snapshot == null)
			{
				// The snapshot is made before InitializeSimulation, so a restore returns to the
				// state before initialization.
				snapshot = new Snapshot(Step);
				foreach (IConsistentPhysicsService service in ordered)
				{
					service.InitializeSimulation?.Invoke();
				}
			}
			foreach (IConsistentPhysicsService service in ordered)
			{
				service.BeforePhysics2D?.Invoke();
			}
			Physics2D.Simulate(DeltaTime);
			foreach (IConsistentPhysicsService service in ordered)
			{
				service.UpdateConsistent?.Invoke();
			}
			Step++;
			// Time is derived from Step, so rounding does not build up over many steps.
			Time = Step * DeltaTime;
		}
	}
}
