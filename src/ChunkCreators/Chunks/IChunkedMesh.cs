/*
 * Declares a mesh built from blocks. Renderables are added or removed, redraw and initialised
 * flags are tracked, changes go into a request log and a throwback receiver, and one material is
 * returned.
 */
using System;
using SeltaVel.Common.ChunkCreators.Chunks.Requests;
using SeltaVel.Constructs.Blocks.Parts;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators.Chunks
{
	public interface IChunkedMesh
	{
		int Type { get; }

		bool RedrawRequired { get; set; }

		bool Initialised { get; set; }

		void RemoveBlock(IRenderableInChunk renderable);

		/// <summary>
		/// AddBlock reports its outcome as a bool; RemoveBlock returns nothing.
		/// </summary>
		bool AddBlock(IRenderableInChunk renderable);

		ChunkMeshChangeLog RequestLog { get; }

		IMeshThrowback ThrowBack { get; }

		Material GetMaterial();
	}
}
