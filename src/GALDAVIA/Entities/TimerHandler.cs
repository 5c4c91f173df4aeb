/*
 * Singleton that, at order 26 before each 2D physics step, triggers every registered timer whose
 * end time the stepper clock has reached and that has not already fired.
 */
using System.Collections.Generic;
using CS.GameSDK.ConsistentPhysics;

namespace GALDAVIA.Entities
{
    public class TimerHandler : APhysicsComponentsHandler<TimerHandler, ITimer>
    {
        private readonly List<ITimer> timers = new();

        public override int Order => 26;
        public override System.Action BeforePhysics2D => Handle;

        public override void Register(ITimer registrant)
        {
            timers.Add(registrant);
        }

        public override void Unregister(ITimer registrant)
        {
            timers.Remove(registrant);
        }

        private void Handle()
        {
            float time = PhysicsStepper.Time;
            foreach (ITimer timer in timers)
            {
                // A timer stays in the list after firing, and HasTriggered stops it from firing
                // again. For example, EndTime 5 fires on the first step with Time at least 5.
                if (!timer.HasTriggered && time >= timer.EndTime)
                {
                    timer.Trigger();
                }
            }
        }
    }
}
