namespace GALDAVIA.TacticalMode
{
    /// <summary>
    /// An action at a waypoint of the tactical mode.
    /// </summary>
    public abstract class AWaypointAction
    {
        public enum WaypointActionType
        {
            Move,
            Jump,
            Climb
        }
    }
}
