namespace SeltaVel.Common.Modules
{
    /// <summary>
    /// A part of a construct's block.
    /// </summary>
    public interface IConstructBlockPart
    {
    }
}
