/*
 * Has only a Network setter and no getter.
 */
namespace SeltaVel.Common.Wiring
{
    public interface INetworkInterface
    {
        INetwork Network
        {
            set;
        }
    }
}
