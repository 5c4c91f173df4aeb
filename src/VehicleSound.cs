/*
 * Drives a vehicle's audio. Starting and running engine sounds begin when the physics simulation
 * enters a playing state, and each frame the engine pitch and volume follow speed. Axle and body
 * damage zones trigger impact sounds. Subscriptions are made on enable and removed on disable,
 * where the engine sounds also stop and the smoothing state is reset. The running sound's volume
 * at start becomes the ceiling that speed-based volume later scales.
 */
using CS.Essentials;
using CS.GameSDK.ConsistentPhysics;
using System.Collections;
using System.Collections.Generic;
using GALDAVIA.Entities.Vehicle;
using UnityEngine;

public class VehicleSound : InitializationBehaviour
{
	/// <summary>
	/// Pitch and volume ranges are interpolated by speed normalized over 0 to 60.
	/// </summary>
	[SerializeField]
	private float runningSoundMaxPitch = 2.2f;
	[SerializeField]
	private float runningSoundMinPitch = 1f;
	[SerializeField]
	private float runningSoundMaxVolume = 1f;
	[SerializeField]
	private float runningSoundMinVolume = 0.5f;
	/// <summary>
	/// Axle impulses at or above this play the wheel impact sound; at zero every impulse does.
	/// </summary>
	[SerializeField]
	private float axleCollisionImpulseThreshold;
	[SerializeField]
	private List<AxleDamageZone> axleDamageZones = new List<AxleDamageZone>();

	[SerializeField]
	private string startAudioItem = "";
	[SerializeField]
	private string runningAudioItem = "";
	[SerializeField]
	private string wheelImpactAudioItem = "";
	[SerializeField]
	private string reachedFinishAudioItem = "";
	[SerializeField]
	private List<ImpactSound.ThresholdAudioItem> impactSounds = new List<ImpactSound.ThresholdAudioItem>();
	[SerializeField]
	private List<ImpactSound.ThresholdAudioItem> humanoidImpactSounds = new List<ImpactSound.ThresholdAudioItem>();

	private Vehicle vehicle;
	private VehicleDamageZone vehicleDamageZone;

	/// <summary>
	/// Handles to pooled audio objects; after Stop, Reset clears them so Get returns null.
	/// </summary>
	private PoolableReference<CS.AudioToolkit.AudioObject> poolableStartingSoundAudioObject = new PoolableReference<CS.AudioToolkit.AudioObject>();
	private PoolableReference<CS.AudioToolkit.AudioObject> poolableRunningSoundAudioObject = new PoolableReference<CS.AudioToolkit.AudioObject>();
	/// <summary>
	/// SmoothDamp velocity state, zeroed whenever ground contact flips.
	/// </summary>
	private float throttleSmoothVelocity;
	private float currentThrottleFactor;
	private bool previousGroundContact;
	/// <summary>
	/// Running sound volume captured right after it started.
	/// </summary>
	private float maxEngineVolume;

	/// <summary>
	/// Frame of the last adjustment, so several vehicle updates within one frame adjust the sound
	/// once.
	/// </summary>
	private int lastFrame = -1;

	#region Debug
	[Header("Debug")]
	[SerializeField]
	private bool debugBodyImpactSounds;
	#endregion

	private int zombieLayer;
	private int protagonistLayer;
	private int enemyLayer;

	protected override IEnumerable AwakeEx()
	{
		zombieLayer = LayerMask.NameToLayer("Zombie");
		protagonistLayer = LayerMask.NameToLayer("Protagonist");
		enemyLayer = LayerMask.NameToLayer("Enemy");

		vehicle = GetComponent<Vehicle>();
		// May be null when no child has a damage zone, so enable and disable both check it.
		vehicleDamageZone = GetComponentInChildren<VehicleDamageZone>();

		return base.AwakeEx();
	}

	protected override void OnEnableEx()
	{
		base.OnEnableEx();

		foreach (var damageZone in axleDamageZones)
		{
			damageZone.ImpulseApplied += OnAxleCollided;
		}

		if (vehicleDamageZone != null)
		{
			vehicleDamageZone.ImpulseApplied += OnBodyCollided;
		}

		vehicle.Updated += OnVehicleUpdate;
		// Destroying the engine silences both engine sounds.
		vehicle.EngineDestroyed += StopSound;

		PhysicsStepper.instance.SimulationStateChanged += OnSimulationStateChanged;
	}

	protected override void OnDisableEx()
	{
		base.OnDisableEx();

		// Stops sounds and resets smoothing so a later enable starts grounded at zero throttle.
		StopSound();

		currentThrottleFactor = 0.0f;
		throttleSmoothVelocity = 0.0f;
		previousGroundContact = true;

		foreach (var damageZone in axleDamageZones)
		{
			if (damageZone != null)
			{
				damageZone.ImpulseApplied -= OnAxleCollided;
			}
		}

		if (vehicleDamageZone != null)
		{
			vehicleDamageZone.ImpulseApplied -= OnBodyCollided;
		}

		if (vehicle != null)
		{
			vehicle.Updated -= OnVehicleUpdate;
			vehicle.EngineDestroyed -= StopSound;
		}

		// The stepper singleton may no longer exist at disable time, so it is checked before
		// unsubscribing.
		if (PhysicsStepper.DoesSingletonInstanceExist())
		{
			PhysicsStepper.instance.SimulationStateChanged -= OnSimulationStateChanged;
		}
	}

