namespace GALDAVIA.Directions
{
    public enum Direction
    {
        Left,
        Right
    }

    /// <summary>
    /// Something that can face the other way.
    /// </summary>
    public interface IFlippable
    {
        bool Flipped { get; }
    }
}
