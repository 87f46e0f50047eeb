/// <summary>
/// Lists the state changes a block can report, from initiation and loading through damage, repair,
/// death, separation, removal and construct loss, with ButDead variants for already-dead blocks.
/// </summary>
public enum BlockStateChangeType
{
    // Sometimes given to allow a block to configure itslef
    Initiated,
    InitiatedNewPlacement,
    InitiatedInUnrepairedState,

    Repaired,
    DamageReceived,

    Killed,
    Separated,

    RemovedFromDesign,
    RemovedFromDesignButDead,

    // Sometimes these kill the block but dont send a kill tick
    ConstructDestroyed,
    ConstructDestroyedButDead,

    ConstructHidden,
    ConstructHiddenButDead,

    Loaded,
    FullyLoadedAndInitiated
}

/// <summary>
/// Exposes one block state change through its Type and a set of boolean queries a block can test.
/// </summary>
public interface IBlockStateChange
{
    bool IsAvailableToConstruct { get; }
    bool IsLostToConstructOrConstructLost { get; }

    bool IsLostToConstructable { get; }
    bool Killed { get; }

    bool Separated { get; }
    bool KilledOrSeparated { get; }
    bool HasTakenSomeDamage { get; }

    bool IsRepaired { get; }
    bool IsPermanentlyRemovedOrConstructDestroyed { get; }
    bool InitiatedOrInitiatedInUnrepairedState_OnlyCalledOnce { get; }
    bool IsPermanentlyRemovedfromDesign { get; }
    BlockStateChangeType Type { get; }
    bool IsNewlyPlaced { get; }
    bool ConstructTakenOutOfPlay { get; }
    bool OnLoaded { get; }
    bool FullyLoadedAndInitiated_OnlyCalledOnce { get; }
}
