/*
 * Connection states; Complete is the zero default, then Broken and Deleted.
 */
namespace SeltaVel.Common.Wiring
{
    public enum ConnectionState
    {
        Complete,
        Broken,
        Deleted,
    }
}
