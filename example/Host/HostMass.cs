/*
 * Keeps the construct's mass in two parts: ModuleMass tracks the blocks' part masses, and Mass
 * combines it with any other masses into the total and centre of mass for the rigidbody. Nothing
 * is summed until the after-blocks hook runs; from then on, each added or removed block changes
 * ModuleMass and recalculates Mass.
 */
using SeltaVel.Common.Masses;
using SeltaVel.Common.Modules;
using SeltaVel.Core.Units;
using SeltaVel.Modding;
using UnityEngine;

namespace Example.Host
{
	/// <summary>
	/// The construct's mass as the game keeps it: the blocks' module mass, summed once the blocks
	/// are in and then changed block by block, and the construct's total, which goes to the
	/// rigidbody.
	/// </summary>
	[ConstructModule(typeof(ITotalMass), typeof(ITotalMass))]
	public class HostMass : AbstractMainConstructModule<HostConstruct, HostBlock, HostPart>, ITotalMass
	{
		public readonly ModuleMass ModuleMass = new ModuleMass();

		public readonly ConstructableMass Mass = new ConstructableMass();

		/// <summary>
		/// Set once the masses are initialised. Until then, BlockAdded only records the module as
		/// reached, since the blocks present at that point are handed to ModuleMass.Initialise as a
		/// whole.
		/// </summary>
		private bool _linked;

		public HostMass(HostConstruct construct) : base(construct)
		{
		}

		public override void LinkUpExternallyPriorToBlocksInitialising() => _construct.Reach(this, base.LinkUpExternallyPriorToBlocksInitialising);

		public override void EverythingLinkedUp() => _construct.Reach(this, base.EverythingLinkedUp);

		public override void AfterEverythingLinkedUp() => _construct.Reach(this, base.AfterEverythingLinkedUp);

		public override void LinkUpExternallyAfterBlocksInitialising()
		{
			_construct.Reached.Add(this);
			ModuleMass.Initialise(_construct.Blocks, _construct);
			Mass.Initialise(_construct.Rigidbody, _construct);
			// ModuleMass joins Mass's other masses before the first CalculateMass, so the first
			// total already includes the blocks.
			Mass.OtherMasses.Add(ModuleMass);
			Mass.CalculateMass();
			_linked = true;
		}

		public override void BlockAdded(HostBlock block, Added addType)
		{
			_construct.Reached.Add(this);
			if (!_linked) return;
			ModuleMass.BlockAdded(block, block.GetTotalMassOfParts());
			Mass.CalculateMass();
		}

		public override void BlockRemoved(HostBlock block, Removed removeType)
		{
			ModuleMass.BlockLost(block, block.GetTotalMassOfParts());
			Mass.CalculateMass();
		}

		protected override void CleanUp(CleanUpPhase phase)
		{
			// Cleanup happens only in the internal phase, and Mass is cleaned up before
			// ModuleMass.
			if (phase != CleanUpPhase.Internal) return;
			Mass.CleanUp();
			ModuleMass.CleanUp();
		}

		public Vector3 LCOM => Mass.LCOM;

		public Vector3 GCOM => Mass.GCOM;

		public Mass TotalMass => Mass.TotalMass;
	}
}
