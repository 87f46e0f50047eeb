/*
 * Graph vertex that finds a route to another node by depth-first recursion over its complete
 * connections in both directions. _searchCounter marks nodes on the current recursion path so the
 * search cannot loop. The mark is reset on return, so other branches may pass through the same
 * node again. Each caller appends itself to the result, and the best path is chosen by length.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SeltaVel.Common.Wiring
{
    public class Node : NetworkInfrastructure, INode
    {
        public Vector3 Position
		{
			get;
			set;
		}

		public List<IConnection> ConnectionsA
		{
			get;
			set;
		}

		public List<IConnection> ConnectionsB
		{
			get;
			set;
		}

		public bool HasAConnection
		{
			get { return ConnectionsA.Count + ConnectionsB.Count > 0; }
		}


		/// <summary>
		/// A value of -1 means this node is not on the current recursion path.
		/// </summary>
		int _searchCounter = -1;

		public Node(Vector3 position)
		{
			Position = position;
			ConnectionsA = new List<IConnection>();
			ConnectionsB = new List<IConnection>();
		}


		public SearchResult Search(float lengthSoFar, INode toFind, int searchCounter)
		{

			// Reaching the target starts a result holding only the target and the accumulated
			// length.
			if (toFind == this)
			{
				return new SearchResult(this, lengthSoFar);
			}
			else if (searchCounter == _searchCounter)
			{
                // This node is already on the current path, so returning null cuts the cycle.
                return null;
			}
		    _searchCounter = searchCounter;

		    // Start values are large enough that any path found beats them.
		    float bestLength = (float) 1e10;
		    float bestNodeCount = (float) 1e5;
		    SearchResult best = null;

		    foreach (IConnection conn in ConnectionsA)
		    {
		        if (conn.State == ConnectionState.Complete)
		        {
		            SearchResult s = conn.B.Search(lengthSoFar + conn.Length, toFind, searchCounter);

		            if (s != null)
		            {
		                // Each level appends itself, so a path S→M→T ends up as nodes [T, M, S].
		                s.nodes.Add(this);

		                // The shorter length wins. On equal length, the path with fewer nodes
		                // wins.
		                if (s.Length < bestLength || (s.Length == bestLength && s.NodeCount < bestNodeCount))
		                {
		                    bestLength = s.Length;
		                    bestNodeCount = s.NodeCount;
		                    best = s;
		                }
		            }
		        }
		    }

		    foreach (IConnection conn in ConnectionsB)
		    {
		        if (conn.State == ConnectionState.Complete)
		        {
		            SearchResult s = conn.A.Search(lengthSoFar + conn.Length, toFind, searchCounter);

		            if (s != null)
		            {
		                s.nodes.Add(this);

		                if (s.Length < bestLength || (s.Length == bestLength && s.NodeCount < bestNodeCount))
		                {
		                    bestLength = s.Length;
		                    bestNodeCount = s.NodeCount;
		                    best = s;
		                }
		            }
		        }
		    }

		    // Clearing the mark lets later branches of the same search revisit this node, so every
		    // simple path gets explored.
		    _searchCounter = -1;
		    return best;
			

		}

    }
}
