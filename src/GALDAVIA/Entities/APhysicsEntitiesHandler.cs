/*
 * Base for singleton services that act on entities already held by PhysicsEntitiesRegistry instead
 * of keeping their own lists. While enabled, the service is registered with PhysicsStepper as a
 * consistent physics service.
 */
using System.Collections;
using System.Collections.Generic;
using CS.Essentials;
using CS.GameSDK;
using CS.GameSDK.ConsistentPhysics;

namespace GALDAVIA.Entities
{
    public abstract class APhysicsEntitiesHandler<TSingleton, TAPhysicsEntityType> : SingletonInitializationBehaviour<TSingleton>, IConsistentPhysicsService, IEntityController
        where TSingleton : InitializationBehaviour
    {
        public abstract int Order { get; }

        public virtual System.Action InitializeSimulation { get; }
        public virtual System.Action BeforePhysics2D { get; }

        public virtual System.Action UpdateConsistent { get; }

        /// <summary>
        /// Builds a lazy query over the registry's current list, so it reflects entities registered
        /// after Awake. It needs AwakeEx to have set entitiesRegister first.
        /// </summary>
        protected IEnumerable<TAPhysicsEntityType> Entities => entitiesRegister.GetPhysicsEntities<TAPhysicsEntityType>();

        protected PhysicsEntitiesRegistry entitiesRegister;

        protected override IEnumerable AwakeEx()
        {
            // The registry singleton is read only after the base Awake work has finished.
            yield return WaitAll(base.AwakeEx());
            entitiesRegister = PhysicsEntitiesRegistry.instance;           
        }

        protected override void OnEnableEx()
        {
            base.OnEnableEx();
            PhysicsStepper.RegisterConsistentService(this);
        }

        protected override void OnDisableEx()
        {
            base.OnDisableEx();
            PhysicsStepper.UnRegisterConsistentService(this);
        }
    }
}
