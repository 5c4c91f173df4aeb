using CS.Essentials;

namespace GALDAVIA.Entities
{
    public interface IPhysicsEntity
    {
        bool Active { get; }
    }

    /// <summary>
    /// Counts the registered entities of one type and those of them that are active.
    /// </summary>
    public interface IPhysicsEntitiesCounter : IDependencyObject
    {
        int Count { get; }
        int ActiveCount { get; }
    }

    /// <summary>
    /// Something that takes control of entities.
    /// </summary>
    public interface IEntityController
    {
    }

    public interface IControlledEntity
    {
        IEntityController EntityController { get; set; }
        bool IsInControl(IEntityController controller);
    }

    /// <summary>
    /// Triggered once by the TimerHandler, on the first step at or after its EndTime.
    /// </summary>
    public interface ITimer
    {
        float EndTime { get; }
        bool HasTriggered { get; }
        void Trigger();
    }
}
