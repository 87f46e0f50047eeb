/// <summary>
/// Exposes a block's alive flag, name and deletion state.
/// </summary>
public interface IAlive
{
    bool IsAlive { get; }
    string Name { get; }
    bool IsDeleted { get; set; }
    bool IsNotDeleted { get; }
}
