/*
 * Declares a single callback signalling that chunks need to be redrawn.
 */
namespace SeltaVel.Common.ChunkControls
{
	public interface IChunkControlled
	{
		void ChunksNeedRedrawn();
	}
}
