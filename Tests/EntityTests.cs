/*
 * Exercises entities inside a World. It covers registration and lookup by instance id, counters
 * for zombies, enemies and both, controller ownership, flipping, ground tangents, per-step
 * updates, jiggle hinge bars and the step timer. Entities register on scene start or when added
 * later, and they drop out when disabled. Counter values are read right after each change, except
 * for the late zombie, which is given two frames.
 */
using System.Linq;
using CS.GameSDK.ConsistentPhysics;
using GALDAVIA.Entities;
using GALDAVIA.Entities.Humanoid;
using GALDAVIA.Entities.Vehicle;
using UnityEngine;
using Xunit;

public class EntityTests
{
	/// <summary>
	/// An empty controller; only its identity matters, because IsInControl is checked against this
	/// instance and against a different one.
	/// </summary>
	class Controller : IEntityController
	{
	}

	[Fact]
	public void EntitiesRegisterAreCountedAndUpdatedByTheStepper()
	{
		using var world = new World();
		var zombie = world.Add<PhysicsEntity_AI_Zombie>("Zombie");
		var human = world.Add<PhysicsEntity_AI_Human>("Human");
		var car = world.Add<Vehicle>("Car");
		var zombies = world.Add<PhysicsEntitiesCounter_Zombies>("Counters");
		var enemies = zombies.gameObject.AddComponent<PhysicsEntitiesCounter_Enemies>();
		var all = zombies.gameObject.AddComponent<PhysicsEntitiesCounter_Enemies_And_Zombies>();
		Transform flippable = world.Scene.Add("Arm", zombie.gameObject).transform;
		zombie.With(("_flippableChilds", new System.Collections.Generic.List<Transform> { flippable }));
		world.Scene.Start();
		var registry = PhysicsEntitiesRegistry.instance;

		Assert.Same(human, registry.FindByInstanceId(human.GetInstanceID()));
		// Both AI entities come back in the order they were added.
		Assert.Equal(new PhysicsEntity_AI[] { zombie, human }, registry.GetPhysicsEntities<PhysicsEntity_AI>());
		// The human counts as one enemy, so the combined counter holds two.
		Assert.Equal((1, 1, 1, 1, 2, 2), (zombies.Count, zombies.ActiveCount, enemies.Count, enemies.ActiveCount, all.Count, all.ActiveCount));
		zombie.Active = false;
		// Deactivating keeps the zombie counted but drops it from the active counts.
		Assert.Equal((0, 1, 1), (zombies.ActiveCount, all.ActiveCount, enemies.ActiveCount));
		var late = world.Add<PhysicsEntity_AI_Zombie>("Late zombie");
		Scene.Run(2);
		// After two frames the late zombie is counted and active, while the first zombie stays
		// inactive.
		Assert.Equal((2, 1), (zombies.Count, zombies.ActiveCount));
		late.enabled = false;
		// Disabling removes the late zombie from both counts at once.
		Assert.Equal((1, 0), (zombies.Count, zombies.ActiveCount));

		var controller = new Controller();
		human.EntityController = zombie.EntityController = controller;
		Assert.Equal((true, false, false), (human.IsInControl(controller), human.IsInControl(new Controller()), zombie.IsInControl(controller)));

		zombie.Flipped = true;
		Scene.Run(2);
		// Two frames after flipping, the child is turned 180° about y and forward points along
		// negative x.
		Assert.Equal((180f, -1f), (flippable.rotation.eulerAngles.y, zombie.Forward.x));
		zombie.Flipped = false;
		Scene.Run(1);
		Assert.Equal(0f, flippable.rotation.eulerAngles.y, 3);

		Assert.Equal(new Vector2(0f, 0f), human.GroundTangent);
		// A hit with normal (0, 1) gives tangent (1, 0), which is the normal turned a quarter
		// clockwise; without a hit the tangent is zero.
		human.GroundHit = new RaycastHit2D { collider = world.Add<Collider2D>("Ground"), normal = new Vector2(0f, 1f) };
		Assert.Equal((true, new Vector2(1f, 0f)), (human.Grounded, human.GroundTangent));

		int updates = 0;
		car.Updated += () => updates++;
		world.Play(4);
		Assert.Equal(5, updates);

		human.enabled = false;
		// Disabling unregisters the entity, so the lookup by its id returns null.
		Assert.Null(registry.FindByInstanceId(human.GetInstanceID()));
	}

