/*
 * Batches a construct's renderable blocks into per-material lists of chunk meshes and draws them
 * every frame with the construct's transform and a combined tint. Before blocks initialise, D is
 * filled with one empty chunk per configured material; after they initialise, renderables are
 * placed, and later additions, thrown-back blocks and material changes go through the same Insert
 * path. Insert walks a list from a start index and appends new chunks until one accepts the block.
 * LateUpdate multiplies the live colorers into one tint, drops finished ones, and renders only
 * while either camera's LOD is active.
 */
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.ChunkControls;
using SeltaVel.Common.ChunkCreators.Chunks;
using SeltaVel.Common.ChunkCreators.Colorers;
using SeltaVel.Common.Modules;
using SeltaVel.Common.MovingParts.Axes;
using SeltaVel.Constructs;
using SeltaVel.Constructs.Blocks.Parts;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Core;
using SeltaVel.Core.Enumerations;
using SeltaVel.Core.Logger;
using SeltaVel.Modding;
using SeltaVel.Modding.Types;
using SeltaVel.Profiling;
using SeltaVel.Profiling.ForgottenShores;
using SeltaVel.Profiling.ForgottenShores.SubCollections;
using UnityEngine;

namespace SeltaVel.Common.ChunkCreators
{
	/// <summary>
	/// Subclasses supply the scale, renderables, controller and camera distance that chunk creation
	/// and rendering read.
	/// </summary>
	public abstract class ConstructableMeshMergerCommon<TConstruct, TBlock, TPart> : AbstractAllConstructModule<TConstruct, TBlock, TPart>, IChunks, IChunksRestricted, IRestrictedModuleInterface, IMeshThrowback, IFullModuleInterface where TConstruct : IRequiredToRender
	{
		protected abstract Vector3 GetScale();

		protected abstract IEnumerable<IRenderableInChunk> GetAllRenderables();

		protected abstract IChunkControls GetController();

		protected abstract CamDistance GetCamDistance();

		public bool ActiveForeground { get; set; } = true;

		/// <summary>
		/// Builds a temporary GameObject per chunk mesh, posed at the construct, so each returned
		/// MeshFilter carries world placement; every object is destroyed after five seconds, so the
		/// filters are only usable briefly.
		/// </summary>
		public List<MeshFilter> GetAllFilters()
		{
			List<MeshFilter> list = new List<MeshFilter>();
			foreach (List<ChunkMesh> list2 in D.Values)
			{
				foreach (ChunkMesh chunkMesh in list2)
				{
					GameObject gameObject = new GameObject("temp");
					MeshFilter item = gameObject.AddComponent<MeshFilter>();
					item.mesh = chunkMesh.GetMesh();
					list.Add(item);
					gameObject.transform.position = _construct.MainThreadPosition;
					gameObject.transform.rotation = _construct.MainThreadRotation;
					Object.Destroy(gameObject, 5f);
				}
			}
			return list;
		}

		public void AddColorer(IColorer colorer, AdditionType type)
		{
			if (type == AdditionType.Reset)
			{
				_colorers.Clear();
			}
			_colorers.Add(colorer);
		}

		/// <summary>
		/// Sums vertex counts over every chunk in every material list, recomputed on each read.
		/// </summary>
		public int VertexCount => D.Values.Sum((List<ChunkMesh> t) => t.Sum((ChunkMesh tt) => tt.VertCount));

		/// <summary>
		/// Keyed by material runtime id; keys 0 to ComponentCount-1 are created in
		/// CreateChunkMeshTransforms, so a D[id] lookup outside that range throws
		/// KeyNotFoundException.
		/// </summary>
		public Dictionary<int, List<ChunkMesh>> D = new Dictionary<int, List<ChunkMesh>>();

		private readonly List<IColorer> _colorers = new List<IColorer>();

		protected ConstructableMeshMergerCommon(TConstruct construct)
			: base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising()
		{
			CreateChunkMeshTransforms();
		}

		protected void LateUpdate()
		{
			// Foreground drawing needs both the observation state and the controller's LOD flag;
			// the second camera draws only when its data is valid.
			bool activeLod = ActiveForeground && GetController().ActiveLod;
			bool secondCamActiveLod = GetController().SecondCamActiveLod && Constants.Get.SecondCamData.IsValid;
			if ((activeLod || secondCamActiveLod))
			{
				// Starts at white so that the tint is unchanged when there are no colorers.
				Color color = Color.white;
				int i = 0;
				// Count is cached, so removing a finished colorer must decrement both i and count
				// to revisit the shifted element and stay in bounds. Example: with three colorers
				// and the second done, i runs 0, then 1 (removed, back to 0, count 2), then 1,
				// which is the old third colorer.
				for (int count = _colorers.Count; i < count; i++)
				{
					IColorer colorer = _colorers[i];
					if (colorer.Done)
					{
						_colorers.RemoveAt(i);
						i--;
						count--;
					}
					else
					{
						color *= colorer.GetColor();
					}
				}
				// One matrix is built per frame and shared by every chunk.
				Matrix4x4 matrix = Matrix4x4.TRS(_construct.MainThreadPosition, _construct.MainThreadRotation, GetScale());
				foreach (KeyValuePair<int, List<ChunkMesh>> d in D)
				{
					foreach (ChunkMesh t in d.Value)
					{
						t.LateUpdateRender(matrix, color, activeLod, secondCamActiveLod);
					}
				}
			}
		}

