/*
 * Receives a renderable thrown back from a chunk with its runtime material id.
 */
using SeltaVel.Constructs.Blocks.Parts;

namespace SeltaVel.Common.ChunkCreators.Chunks
{
	public interface IMeshThrowback
	{
		void BlockThrownBack(IRenderableInChunk renderable, int runtimeMaterialId);
	}
}
