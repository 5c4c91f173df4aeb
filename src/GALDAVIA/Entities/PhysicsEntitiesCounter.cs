/*
 * Singleton service per entity type that counts the registered entities assignable to T and how
 * many of them are active. OnServiceChanged recomputes both counts from the registry, stores the
 * query as Entities and raises this counter's own change. The three subclasses only choose T:
 * human AI, zombie AI, or every AI entity.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CS.Essentials;
using GALDAVIA.Entities.Humanoid;

namespace GALDAVIA.Entities
{
    public abstract class PhysicsEntitiesCounter<T> : SingletonInitializationBehaviour<PhysicsEntitiesCounter<T>>, IPhysicsEntitiesCounter
        where T : IPhysicsEntity
    {
        protected PhysicsEntitiesRegistry registry;
        int _activeCount = 0;

        public int Count { get; private set; }

        /// <summary>
        /// The setter raises a change only when the value actually differs.
        /// </summary>
        public int ActiveCount
        {
            get
            {
                return _activeCount;
            }
            set
            {
                if (_activeCount == value)
                    return;

                _activeCount = value;
                SetChanged();
            }
        }

        /// <summary>
        /// Holds the registry's lazy query, so enumerating it later shows the registry as it is
        /// then, not as it was at the last recount.
        /// </summary>
        protected IEnumerable<T> Entities { get; private set; }

        protected override IEnumerable AwakeEx()
        {
            yield return WaitAll(
                base.AwakeEx(),
                GetService(out registry, required: true));
        }

        protected override void OnServiceChanged()
        {
            base.OnServiceChanged();
            // Each Count call enumerates the filtered query again. For example, three zombies with
            // two active give Count 3 and ActiveCount 2.
            var entities = PhysicsEntitiesRegistry.instance.GetPhysicsEntities<T>();
            Count = entities.Count();
            ActiveCount = entities.Count(x => x.Active);
            this.Entities = entities;
            // Raised unconditionally, because setting Count alone does not raise a change.
            SetChanged();
        }
    }

    public class PhysicsEntitiesCounter_Enemies : PhysicsEntitiesCounter<PhysicsEntity_AI_Human> { }
    public class PhysicsEntitiesCounter_Enemies_And_Zombies : PhysicsEntitiesCounter<PhysicsEntity_AI> { }
    public class PhysicsEntitiesCounter_Zombies : PhysicsEntitiesCounter<PhysicsEntity_AI_Zombie> { }
}
