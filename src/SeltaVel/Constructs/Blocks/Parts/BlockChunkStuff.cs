/*
 * Holds the per-block state for drawing a block inside a shared chunked mesh. It keeps the block's
 * own mesh, its placement relative to the chunk (CMPos, CMRot, CMScale) and its vertex range in
 * the chunk. SetMesh swaps meshes: when the vertex count changes it removes the block from the
 * chunk and adds it again, otherwise it queues a redraw. The transform setters rebuild CMPos or
 * CMRot from the part's local position and rotation and can queue a redraw. Redraw requests are
 * dropped until CM is set and a vertex index is assigned, and colour or visibility requests are
 * queued at most once until SetChunkMeshVertIndex clears the pending index.
 */
using SeltaVel.Common.ChunkCreators;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Core.AssetReadWrite.Obj;
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.Types;
using SeltaVel.Core.Widgets;
using UnityEngine;

namespace SeltaVel.Constructs.Blocks.Parts
{
	public class BlockChunkStuff : IChunkStuff, IBlockPartColorChange
	{
		public Vector3 CMPos;

		private IRenderableInChunk _part;

		public ISafeMesh Mesh
		{
			get;
			private set;
		}

		public int VertCount => Mesh?.VertCount ?? 0;

		public bool HasMesh => Mesh != null;

		public void SetMesh(ISafeMesh m, bool deleteOldMesh = false)
		{
			// Same reference means there is nothing to do. It also keeps deleteOldMesh from
			// destroying the mesh still in use.
			if (m == Mesh)
			{
				return;
			}

			ISafeMesh safeMesh = null;
			// Clearing to null does not notify the chunk and leaves safeMesh null, so nothing is
			// destroyed even when deleteOldMesh is set.
			if (m == null)
			{
				Mesh = null;
			}
			else if (CM == null)
			{
				safeMesh = Mesh;
				Mesh = m;
			}
			else if (Mesh == null)
			{
				AdvLogger.LogInfo($"Mesh for {_part} was null, but is now set- no action taken.");
			}
			else if (Mesh.VertCount != m.VertCount)
			{
				// The vertex count differs, so the block cannot be redrawn in place. The chunk is
				// held in a local so that the same chunk gets the re-add. If the chunk refuses the
				// block, it is handed to ThrowBack along with the chunk's type.
				var chunkedMesh = CM;
				CM.RemoveBlock(_part);
				safeMesh = Mesh;
				Mesh = m;
				if (!chunkedMesh.AddBlock(_part))
				{
					chunkedMesh.ThrowBack?.BlockThrownBack(_part, chunkedMesh.Type);
				}
			}
			else
			{
				// Same vertex count, so the existing vertex range is reused and only a redraw is
				// queued.
				safeMesh = Mesh;
				Mesh = m;
				RequestRedrawOfBlockInDifferentPositionOrOrientation();
			}

			if (!deleteOldMesh)
			{
				return;
			}

			if (safeMesh == null)
			{
				return;
			}

			// Only the replaced mesh is destroyed, and only on request.
			safeMesh.Destroy();
			safeMesh = null;
		}

		public void Destroy()
		{
			// Mesh must be set before calling.
			Mesh.Destroy();
			Mesh = null;
		}

		/// <summary>
		/// -1 means no vertex range has been assigned in the chunk yet. While it is -1,
		/// RequestRedrawOfBlockInDifferentPositionOrOrientation does nothing.
		/// </summary>
		public int ChunkMeshVertIndex = -1;

		public int ChunkMeshVertCount;

		/// <summary>
		/// Index of this block's pending change request, or -1. It blocks duplicate requests until
		/// SetChunkMeshVertIndex resets it.
		/// </summary>
		public int ChunkMeshChangeRequestIndex = -1;

		public bool RenderingElsewhere;

		public IChunkedMesh CM = null;

		public Quaternion CMRot = Quaternion.identity;

		public Vector3 CMScale = Vector3.one;

		public BlockChunkStuff(IRenderableInChunk b)
		{
			_part = b;
		}

		/// <summary>
		/// Toggles only on a real state change, so repeated calls queue just one change request.
		/// </summary>
		public void InMeshMaker()
		{
			if (RenderingElsewhere)
			{
				return;
			}

			RenderingElsewhere = true;
			RequestChunkColorOrVisibilityChange();
		}

		public void NoLongerInMeshMaker()
		{
			if (!RenderingElsewhere)
			{
				return;
			}

			RenderingElsewhere = false;
			RequestChunkColorOrVisibilityChange();
		}

		/// <summary>
		/// i is the first vertex index and ii the vertex count. Assignment also clears any pending
		/// change request, so a new one can be queued.
		/// </summary>
		public void SetChunkMeshVertIndex(int i, int ii)
		{
			ChunkMeshVertIndex = i;
			ChunkMeshVertCount = ii;
			ChunkMeshChangeRequestIndex = -1;
		}

