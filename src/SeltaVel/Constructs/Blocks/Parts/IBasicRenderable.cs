/*
 * Minimal renderable contract with a single read-only BlockChunkStuff getter.
 */
namespace SeltaVel.Constructs.Blocks.Parts
{
    public interface IBasicRenderable
    {
        BlockChunkStuff ChunkStuff {get;}
    }
}