		public override void LinkUpExternallyAfterBlocksInitialising()
		{
			if (P.Active)
			{
				AbstractModule<PersistenceCollection>.Instance.Chunks.Start();
			}
			IEnumerable<IRenderableInChunk> allRenderables = GetAllRenderables();
			foreach (IRenderableInChunk item in allRenderables)
			{
				// Skips renderables drawn elsewhere or already holding a chunk mesh in CM, so none
				// is placed twice.
				if (item.ChunkStuff.RenderingElsewhere || item.ChunkStuff.CM != null)
				{
					continue;
				}
				if (item.GetMaterialDefinition(out var materialDefinition))
				{
					if (D.TryGetValue(materialDefinition.ComponentId.RuntimeId, out var value))
					{
						// Placement starts at index 0, so earlier chunks with room are filled
						// first.
						Insert(value, 0, materialDefinition.ComponentId.RuntimeId, item);
					}
					else
					{
						AdvLogger.LogError($"Cannot find entry for {item}", (LogOptions)26);
					}
				}
			}
			// Finish is guarded by the same condition as Start, so the two calls stay paired
			// around the placement loop.
			if (P.Active)
			{
				AbstractModule<PersistenceCollection>.Instance.Chunks.Finish();
			}
		}

		public void UpdateAll()
		{
			// Marks every chunk in a list for redraw before reapplying the controller's current
			// view limits to that list.
			IChunkControls mainClass = GetController();
			foreach (List<ChunkMesh> value in D.Values)
			{
				value.ForEach(delegate (ChunkMesh t)
				{
					t.RedrawRequired = true;
				});
				value.ForEach(delegate (ChunkMesh t)
				{
					t.LimitsChanged(mainClass.XViewLimits, mainClass.YViewLimits, mainClass.ZViewLimits);
				});
			}
		}

		public void UpdateAllLimits(Limits x, Limits y, Limits z)
		{
			foreach (List<ChunkMesh> value in D.Values)
			{
				value.ForEach(delegate (ChunkMesh t)
				{
					t.LimitsChanged(x, y, z);
				});
			}
		}

		private void CreateChunkMeshTransforms()
		{
			// Gives each material id one starting chunk, so later D[id] lookups and Insert's
			// list[0] access succeed.
			for (int i = 0; i < Modding.Configured.i.Materials.ComponentCount; i++)
			{
				D.Add(i, new List<ChunkMesh>
				{
					CreateChunk(i)
				});
			}
		}

		public ChunkMesh CreateChunk(int type)
		{
			return new ChunkMesh(GetController(), this, GetCamDistance(), type);
		}

		/// <summary>
		/// Tries list[ii], moves on whenever AddBlock refuses, and appends a fresh chunk of the
		/// given type once past the end, so the block lands in the first chunk with room at or
		/// after ii. ii must be a valid index on entry. Example: with two full chunks and ii 0,
		/// both tries fail, ii reaches 2, a third chunk is appended and accepts the block. Past
		/// index 1000 the loop logs an error and stops. The return value is always 0.
		/// </summary>
		public int Insert(List<ChunkMesh> list, int ii, int type, IRenderableInChunk renderableEntity)
		{
			bool added = false;
			while (!added)
			{
				added = list[ii].AddBlock(renderableEntity);
				if (!added)
				{
					ii++;
					if (ii >= list.Count)
					{
						list.Add(CreateChunk(type));
					}
				}
				if (ii > 1000)
				{
					AdvLogger.LogError("We don't expect more than 1000 chunk meshes for any material");
					break;
				}
			}
			return 0;
		}

		public override void ObservationStateChanged(ObservationState newState)
		{
			// Any other state leaves ActiveForeground unchanged.
			if (newState == ObservationState.Away)
			{
				ActiveForeground = false;
			}
			if (newState == ObservationState.Closest)
			{
				ActiveForeground = true;
			}
		}

		void IMeshThrowback.BlockThrownBack(IRenderableInChunk c, int type)
		{
			// A thrown-back block is reinserted starting from the first chunk of its type's list.
			Insert(D[type], 0, type, c);
		}

		public void RenderableAdded(IRenderableInChunk renderable)
		{
			// A renderable that already holds a chunk only requests a colour or visibility update
			// instead of being inserted again.
			if (renderable.ChunkStuff.CM != null)
			{
				renderable.ChunkStuff.RequestChunkColorOrVisibilityChange();
			}
			else if (renderable.GetMaterialDefinition(out var materialDefinition))
			{
				Insert(D[materialDefinition.ComponentId.RuntimeId], 0, materialDefinition.ComponentId.RuntimeId, renderable);
			}
		}

		public void RenderableRemoved(IRenderableInChunk renderable, Removed removeType)
		{
			// Killed renderables stay in their chunk and only request a colour or visibility
			// change; any other removal takes the block out of its chunk, if it has one.
			if (removeType == Removed.Killed)
			{
				if (renderable.ChunkStuff.CM != null)
				{
					renderable.ChunkStuff.RequestChunkColorOrVisibilityChange();
				}
			}
			else
			{
				renderable.ChunkStuff.CM?.RemoveBlock(renderable);
			}
		}

		protected override void CleanUp(CleanUpPhase phase)
		{
			// Only the internal phase destroys the chunks; once D is cleared, later D[type]
			// lookups throw.
			if (phase == CleanUpPhase.Internal)
			{
				foreach (List<ChunkMesh> value in D.Values)
				{
					foreach (ChunkMesh item in value)
					{
						item.Destroy();
					}
				}
				D.Clear();
			}
		}

		public void BlockChangedChunkType(IRenderableInChunk B, int materialRunTimeId)
		{
			// Takes the block out of its current chunk, if any, before inserting it into the new
			// material's list.
			B.ChunkStuff.CM?.RemoveBlock(B);
			Insert(D[materialRunTimeId], 0, materialRunTimeId, B);
		}
	}
}
