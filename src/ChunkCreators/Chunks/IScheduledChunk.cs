/*
 * A chunked mesh that adds display options and camera distance, and can process change requests or
 * redraw fully.
 */
using SeltaVel.Constructs;

namespace SeltaVel.Common.ChunkCreators.Chunks
{
	public interface IScheduledChunk : IChunkedMesh
	{
		IMeshDisplayOptions DisplayOptions { get; }

		CamDistance CameraDistance { get; }

		void ProcessChangeRequests();

		bool RedrawFully();
	}
}
