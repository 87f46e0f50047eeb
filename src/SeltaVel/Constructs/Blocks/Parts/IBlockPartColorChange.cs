/*
 * Single request hook for chunk colour or visibility updates, taking no arguments.
 */
namespace SeltaVel.Constructs.Blocks.Parts
{
    public interface IBlockPartColorChange
    {
        void RequestChunkColorOrVisibilityChange();
    }
}
