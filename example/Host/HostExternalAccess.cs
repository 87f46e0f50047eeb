/*
 * Registers the main-construct external-access module with the host under one interface, used for
 * both full and restricted access. The module records itself in Reached on each lifecycle hook it
 * overrides.
 */
using SeltaVel.Common.ExternalAccess;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Types;
using SeltaVel.Modding;

namespace Example.Host
{
	/// <summary>
	/// The interfaces the host registers its external access module under: the code gives it none.
	/// </summary>
	public interface IHostExternalAccess : IFullModuleInterface, IRestrictedModuleInterface
	{
		/// <summary>
		/// The module declares neither SpaceCleared nor SpaceFilled, so both are met by its base
		/// class.
		/// </summary>
		void SpaceCleared(Vector3i localPosition, ObscurationType blockersRemoved);

		void SpaceFilled(Vector3i localPosition, ObscurationType blockersAdded);
	}

	[ConstructModule(typeof(IHostExternalAccess), typeof(IHostExternalAccess))]
	public class HostExternalAccess : MainConstructExternalAccess<HostConstruct, HostBlock, HostPart>, IHostExternalAccess
	{
		public HostExternalAccess(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void BlockAdded(HostBlock block, Added addType) => _construct.Reach(this, () => base.BlockAdded(block, addType));

		public override void LinkUpExternallyAfterBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyAfterBlocksInitialising);
	}
}
