namespace SeltaVel.Common.Circuits
{
    /// <summary>
    /// A circuit board.
    /// </summary>
    public interface IBoard
    {
    }
}
