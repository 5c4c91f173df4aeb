/*
 * Switches from the pause state to the simulate state when pause is entered while the physics
 * stepper is still at step 0. The change handler only records a flag. LateUpdate acts on it at the
 * end of the frame, and only if pause is still set then, so a pause already left in that frame is
 * not overridden.
 */
using CS.Essentials;
using CS.Essentials.States;
using CS.GameSDK.ConsistentPhysics;
using System.Collections;
using UnityEngine;

public class AutoUnpauseSimulationWhenPausedInStep0 : InitializationBehaviour
{
	[SerializeField]
	private LayerState pauseState;
	[SerializeField]
	private LayerState simulateState;

	[Injected]
	private StateManager stateManager;

	private bool shouldUnpause;

	protected override IEnumerable AwakeEx()
	{
		yield return WaitAll(base.AwakeEx(), GetService(out stateManager));
	}

	protected override void OnEnableEx()
	{
		base.OnEnableEx();

		stateManager.LayerStateChanged += StateManager_LayerStateChanged;
	}

	protected override void OnDisableEx()
	{
		base.OnDisableEx();

		stateManager.LayerStateChanged -= StateManager_LayerStateChanged;
	}

	private void StateManager_LayerStateChanged(LayerStateTransition transition)
	{
		// Each transition overwrites the flag, so any later, non-matching change in the same frame
		// cancels the pending unpause.
		shouldUnpause = PhysicsStepper.Step == 0 && transition == LayerStateTransition.FromAnyToSpecific(pauseState);
	}

	private void LateUpdate()
	{
		if (!shouldUnpause)
		{
			return;
		}

		shouldUnpause = false;

		if (!stateManager.IsSet(pauseState))
		{
			return;
		}

		stateManager.Set(simulateState, false);
	}
}
