/*
 * Base for singleton handlers that keep their own registrants and are stepped by PhysicsStepper.
 * Enabling the handler registers it as a consistent physics service, and disabling it unregisters
 * it. Subclasses supply an Order and a Register/Unregister pair, and override only the callback
 * properties they need. The three-parameter variant adds Register/Unregister overloads for a
 * second registrant type.
 */
using CS.Essentials;
using CS.GameSDK;
using CS.GameSDK.ConsistentPhysics;
using CS.Snapshots;

namespace GALDAVIA.Entities
{
    public abstract class APhysicsComponentsHandler<TSingleton, TRegistrant1> : SingletonInitializationBehaviour<TSingleton>, IConsistentPhysicsService, ISnapshotComponent, IComplexComponentSnapshot
        where TSingleton : InitializationBehaviour
    {
        public abstract int Order { get; }
        public abstract void Register(TRegistrant1 registrant);
        public abstract void Unregister(TRegistrant1 registrant);

        /// <summary>
        /// Each stepper hook returns null unless a subclass overrides it, typically with a private
        /// method group such as Handle.
        /// </summary>
        public virtual System.Action InitializeSimulation { get; } = null;
        public virtual System.Action BeforePhysics2D { get; } = null;
        public virtual System.Action UpdateConsistent { get; } = null;
        public virtual System.Action<int> BeforeCreateSnapshot { get; } = null;
        public virtual System.Action<int> AfterRestoreSnapshot { get; } = null;

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            // Registration follows the base enable work, so the handler joins the stepper only
            // after its own enable logic has run.
            PhysicsStepper.RegisterConsistentService(this);
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();
            PhysicsStepper.UnRegisterConsistentService(this);
        }

        public virtual void BeforeSnapshot()
        {

        }
    }

    public abstract class APhysicsComponentsHandler<TSingleton, TRegistrant1, TRegistrant2> : APhysicsComponentsHandler<TSingleton, TRegistrant1>
        where TSingleton : InitializationBehaviour
    {
        public abstract void Register(TRegistrant2 registrant);
        public abstract void Unregister(TRegistrant2 registrant);
    }
}
