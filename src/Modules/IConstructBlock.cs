namespace SeltaVel.Common.Modules
{
    /// <summary>
    /// A block of a construct.
    /// </summary>
    public interface IConstructBlock
    {
    }
}
