/*
 * Singleton list of every enabled PhysicsEntity_Base, also indexed by Unity instance ID. At
 * simulation start it initializes each entity and then updates their properties, and at order 22
 * on each consistent update it updates all entities in registration order. It subscribes to each
 * registrant's Changed event and re-raises it as its own change, together with registration and
 * unregistration. It also answers lookups by instance ID and type-filtered queries.
 */
using System.Collections.Generic;
using System.Linq;
using CS.Essentials;

namespace GALDAVIA.Entities
{
    public class PhysicsEntitiesRegistry : APhysicsComponentsHandler<PhysicsEntitiesRegistry, PhysicsEntity_Base>
    {
        /// <summary>
        /// The list keeps registration order for updates, and the dictionary gives direct lookup by
        /// instance ID.
        /// </summary>
        private List<PhysicsEntity_Base> entities = new();
        private Dictionary<int, PhysicsEntity_Base> entitiesLookup = new();

        public override int Order => 22;
        public override System.Action InitializeSimulation => InitializeEntities;
        public override System.Action UpdateConsistent => UpdateEntities;

        private void InitializeEntities()
        {
            entities.ForEach(x => x.InitializeEntity());
            // Properties are refreshed right after initialization, so entities start the
            // simulation with current data.
            UpdateEntities();
        }

        private void UpdateEntities()
        {
            entities.ForEach(x => x.UpdateProperties());
        }

        public override void Register(PhysicsEntity_Base registrant)
        {
            entities.Add(registrant);
            // Dictionary.Add throws if the same instance ID is already present, as when an entity
            // registers twice.
            entitiesLookup.Add(registrant.GetInstanceID(), registrant);
            // Registering, unregistering and any registrant change are raised as a registry change,
            // so dependants such as counters recount.
            registrant.Changed += Registrant_Changed;
            SetChanged();
        }

        public override void Unregister(PhysicsEntity_Base registrant)
        {
            entities.Remove(registrant);
            entitiesLookup.Remove(registrant.GetInstanceID());
            registrant.Changed -= Registrant_Changed;
            SetChanged();
        }

        private void Registrant_Changed(IDependencyObject obj)
        {
            SetChanged();
        }

        public PhysicsEntity_Base FindByInstanceId(int instanceId)
        {
            // Unknown IDs, including those of unregistered entities, give null.
            if (entitiesLookup.TryGetValue(instanceId, out var physicsEntity))
            {
                return physicsEntity;
            }

            return null;
        }

        public IEnumerable<T> GetPhysicsEntities<T>()
        {
            var type = typeof(T);

            using (TordeRelProfiling.Profile("Returning entities of type " + type.AssemblyQualifiedName))
            {
                // Filters by runtime type, so T can be an interface or base class. The query is
                // lazy: the profiling scope covers only building it, and enumeration sees the list
                // as it is at that time.
                return entities.Where(x => type.IsAssignableFrom(x.GetType())).Cast<T>();
            }
        }
    }
}