	private void StopSound()
	{
		if (poolableStartingSoundAudioObject.Get() != null)
		{
			poolableStartingSoundAudioObject.Get().Stop();
			poolableStartingSoundAudioObject.Reset();
		}

		if (poolableRunningSoundAudioObject.Get() != null)
		{
			poolableRunningSoundAudioObject.Get().Stop();
			poolableRunningSoundAudioObject.Reset();
		}
	}

	private void OnSimulationStateChanged(PhysicsStepper.SimulationState state)
	{
		// Only entering a playing state starts sounds; other states leave current sounds as they
		// are.
		if (state == PhysicsStepper.SimulationState.Playing || state == PhysicsStepper.SimulationState.PlaySlightlyOutOfSync)
		{
			PlaySound();
		}
	}

	private void OnVehicleUpdate()
	{
		// Vehicle updates can arrive more than once per frame; only the first one adjusts the
		// sound.
		if (Time.frameCount == lastFrame)
		{
			return;
		}

		lastFrame = Time.frameCount;

		if (poolableRunningSoundAudioObject.Get() != null)
		{
			ModifyEnginePitch();
		}
	}

	private void ModifyEnginePitch()
	{
		// Speed normalized and clamped: 30 gives 0.5, and 90 gives 1.
		float velocity = Mathf.InverseLerp(0.0f, 60.0f, vehicle.MainBody.velocity.magnitude);

		// Either change of ground contact zeroes the smoothing velocity; landing also resets the
		// factor to zero.
		if ((previousGroundContact && !vehicle.Grounded) || (!previousGroundContact && vehicle.Grounded))
		{
			throttleSmoothVelocity = 0.0f;
		}

		if (!previousGroundContact && vehicle.Grounded)
		{
			currentThrottleFactor = 0.0f;
		}

		currentThrottleFactor = Mathf.SmoothDamp(currentThrottleFactor, velocity, ref throttleSmoothVelocity, 2.0f);

		// With the default range, velocity 0.5 gives pitch 1.6 before the wobble.
		float pitch = Mathf.Lerp(runningSoundMinPitch, runningSoundMaxPitch, velocity);
		// Slow wobble of at most 5 percent, as the sine and cosine product stays within -1 to 1.
		pitch *= 1.0f + (Mathf.Sin(Time.time) * Mathf.Cos(Time.time * 0.3f) * 0.05f);

		// Example with defaults: maxEngineVolume 0.8 at velocity 0.5 gives 0.8 × 0.75 = 0.6.
		float volume = maxEngineVolume * Mathf.Lerp(runningSoundMinVolume, runningSoundMaxVolume, velocity);

		if (poolableRunningSoundAudioObject.Get() != null)
		{
			poolableRunningSoundAudioObject.Get().pitch = pitch;
			poolableRunningSoundAudioObject.Get().volume = volume;
		}

		previousGroundContact = vehicle.Grounded;
	}

	private void PlaySound()
	{
		// An inactive vehicle plays nothing.
		if (!vehicle.Active)
		{
			return;
		}

		// New sounds start only with both positive force and speed; otherwise sounds from before
		// keep playing and only the smoothing state is reset.
		if (vehicle.Force > 0.0f && vehicle.Speed > 0.0f)
		{
			// A resumed run plays anew, so the sounds of the earlier play are stopped first.
			StopSound();
			Transform pivot = vehicle.MainBody.transform;

			// The start sound plays only when the vehicle begins from rest.
			if (Mathf.Abs(vehicle.InitialSpeed) == 0.0f)
			{
				poolableStartingSoundAudioObject.Set(CS.AudioToolkit.AudioController.Play(startAudioItem, pivot));
			}

			poolableRunningSoundAudioObject.Set(CS.AudioToolkit.AudioController.Play(runningAudioItem, pivot));
		}

		if (poolableRunningSoundAudioObject.Get() != null)
		{
			// Read before ModifyEnginePitch changes it, this is the item's own starting volume.
			maxEngineVolume = poolableRunningSoundAudioObject.Get().volume;
		}

		currentThrottleFactor = 0.0f;
		throttleSmoothVelocity = 0.0f;
		previousGroundContact = true;
	}

	private void OnAxleCollided(float impulse, Vector2 position)
	{
		if (impulse >= axleCollisionImpulseThreshold)
		{
			CS.AudioToolkit.AudioController.Play(wheelImpactAudioItem, position, null);
		}
	}

	private void OnBodyCollided(float impulse, Vector2 position, Collider2D collider)
	{
		// A missing collider gives layer -1.
		int colliderLayer = (collider != null) ? collider.gameObject.layer : -1;

		// Hits on zombie, protagonist or enemy layers use the humanoid sound set; all others use
		// the general set.
		ImpactSound.TryPlayItem((colliderLayer == zombieLayer || colliderLayer == protagonistLayer || colliderLayer == enemyLayer) ? humanoidImpactSounds : impactSounds, impulse, position, this, debugBodyImpactSounds);
	}

	public void PlayReachedFinishSound()
	{
		// Public entry for other code; plays at this object's transform.
		CS.AudioToolkit.AudioController.Play(reachedFinishAudioItem, transform);
	}
}
