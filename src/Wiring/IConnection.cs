/*
 * Link joining nodes A and B, with network references, a settable State, a Length and Delete.
 */
using UnityEngine;

namespace SeltaVel.Common.Wiring
{
    public interface IConnection : INetworkInfrastructure
    {
        INode A
        {
            get;
        }

        INode B
        {
            get;
        }

        ConnectionState State
        {
            get;
            set;
        }

        float Length
        {
            get;
        }

        void Delete();
    }
}
