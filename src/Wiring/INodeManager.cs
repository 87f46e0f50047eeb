/*
 * Adds and returns nodes and connections, removes connections, checks a node pair, and returns
 * PathLength as a SearchResult.
 */
namespace SeltaVel.Common.Wiring
{
    public interface INodeManager
    {
        INode AddNode(INode node);
        IConnection AddConnection(IConnection connection);
        void RemoveConnection(IConnection connection);
        bool HasConnection(INode nodeA, INode nodeB);
        SearchResult PathLength(INode nodeA, INode nodeB);
    }
}
