/*
 * Registers itself with the TimerHandler while enabled, and on disable unregisters only if the
 * handler still exists. EndTime is the delay itself, with no start time added. Trigger marks the
 * timer as done before it raises Triggered.
 */
using CS.Essentials;
using CS.Snapshots;
using UnityEngine;

namespace GALDAVIA.Entities
{
    /// <summary>
    /// Triggers once its delay has passed in stepper time; registered with the TimerHandler while
    /// enabled.
    /// </summary>
    public class Timer : InitializationBehaviour, ITimer, ISnapshotComponent
    {
        [SerializeField]
        private float delay;

        [ComponentSnapshot(false)]
        private bool triggered;

        public event System.Action Triggered;

        public float EndTime => delay;
        public bool HasTriggered => triggered;

        public void Trigger()
        {
            // Set first, so handlers of the event already see HasTriggered as true.
            triggered = true;
            Triggered?.Invoke();
        }

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            TimerHandler.instance.Register(this);
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();
            if (TimerHandler.DoesSingletonInstanceExist())
                TimerHandler.instance.Unregister(this);
        }

        public void BeforeSnapshot()
        {
        }
    }
}
