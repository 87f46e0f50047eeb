using SeltaVel.Common.ChunkControls;
using SeltaVel.Core.Id;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	[ConstructModule(typeof(IChunkControls), typeof(IChunkControlsRestricted))]
	public class HostChunkControls : MainConstructableMeshMergerCommon<HostConstruct, HostBlock, HostPart>
	{
		public HostChunkControls(HostConstruct construct) : base(construct)
		{
		}

		public override void GetInstancedMaterialIfNeeded(ComponentId matDef, ref Material material)
		{
		}
	}
}
