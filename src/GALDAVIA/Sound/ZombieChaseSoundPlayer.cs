/*
 * Plays a zombie chase voice at random intervals while any registered agent's humanoid is active,
 * alive and has a stimulus target. At order 97 on each consistent update, it rebuilds the list of
 * such chasers and then advances a two-state machine. On the first step with a chaser it schedules
 * a play time within the delay bounds, and while chasers remain it plays the voice on a random one
 * when that time passes and schedules the next. When no chasers remain it returns to idle and
 * clears the schedule. State and next play time are kept in snapshots, while the chaser list is
 * rebuilt each step.
 */
using System.Collections;
using System.Collections.Generic;
using CS.Essentials.Math;
using CS.GameSDK.ConsistentPhysics;
using CS.Snapshots;
using GALDAVIA.Entities;
using GALDAVIA.Entities.Humanoid;
using GALDAVIA.StimulusSystem;
using UnityEngine;

namespace GALDAVIA.Sound
{
    public class ZombieChaseSoundPlayer : APhysicsComponentsHandler<ZombieChaseSoundPlayer, StimulusAgent>
    {
        public enum PlayerState
        {
            NoChasingZombies,
            PlaybackPending
        }

        [ComponentSnapshot(false)]
        public PlayerState State { get; private set; }

        /// <summary>
        /// float.MaxValue means nothing is scheduled.
        /// </summary>
        [ComponentSnapshot(false)]
        public float NextPlayTime { get; private set; } = float.MaxValue;

        /// <summary>
        /// Delay range in stepper seconds between plays. AwakeEx only warns, without correcting, if
        /// the minimum exceeds the maximum.
        /// </summary>
        [SerializeField] private float minimumDelay = 3f;
        [SerializeField] private float maximumDelay = 12f;

        private readonly List<StimulusAgent> zombies = new();
        private readonly List<PhysicsEntity_Humanoid> aliveAndChasingZombies = new();

        public int AliveAndChasingZombiesCount => aliveAndChasingZombies.Count;

        public override int Order => 97;

        public override System.Action UpdateConsistent => Handle;

        protected override IEnumerable AwakeEx()
        {
            if (minimumDelay > maximumDelay)
            {
                Debug.LogWarning($"Validation {minimumDelay} <= {maximumDelay} failed", this);
            }
            // The warning does not stop the base awake from running.
            return base.AwakeEx();
        }

        public override void Register(StimulusAgent registrant)
        {
            // Agents are not filtered on registration; the zombie checks happen each step in
            // FindChasingZombies.
            zombies.Add(registrant);
        }

        public override void Unregister(StimulusAgent registrant)
        {
            zombies.Remove(registrant);
        }

        private void Handle()
        {
            FindChasingZombies();
            UpdateStates();
        }

        private void UpdateStates()
        {
            switch (State)
            {
                case PlayerState.NoChasingZombies:
                    if (aliveAndChasingZombies.Count > 0)
                    {
                        State = PlayerState.PlaybackPending;
                        // The first play is delayed as well. For example, at time 10 with delays 3
                        // to 12, it lands between 13 and 22.
                        NextPlayTime = GetNextPlayTime();
                    }
                    break;
                case PlayerState.PlaybackPending:
                    if (aliveAndChasingZombies.Count == 0)
                    {
                        State = PlayerState.NoChasingZombies;
                        NextPlayTime = float.MaxValue;
                    }
                    else
                    {
                        // Once due, one voice plays and the next time is drawn from now, so at
                        // most one voice plays per step.
                        if (PhysicsStepper.Time >= NextPlayTime)
                        {
                            int zombieIndex = RandomHelper.Range(0, aliveAndChasingZombies.Count);
                            // The chosen humanoid must carry a HumanoidSound component.
                            aliveAndChasingZombies[zombieIndex].GetComponent<HumanoidSound>().PlayVoice("ZombieChasing");
                            NextPlayTime = GetNextPlayTime();
                        }
                    }
                    break;
            }
        }

        private float GetNextPlayTime()
        {
            return PhysicsStepper.Time + RandomHelper.Range(minimumDelay, maximumDelay);
        }

        private void FindChasingZombies()
        {
            // Cleared each step, so the list holds only this step's chasers.
            aliveAndChasingZombies.Clear();
            foreach (StimulusAgent stimulusAgent in zombies)
                {
                    PhysicsEntity_Humanoid humanoid = stimulusAgent.Humanoid;
                    if (humanoid.Active)
                    {
                        // Only the Alive physics setup counts; any other setup falls through the
                        // switch.
                        switch (humanoid.State.PhysicsSetup)
                        {
                            case PhysicsSetup.Alive:
                                // Having a stimulus target is what marks the zombie as chasing.
                                if (stimulusAgent.StimuliTarget != null)
                                {
                                    aliveAndChasingZombies.Add(humanoid);
                                }
                                break;
                        }
                    }
                }
        }
    }
}
