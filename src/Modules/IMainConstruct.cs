namespace SeltaVel.Common.Modules
{
    /// <summary>
    /// A main construct whose blocks are made of parts of type TBlockPart.
    /// </summary>
    public interface IMainConstruct<TBlockPart>
    {
    }
}
