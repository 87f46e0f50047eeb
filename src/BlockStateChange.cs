/// <summary>
/// Wraps a single BlockStateChangeType and answers yes/no questions about it. Each property
/// compares the stored type against one or more enum members, so callers can test groups of events
/// without repeating the lists. The struct holds no other state, and its type is fixed at
/// construction.
/// </summary>
public struct BlockStateChange : IBlockStateChange
{
	public BlockStateChangeType Type { get; }

	public BlockStateChange(BlockStateChangeType type)
	{
		Type = type;
	}

	public bool IsAvailableToConstruct => Type == BlockStateChangeType.FullyLoadedAndInitiated || Type == BlockStateChangeType.Repaired || Type == BlockStateChangeType.InitiatedNewPlacement;

	/// <summary>
	/// Unlike IsPermanentlyRemovedOrConstructDestroyed, this group leaves out the ButDead variants,
	/// so a block that was already dead when removed, destroyed or hidden is not counted as lost
	/// again.
	/// </summary>
	public bool IsLostToConstructOrConstructLost => Type == BlockStateChangeType.Killed || Type == BlockStateChangeType.Separated || Type == BlockStateChangeType.RemovedFromDesign || Type == BlockStateChangeType.ConstructDestroyed || Type == BlockStateChangeType.ConstructHidden;

	/// <summary>
	/// Narrower than the property above: it covers only the three block-level losses, not construct
	/// destruction or hiding.
	/// </summary>
	public bool IsLostToConstructable => Type == BlockStateChangeType.Killed || Type == BlockStateChangeType.Separated || Type == BlockStateChangeType.RemovedFromDesign;

	public bool Killed => Type == BlockStateChangeType.Killed;

	public bool Separated => Type == BlockStateChangeType.Separated;

	public bool HasTakenSomeDamage => Type == BlockStateChangeType.DamageReceived;

	public bool IsRepaired => Type == BlockStateChangeType.Repaired;

	public bool IsPermanentlyRemovedOrConstructDestroyed => Type == BlockStateChangeType.RemovedFromDesign || Type == BlockStateChangeType.RemovedFromDesignButDead || Type == BlockStateChangeType.ConstructDestroyed || Type == BlockStateChangeType.ConstructDestroyedButDead || Type == BlockStateChangeType.ConstructHidden || Type == BlockStateChangeType.ConstructHiddenButDead;

	/// <summary>
	/// Groups both healthy initiations with InitiatedInUnrepairedState, which
	/// IsAvailableToConstruct leaves out.
	/// </summary>
	public bool InitiatedOrInitiatedInUnrepairedState_OnlyCalledOnce => Type == BlockStateChangeType.FullyLoadedAndInitiated || Type == BlockStateChangeType.InitiatedInUnrepairedState || Type == BlockStateChangeType.InitiatedNewPlacement;

	public bool IsPermanentlyRemovedfromDesign
	{
		get
		{
			if (Type != BlockStateChangeType.RemovedFromDesign)
			{
				return Type == BlockStateChangeType.RemovedFromDesignButDead;
			}
			return true;
		}
	}

	public bool KilledOrSeparated
	{
		get
		{
			if (!Killed)
			{
				return Separated;
			}
			return true;
		}
	}

	public bool IsNewlyPlaced => Type == BlockStateChangeType.InitiatedNewPlacement;

	public bool ConstructTakenOutOfPlay
	{
		get
		{
			if (Type != BlockStateChangeType.ConstructHidden)
			{
				return Type == BlockStateChangeType.ConstructHiddenButDead;
			}
			return true;
		}
	}

	public bool OnLoaded => Type == BlockStateChangeType.Loaded;

	public bool FullyLoadedAndInitiated_OnlyCalledOnce => Type == BlockStateChangeType.FullyLoadedAndInitiated;
}
