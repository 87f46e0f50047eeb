/*
 * Hands out increasing integer IDs for a construct. The last ID given is kept in UniqueData, whose
 * variable is marked for saving, so numbering can carry over. CheckOutANewUniqueId increments the
 * counter and then returns it. SetTheLastUniqueId resets the counter to at least 1.
 */
using SeltaVel.Common.Modules;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Modding;
using UnityEngine;

namespace SeltaVel.Constructs.Modules.Main.Id
{
	public class
		AbstractUniqueIdentifierMakerRestricted<TConstruct, TBlock, TBlockPart> : AbstractMainConstructModule<TConstruct,
				TBlock,
				TBlockPart>,
			IUniqueIdentifierMaker, IUniqueIdentifierMakerRestricted
		where TConstruct : class, IModularConstruct
	{
		public UniqueData Data { get; set; } = new UniqueData(0u);

		public override ulong UniqueSetId => 2673245633UL;

		/// <summary>
		/// Reads and writes go through Data, so the counter has no copy of its own.
		/// </summary>
		private uint _lastUniqueIdGiven
		{
			get => (uint)Data.LastUniqueIdGiven;
			set => Data.LastUniqueIdGiven.Us = value;
		}

		public void SetTheLastUniqueId(int i)
		{
			// For example, 0 or -5 become 1, so the next ID checked out is 2.
			_lastUniqueIdGiven = (uint)Mathf.Max(i, 1);
		}


		public AbstractUniqueIdentifierMakerRestricted(TConstruct C) : base(C)
		{
		}

		public int CheckOutANewUniqueId()
		{
			// Increment before returning: a fresh UniqueData starts at 1, so the first ID is 2.
			_lastUniqueIdGiven++;
			return (int)_lastUniqueIdGiven;
		}

		protected override void CleanUp(CleanUpPhase phase)
		{
			// Data is released only in the internal clean-up phase.
			if (phase != CleanUpPhase.Internal)
			{
				return;
			}

			Data.CleanUp();
		}
	}

	public class UniqueData : PrototypeSystem
	{
		[VariableModifier(Saving = SaveModifier.Include)] [Variable(0U, "The last ID")]
		public Var<uint> LastUniqueIdGiven { get; set; } = new Var<uint>(1u);

		public UniqueData(uint uniqueId) : base(uniqueId)
		{
		}
	}
}
