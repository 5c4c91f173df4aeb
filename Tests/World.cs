using System;
using CS.Essentials.States;
using CS.GameSDK.ConsistentPhysics;
using GALDAVIA.Entities;
using GALDAVIA.Sound;
using UnityEngine;

/// <summary>
/// A scene with the game's systems: the state manager with the build, simulate and pause states of
/// one layer, the physics stepper, the entity registry and the stepper's handlers.
/// </summary>
public sealed class World : IDisposable
{
	public readonly Scene Scene = new Scene();
	public readonly LayerState Build = State(), Simulate = State(), Pause = State();
	public readonly GameObject Systems;
	public readonly StateManager States;

	public World()
	{
		Systems = Scene.Add("Systems");
		States = Systems.AddComponent<StateManager>();
		Systems.AddComponent<PhysicsStepper>().With(("simulateState", Simulate), ("pauseState", Pause));
		Systems.AddComponent<PhysicsEntitiesRegistry>();
		Systems.AddComponent<JiggleHingeBarHandler>();
		Systems.AddComponent<TimerHandler>();
		Systems.AddComponent<ZombieChaseSoundPlayer>().With(("minimumDelay", 0.1f), ("maximumDelay", 0.2f));
		Systems.AddComponent<CharacterRegistry>();
	}

	static LayerState State() => ScriptableObject.CreateInstance<LayerState>().With(("layer", "Simulation"));

	public T Add<T>(string name, GameObject parent = null) where T : Component => Scene.Add(name, parent).AddComponent<T>();

	/// <summary>
	/// Sets the simulate state and runs frames until the stepper has made that many steps more.
	/// </summary>
	public void Play(int steps)
	{
		States.Set(Simulate, true);
		for (int target = PhysicsStepper.Step + steps; PhysicsStepper.Step < target;)
		{
			Host.RunFrame();
		}
	}

	public void Dispose() => Scene.Dispose();
}
