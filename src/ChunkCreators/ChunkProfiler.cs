/*
 * Registers four named profiling timers for chunk mesh work under one shared "Chunks" grouping
 * when the module is added to a profile collection. The properties stay null until OnAdd has run.
 */
using SeltaVel.Profiling;
using SeltaVel.Profiling.ProfileTypes;

namespace SeltaVel.Common.ChunkCreators
{
	public class ChunkProfiler : AbstractModule<ChunkProfiler>
	{
		public IProfile MeshUpdate { get; private set; }

		public IProfile MeshRedraw { get; private set; }

		public IProfile LowLodMasterMeshCreation { get; private set; }

		public IProfile LowLodMasterMeshCreationCombineMeshes { get; private set; }

		public override void OnAdd(IProfileCollection collection)
		{
			// One grouping is created and passed to every profile below, so all four are listed
			// together under it.
			Grouping grouping = new Grouping(collection, "Chunks");
			MeshUpdate = new ProfileWithHierarchyRegisteredInHierarchyWithDefault(collection, grouping, "Mesh update");
			MeshRedraw = new ProfileWithHierarchyRegisteredInHierarchyWithDefault(collection, grouping, "Mesh redraw");
			LowLodMasterMeshCreation = new ProfileWithHierarchyRegisteredInHierarchyWithDefault(collection, grouping, "Low LOD chunk creation");
			LowLodMasterMeshCreationCombineMeshes = new ProfileWithHierarchyRegisteredInHierarchyWithDefault(collection, grouping, "Low LOD chunk combine");
		}
	}
}
