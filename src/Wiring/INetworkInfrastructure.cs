/*
 * Shared base for INode and IConnection: a read-only network and its interface.
 */
namespace SeltaVel.Common.Wiring
{
    public interface INetworkInfrastructure
    {
        INetwork Network
        {
            get;
        }

        INetworkInterface NetworkInterface
        {
            get;
        }
    }
}
