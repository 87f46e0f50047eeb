/*
 * Holds node and connection lists, bool-returning adders, MergeInto another network, Delete, a
 * two-node Search giving a SearchResult, and SetDirty.
 */
using System.Collections.Generic;

namespace SeltaVel.Common.Wiring
{
    public interface INetwork
    {
        List<INode> Nodes
        {
            get;
        }

        List<IConnection> Connections
        {
            get;
        }

        bool AddNode(INode node);

        bool AddConnection(IConnection connection);

        void MergeInto(INetwork network);

        void Delete();

        SearchResult Search(INode a, INode b);

        void SetDirty();
    }
}