		public void RequestChunkColorOrVisibilityChange()
		{
			if (CM == null)
			{
				return;
			}

			if (ChunkMeshChangeRequestIndex != -1)
			{
				return;
			}

			ChunkMeshChangeRequestIndex = CM.RequestLog.AddNewChangeRequest(_part);
		}

		public void RequestRedrawOfBlockInDifferentPositionOrOrientation()
		{
			if (CM == null)
			{
				return;
			}

			if (ChunkMeshVertIndex == -1)
			{
				return;
			}

			CM.RequestLog.AddNewRedrawRequest(_part);
		}

		public void RecreateEntireChunk()
		{
			if (CM != null)
			{
				CM.RedrawRequired = true;
			}
		}

		public virtual void SetMeshAdditionalLocalRotation(Quaternion rot)
		{
			if (CMRot == rot)
			{
				return;
			}

			// The stored rotation is the part's rotation combined with rot, not rot alone.
			CMRot = _part.LocalRotation * rot;
			RequestRedrawOfBlockInDifferentPositionOrOrientation();
		}

		/// <summary>
		/// For example, LocalPosition (1,0,0), a 90° rotation about y and offset (0,0,1) give a
		/// rotated offset of (1,0,0), so CMPos is (2,0,0). No redraw is queued.
		/// </summary>
		public void CalculateCMTransforms(Vector3 localPositionOffset)
		{
			CMPos = _part.LocalPosition + _part.LocalRotation * localPositionOffset;
			CMRot = _part.LocalRotation;
		}

		public void SetMeshLocalOffset(Vector3 localPositionOffset, bool redrawMe = false)
		{
			CMPos = _part.LocalPosition + _part.LocalRotation * localPositionOffset;
			if (!redrawMe)
			{
				return;
			}

			RequestRedrawOfBlockInDifferentPositionOrOrientation();
		}

		public void SetMeshLocalOffsetAndWorldRotation(Vector3 offset, Quaternion rotation, bool redrawMe = false)
		{
			// The rotation is stored as given, not combined with the part's rotation.
			CMRot = rotation;
			CMPos = _part.LocalPosition + _part.LocalRotation * offset;
			if (!redrawMe)
			{
				return;
			}

			RequestRedrawOfBlockInDifferentPositionOrOrientation();
		}

		public void SetMeshLocalOffsetAndAdditionalLocalRotation(Vector3 offset, Quaternion rotation,
			bool redrawMe = false)
		{
			CMRot = _part.LocalRotation * rotation;
			CMPos = _part.LocalPosition + _part.LocalRotation * offset;
			if (!redrawMe)
			{
				return;
			}

			RequestRedrawOfBlockInDifferentPositionOrOrientation();
		}

		public void ConfigureForOffsetFromAxisOfRotation(Vector3i axis, Quaternion extraRotation, bool redrawMe)
		{
			// The previous transform is kept so that a redraw is queued only when position or
			// rotation actually changed.
			var cmPos = CMPos;
			var cmRot = CMRot;
			ConfigureForOffsetFromAxisOfRotation(axis);
			CMRot *= extraRotation;
			if (!redrawMe)
			{
				return;
			}

			if (cmPos != CMPos || cmRot != CMRot)
			{
				RequestRedrawOfBlockInDifferentPositionOrOrientation();
			}
		}

		public void ConfigureForOffsetFromAxisOfRotation(Vector3i axis)
		{
			// Components along any nonzero axis entry are zeroed to find the pivot on the axis.
			// For example, axis (0,0,1) and LocalPosition (2,3,5) give the pivot (2,3,0). The
			// part's position and rotation are then taken into a frame at that pivot that looks
			// along the axis.
			var localPosition = _part.LocalPosition;
			for (var i = 0; i < 3; i++)
			{
				if (axis[i] != 0)
				{
					localPosition[i] = 0f;
				}
			}

			var axisRotation = Quaternion.LookRotation((Vector3)axis, Vector3.up);
			CMPos = Transforms.GlobalToLocal(_part.LocalPosition, localPosition, axisRotation);
			CMRot = Transforms.GlobalRotationToLocalRotation(_part.LocalRotation, axisRotation);
		}

		/// <summary>
		/// Drops all references and returns null, so a caller can clear its own field with the
		/// result.
		/// </summary>
		public BlockChunkStuff CleanUp()
		{
			CM = null;
			Mesh = null;
			_part = null;
			return null;
		}
	}
	
	public static class DontDisplayIfExt
	{
		/// <summary>
		/// True when value shares at least one bit with flags. An empty flags value gives false.
		/// </summary>
		public static bool HasAFlagNoGarbage(this DontDisplayIf value, DontDisplayIf flags)
		{
			return (value & flags) != 0;
		}
	}
}
