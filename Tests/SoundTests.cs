using System.Collections.Generic;
using System.IO;
using System.Linq;
using CS.AudioToolkit;
using CS.GameSDK.ConsistentPhysics;
using GALDAVIA.Entities.Humanoid;
using GALDAVIA.Entities.Vehicle;
using GALDAVIA.Sound;
using GALDAVIA.StimulusSystem;
using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void ChasingZombiesGrowlOneAtATimeBetweenTheDelays()
	{
		// The played list is static and outlives each test, so it is emptied before anything is
		// counted.
		AudioController.played.Clear();
		using var world = new World();
		StimulusAgent Zombie(string name)
		{
			var zombie = world.Add<PhysicsEntity_AI_Zombie>(name);
			zombie.gameObject.AddComponent<HumanoidSound>();
			return zombie.gameObject.AddComponent<StimulusAgent>();
		}
		StimulusAgent first = Zombie("First"), second = Zombie("Second");
		var target = world.Add<PhysicsEntity_Protagonist>("Target");
		var player = world.Systems.GetComponent<ZombieChaseSoundPlayer>();
		world.Scene.Start();

		// Twenty steps with no zombie chasing leave the player idle with no growl scheduled.
		world.Play(20);
		Assert.Equal((ZombieChaseSoundPlayer.PlayerState.NoChasingZombies, float.MaxValue), (player.State, player.NextPlayTime));
		first.StimuliTarget = second.StimuliTarget = target;
		world.Play(1);
		// This is the time at the start of the step that first saw the chase. With the World's
		// delays of 0.1 to 0.2, the growl falls due within that window after it.
		float chaseStart = PhysicsStepper.Time - PhysicsStepper.DeltaTime;
		Assert.Equal(ZombieChaseSoundPlayer.PlayerState.PlaybackPending, player.State);
		Assert.InRange(player.NextPlayTime, chaseStart + 0.1f, chaseStart + 0.2f);
		float due = player.NextPlayTime;
		// Steps one at a time until the first sound, so the check below can tell that it came on
		// the first step at or after the due time.
		while (!AudioController.played.Any())
		{
			world.Play(1);
		}
		Assert.InRange(PhysicsStepper.Time - PhysicsStepper.DeltaTime, due, due + PhysicsStepper.DeltaTime);
		Assert.Equal("ZombieChasing", AudioController.played.Single().item);
		Assert.Contains(AudioController.played.Single().parent, new[] { first.transform, second.transform });

		// With one zombie inactive and the other left without a target, no zombie is counted as
		// alive and chasing.
		first.Humanoid.Active = false;
		second.StimuliTarget = null;
		world.Play(1);
		Assert.Equal((ZombieChaseSoundPlayer.PlayerState.NoChasingZombies, 0), (player.State, player.AliveAndChasingZombiesCount));
	}

	[Fact]
	public void ChaseDelaysTheWrongWayRoundLogAWarning()
	{
		var log = new StringWriter();
		TextWriter output = System.Console.Out;
		System.Console.SetOut(log);
		using (var scene = new Scene())
		{
			scene.Add("Player").AddComponent<ZombieChaseSoundPlayer>().With(("minimumDelay", 5f), ("maximumDelay", 2f));
			scene.Start();
		}
		// The console is put back only after the scene is disposed, so the log holds everything
		// written until then.
		System.Console.SetOut(output);
		Assert.Contains("Warning: Validation 5 <= 2 failed", log.ToString());
	}

	[Fact]
	public void VehicleSoundsFollowPlaySpeedAndImpacts()
	{
		AudioController.played.Clear();
		using var world = new World();
		var items = new List<ImpactSound.ThresholdAudioItem> { Item(5f, "Bump"), Item(20f, "Crash") };
		(Vehicle, VehicleSound, Collider2D, Collider2D) Car(string name, float initialSpeed)
		{
			var car = world.Add<Vehicle>(name);
			var body = world.Add<Rigidbody2D>("Body", car.gameObject);
			body.gravityScale = 0f;
			var bodyZone = world.Add<VehicleDamageZone>("Zone", body.gameObject).gameObject.AddComponent<Collider2D>();
			var axle = world.Add<AxleDamageZone>("Axle", car.gameObject).gameObject.AddComponent<Collider2D>();
			car.With(("mainBody", body), ("force", 1f), ("speed", 10f), ("initialSpeed", initialSpeed));
			var sound = car.gameObject.AddComponent<VehicleSound>().With(("startAudioItem", "Start"), ("runningAudioItem", "Running"),
				("wheelImpactAudioItem", "Wheel"), ("reachedFinishAudioItem", "Finish"), ("axleCollisionImpulseThreshold", 10f),
				("axleDamageZones", new List<AxleDamageZone> { axle.GetComponent<AxleDamageZone>() }),
				("impactSounds", items), ("humanoidImpactSounds", new List<ImpactSound.ThresholdAudioItem> { Item(5f, "Splat") }));
			return (car, sound, bodyZone, axle);
		}
		var (car, sound, body, axle) = Car("Car", 0f);
		Car("Rolling", 5f);
		var ground = world.Add<Collider2D>("Ground");
		var zombie = world.Add<Collider2D>("Zombie");
		zombie.gameObject.layer = LayerMask.NameToLayer("Zombie");
		world.Scene.Start();

		world.Play(1);
		// One step plays a single Start and one Running for each of the two cars.
		Assert.Equal(new[] { "Start", "Running", "Running" }, Played());
		car.MainBody.velocity = new Vector2(30f, 0f);
		world.Play(2);
		AudioObject running = AudioController.played[1];
		Assert.InRange(running.pitch, 1.6f * 0.95f, 1.6f * 1.05f);
		Assert.Equal(0.75f, running.volume, 4);

		AudioController.played.Clear();
		// The thresholds worked through: 6 plus 6 on the axle is 12, past the axle threshold of
		// 10, so Wheel plays at the first contact, x 1. The 9 plays nothing. The 25 against the
		// zombie collider plays Splat from the humanoid list at x 4. The 25 against the ground
		// reaches 20 and plays Crash at x 5. The 3 is below 5 and plays nothing.
		Host.ReportCollision(axle, ground, Contact(6f, 1f), Contact(6f, 2f));
		Host.ReportCollision(axle, ground, Contact(9f, 3f));
		Host.ReportCollision(body, zombie, Contact(25f, 4f));
		Host.ReportCollision(body, ground, Contact(25f, 5f));
		Host.ReportCollision(body, ground, Contact(3f, 6f));
		sound.PlayReachedFinishSound();
		Assert.Equal(new[] { "Wheel", "Splat", "Crash", "Finish" }, Played());
		Assert.Equal(new[] { 1f, 4f, 5f }, AudioController.played.Take(3).Select(a => a.position.x));

		AudioController.played.Clear();
		// Pausing stops the Running that was playing. The next step plays one new Running on the
		// car's main body, and disabling the component stops that one in turn.
		world.States.Set(world.Pause, true);
		world.Play(1);
		Assert.False(running.isPlaying);
		running = AudioController.played.Single(a => a.item == "Running" && a.parent == car.MainBody.transform);
		sound.enabled = false;
		Assert.False(running.isPlaying);
	}

	static ImpactSound.ThresholdAudioItem Item(float threshold, string item) => new ImpactSound.ThresholdAudioItem { impulseThreshold = threshold, audioItem = item };

	/// <summary>
	/// Each contact has its point at (x, 0), so the recorded sound positions read back as those x
	/// values.
	/// </summary>
	static ContactPoint2D Contact(float impulse, float x) => new ContactPoint2D { normalImpulse = impulse, point = new Vector2(x, 0f) };

	static string[] Played() => AudioController.played.Select(a => a.item).ToArray();
}
