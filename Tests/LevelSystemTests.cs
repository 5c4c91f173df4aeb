/*
 * Covers level-wide systems running in a World. These are a character registry that gathers
 * characters from protagonist entities and selects one, auto-unpause at step zero, the capsule
 * collider of a bridge link, the restore that runs when Build is set, and helpers for body-part
 * heights and rigidbody angles. The World supplies the Systems object, the Pause, Simulate and
 * Build state flags, and the stepper; systems on it are configured before Scene.Start.
 */
using System.Collections.Generic;
using CS.BridgeGameSDK;
using CS.Essentials;
using CS.GameSDK.ConsistentPhysics;
using GALDAVIA.Entities;
using GALDAVIA.Entities.Humanoid;
using GALDAVIA.Sound;
using GALDAVIA.StimulusSystem;
using UnityEngine;
using Xunit;

public class LevelSystemTests
{
	[Fact]
	public void CharacterRegistryKnowsTheLevelsCharactersAndChangesOnceAFrame()
	{
		using var world = new World();
		Character first = Characters.Make("1", "", Character.GenderEnum.Male), second = Characters.Make("2", "", Character.GenderEnum.Female);
		var selected = world.Add<RootBinding<Character>>("Selected");
		// The registry writes its chosen character into the binding named Selected.
		world.Systems.GetComponent<CharacterRegistry>().With(("selectedCharacterBindingName", "Selected"));
		var protagonist2 = world.Add<PhysicsEntity_Protagonist>("Second").With(("character", second));
		// Second is added first, yet the registry lists character 1 before character 2.
		var protagonist1 = world.Add<PhysicsEntity_Protagonist>("First").With(("character", first));
		world.Scene.Start();
		var registry = CharacterRegistry.instance;
		int changes = 0;
		registry.Changed += _ => changes++;

		Assert.Equal(new[] { first, second }, registry.LevelCharacters);
		// The first listed character becomes the selection.
		Assert.Equal(first, selected.Data);
		Assert.Equal((second, protagonist2), (registry.GetCharacterById("2"), registry.GetCharacterEntityById("2")));
		Assert.Equal((null, null), (registry.GetCharacterById("3"), registry.GetCharacterEntityById("3")));

		protagonist1.enabled = false;
		protagonist2.enabled = false;
		// Disabling both protagonists raises no event yet.
		Assert.Equal(0, changes);
		Scene.Run(1);
		// One frame later the two removals arrive as a single change.
		Assert.Equal(1, changes);
		Assert.Empty(registry.LevelCharacters);
		Assert.Null(registry.GetCharacterById("1"));
	}

	[Fact]
	public void PausingAtStepZeroUnpausesButNotLater()
	{
		using var world = new World();
		world.Add<AutoUnpauseSimulationWhenPausedInStep0>("AutoUnpause").With(("pauseState", world.Pause), ("simulateState", world.Simulate));
		world.Scene.Start();

		world.States.Set(world.Pause, true);
		// A pause set at step 0 is undone within two frames by setting Simulate.
		Scene.Run(2);
		Assert.True(world.States.IsSet(world.Simulate));

		world.Play(3);
		world.States.Set(world.Pause, true);
		Scene.Run(3);
		Assert.True(world.States.IsSet(world.Pause));
		// After three played steps a pause sticks, and the step count stays at 3.
		Assert.Equal(3, PhysicsStepper.Step);
	}

	[Fact]
	public void LinkColliderFollowsTheLinkLength()
	{
		using var scene = new Scene();
		var link = scene.Add("Link").AddComponent<BridgeLink>();
		GameObject colliderObject = scene.Add("Collider", link.gameObject);
		var capsule = colliderObject.AddComponent<CapsuleCollider2D>();
		// The capsule starts 1 unit long, on a link scaled by 4 on x.
		capsule.size = new Vector2(1f, 0.5f);
		colliderObject.AddComponent<ScaleLinkCollider>().With(("capsuleCollider", capsule), ("bridgeLink", link));
		link.transform.localScale = new Vector3(4f, 1f, 1f);
		scene.Start();

		// The test expects a longer link to get a shorter local x-size: 1.125 at start, 1.25 at
		// length 2 and 1.5 at length 1.
		Assert.Equal(1.125f, capsule.size.x);
		link.Length = 2f;
		Assert.Equal(1.25f, capsule.size.x);
		link.Length = 0f;
		// Length 0 disables the capsule instead of sizing it; a later positive length turns it
		// back on.
		Assert.False(capsule.enabled);
		link.Length = 1f;
		Assert.Equal((true, 1.5f), (capsule.enabled, capsule.size.x));
	}

