/*
 * Singleton that, at order 90 on each consistent update, calls UpdateAngle on every registered
 * jiggle hinge bar in registration order. Bars add themselves on enable and remove themselves on
 * disable.
 */
using System.Collections.Generic;
using CS.GameSDK.ConsistentPhysics;

namespace GALDAVIA.Entities
{
    public class JiggleHingeBarHandler : APhysicsComponentsHandler<JiggleHingeBarHandler, AJiggleHingeBar>
    {
        private readonly List<AJiggleHingeBar> jiggleHingeBars = new();

        public override int Order => 90;
        public override System.Action UpdateConsistent => Handle;

        public override void Register(AJiggleHingeBar registrant)
        {
            // There is no duplicate check, so a bar added twice would be updated twice per step.
            jiggleHingeBars.Add(registrant);
        }

        public override void Unregister(AJiggleHingeBar registrant)
        {
            jiggleHingeBars.Remove(registrant);
        }

        private void Handle()
        {
            foreach (AJiggleHingeBar jiggleHingeBar in jiggleHingeBars)
            {
                jiggleHingeBar.UpdateAngle();
            }
        }
    }
}
