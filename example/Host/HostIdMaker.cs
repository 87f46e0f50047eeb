/*
 * Unique-identifier module of the host construct. It records itself in Reached before each of the
 * five lifecycle hooks it overrides, so a caller of Build sees it reached at every stage,
 * including the two final linking stages.
 */
using SeltaVel.Common.Modules;
using SeltaVel.Constructs.Modules.Main.Id;
using SeltaVel.Modding;

namespace Example.Host
{
	[ConstructModule(typeof(IUniqueIdentifierMaker), typeof(IUniqueIdentifierMakerRestricted))]
	public class HostIdMaker : AbstractUniqueIdentifierMakerRestricted<HostConstruct, HostBlock, HostPart>
	{
		public HostIdMaker(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);

		public override void EverythingLinkedUp() => _construct.Reach(this, base.EverythingLinkedUp);

		public override void AfterEverythingLinkedUp() => _construct.Reach(this, base.AfterEverythingLinkedUp);
	}
}