	[Fact]
	public void StoppingTheSimulationRestoresWhatItChanged()
	{
		using var world = new World();
		var zombie = world.Add<PhysicsEntity_AI_Zombie>("Zombie");
		zombie.gameObject.AddComponent<HumanoidSound>();
		zombie.gameObject.AddComponent<StimulusAgent>().StimuliTarget = zombie;
		var body = world.Add<Rigidbody2D>("Body");
		var bar = world.Add<VehicleJiggleHingeBar>("Bar", body.gameObject).With(("parentRigidbody", body));
		var timer = world.Add<Timer>("Timer");
		var mover = world.Add<Rigidbody2D>("Mover");
		(mover.position, mover.rotation, mover.velocity, mover.angularVelocity) = (new Vector2(1f, 2f), 10f, new Vector2(3f, 0f), 45f);
		var player = world.Systems.GetComponent<ZombieChaseSoundPlayer>();
		world.Scene.Start();
		// Saved before play so the restored rotation can be compared against it.
		Quaternion barRotation = bar.transform.rotation;

		// Five steps fire the timer, swing the bar and move the body away from its start values.
		world.Play(5);
		zombie.Flipped = true;
		zombie.Active = false;
		Assert.Equal((true, ZombieChaseSoundPlayer.PlayerState.PlaybackPending), (timer.HasTriggered, player.State));
		Assert.NotEqual(barRotation, bar.transform.rotation);
		Assert.NotEqual((new Vector2(1f, 2f), 10f, new Vector2(3f, 0f)), (mover.position, mover.rotation, mover.velocity));

		// Setting Build is expected to restore every changed value at once, without running a
		// frame.
		world.States.Set(world.Build, true);
		Assert.Equal((false, true, false), (zombie.Flipped, zombie.Active, timer.HasTriggered));
		// The chase sound player is reset, with float.MaxValue as its next play time.
		Assert.Equal((ZombieChaseSoundPlayer.PlayerState.NoChasingZombies, float.MaxValue), (player.State, player.NextPlayTime));
		Assert.Equal(barRotation, bar.transform.rotation);
		Assert.Equal((new Vector2(1f, 2f), 10f, new Vector2(3f, 0f), 45f), (mover.position, mover.rotation, mover.velocity, mover.angularVelocity));
		// Step and time are back at zero.
		Assert.Equal((0, 0f), (PhysicsStepper.Step, PhysicsStepper.Time));
	}

	[Fact]
	public void BodyPartsAndRigidbodyAngles()
	{
		var parts = ScriptableObject.CreateInstance<BodyParts>().With(("configs", new List<BodyParts.BodyPartConfig>
		{
			new BodyParts.BodyPartConfig { name = "Legs", minHeight = 0f, maxHeight = 0.8f },
			new BodyParts.BodyPartConfig { name = "Head", minHeight = 1.5f, maxHeight = 1.8f },
		}));
		// Height 1.2 falls in no configured range, so no config is returned.
		Assert.Equal(("Legs", "Head", null), (parts.GetMappedBodyPartConfig(0.3f).name, parts.GetMappedBodyPartConfig(1.6f).name, parts.GetMappedBodyPartConfig(1.2f)));

		using var scene = new Scene();
		Rigidbody2D first = scene.Add("First").AddComponent<Rigidbody2D>(), second = scene.Add("Second").AddComponent<Rigidbody2D>();
		first.rotation = 350f;
		second.rotation = 10f;
		// 350° and 10° are 20° apart across the wrap, not 340°.
		Assert.Equal(20f, RigidbodiesAngle.GetAngle(first, second), 3);
		// An empty list passes even with zero tolerance.
		Assert.True(RigidbodiesAngle.HasAngles(new List<RigidbodiesAngle>(), 0f));
		// The measured 20° is 1° from 21, within the 1.5 tolerance, so this passes; 40 is 20° off
		// and fails.
		Assert.True(RigidbodiesAngle.HasAngles(new List<RigidbodiesAngle> { new RigidbodiesAngle { rigidbody1 = first, rigidbody2 = second, angle = 21f } }, 1.5f));
		Assert.False(RigidbodiesAngle.HasAngles(new List<RigidbodiesAngle> { new RigidbodiesAngle { rigidbody1 = first, rigidbody2 = second, angle = 40f } }, 1.5f));
	}
}
