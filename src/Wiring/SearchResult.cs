/*
 * Result of a path search: the total connection Length, the nodes listed from the found node back
 * to the start, and FromCache, which is set when Network.Search returns a stored result.
 */
using System.Collections.Generic;

namespace SeltaVel.Common.Wiring
{
    public class SearchResult
    {
        public float Length;

        public List<INode> nodes = new List<INode>();

        public int NodeCount
        {
            get { return nodes.Count; }
        }

        public bool FromCache;

        public SearchResult(INode finalNode, float length)
        {
            nodes.Add(finalNode);
            Length = length;
        }
    }
}
