/*
 * Node at a Vector3 Position with ConnectionsA and ConnectionsB lists, a HasAConnection flag, and
 * Search taking the length so far, the node sought and a counter.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SeltaVel.Common.Wiring
{
    public interface INode : INetworkInfrastructure
    {
        List<IConnection> ConnectionsA
        {
            get;
        }

        List<IConnection> ConnectionsB
        {
            get;
        }

        Vector3 Position
        {
            get;
        }

        bool HasAConnection
        {
            get;
        }

        SearchResult Search(float lengthSoFar, INode toFind, int searchCounter);
    }
}
