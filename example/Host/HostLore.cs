/*
 * Gives the construct's annotation module its size from the blocks' local positions, and passes
 * each lifecycle hook to the base class through _construct.Reach with this module.
 */
using System.Linq;
using SeltaVel.Common.Lore;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Types;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// The construct's annotations; they may be placed within the bounds of its blocks.
	/// </summary>
	[ConstructModule(typeof(ILore), typeof(ILoreRestricted))]
	public class HostLore : ConstructableLore<HostConstruct, HostBlock, HostPart>
	{
		public HostLore(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		/// <summary>
		/// The component-wise minimum of all block positions is worked out again on each read. With
		/// no blocks, DefaultIfEmpty gives a zero vector, so the size is (0,0,0). Blocks at (1,2,3)
		/// and (-1,5,0) give (-1,2,0) here and (1,5,3) for MaxSize.
		/// </summary>
		public override Vector3i MinSize => (Vector3i) _construct.Blocks.Select(b => b.LocalPosition).DefaultIfEmpty().Aggregate(Vector3.Min);

		public override Vector3i MaxSize => (Vector3i) _construct.Blocks.Select(b => b.LocalPosition).DefaultIfEmpty().Aggregate(Vector3.Max);
	}
}