	[Fact]
	public void HingeBarsSwingSettleAndKeepToTheirLimits()
	{
		using var world = new World();
		var body = world.Add<Rigidbody2D>("Body");
		body.gravityScale = 0f;
		// Both bars hang from the same gravity-free body with damping 0.95; the only difference is
		// whether the ±45° limits apply.
		VehicleJiggleHingeBar Bar(bool limits) => world.Add<VehicleJiggleHingeBar>("Bar", body.gameObject).With(("parentRigidbody", body), ("dampingFactor", 0.95f),
			("useAngleLimits", limits), ("lowerAngleLimit", -45f), ("upperAngleLimit", 45f));
		VehicleJiggleHingeBar free = Bar(false), limited = Bar(true);
		var humanoid = world.Add<PhysicsEntity_Humanoid>("Humanoid");
		humanoid.Ragdoll.TopRigidbody = world.Add<Rigidbody2D>("Top", humanoid.gameObject);
		humanoid.Ragdoll.TopRigidbody.gravityScale = 0f;
		var arm = world.Add<HumanoidArmsJiggleHingeBar>("Arm", humanoid.gameObject);
		world.Scene.Start();
		// DeltaAngle folds an Euler z in [0, 360) into (-180, 180], so 270 reads as -90.
		float Angle(Component bar) => Mathf.DeltaAngle(0f, bar.transform.rotation.eulerAngles.z);

		world.Play(300);
		// Precision 0 compares whole degrees.
		Assert.Equal(-90f, Angle(free), 0);
		Assert.Equal(-45f, Angle(limited), 0);
		Assert.Equal(0f, arm.transform.rotation.eulerAngles.y);

		body.velocity = new Vector2(20f, 0f);
		body.angularVelocity = 90f;
		humanoid.Flipped = true;
		float swing = 0f;
		for (int i = 0; i < 40; i++)
		{
			world.Play(1);
			// Keeps the largest deviation of the free bar from its rest angle, the body rotation
			// minus 90, while the body moves and spins at 90°/s.
			swing = Mathf.Abs(Mathf.DeltaAngle(body.rotation - 90f, Angle(free))) > swing ? Mathf.Abs(Mathf.DeltaAngle(body.rotation - 90f, Angle(free))) : swing;
			// The limited bar must stay within 45° of the body, with 0.01 of slack for float
			// error.
			Assert.InRange(Mathf.DeltaAngle(body.rotation, Angle(limited)), -45.01f, 45.01f);
		}
		Assert.True(swing > 5f);
		body.angularVelocity = 0f;
		world.Play(300);
		Assert.Equal(-90f, Angle(free), 0);
		Assert.Equal(180f, arm.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void TimerTriggersOnceOnTheFirstStepAtItsEndTime()
	{
		using var world = new World();
		// A 0.09 s delay falls between steps, so the timer is expected to fire at 0.1, the first
		// step time at or past it.
		var timer = world.Add<Timer>("Timer").With(("delay", 0.09f));
		var triggeredAt = new System.Collections.Generic.List<float>();
		timer.Triggered += () => triggeredAt.Add(PhysicsStepper.Time);
		world.Scene.Start();

		world.Play(4);
		Assert.False(timer.HasTriggered);
		world.Play(10);
		Assert.True(timer.HasTriggered);
		// Rounding to 4 decimals absorbs float drift in the summed step time.
		Assert.Equal(new[] { 0.1f }, triggeredAt.Select(t => (float)System.Math.Round(t, 4)));
	}
}
