/*
 * Holds the nodes and connections of one linked group and caches path results for each node pair.
 * A membership change or a SetDirty call marks the cache stale, and the next Search clears it.
 * Adding a node or connection also points that item's Network at this instance.
 */
using System.Collections.Generic;

namespace SeltaVel.Common.Wiring
{
	public class Network : INetwork
	{
		private bool _dirty = false;

		public void SetDirty()
		{
			_dirty = true;
		}

        public List<INode> Nodes
		{
			get;
			private set;
		}

		public List<IConnection> Connections
		{
			get;
			private set;
		}


		/// <summary>
		/// Keyed start node, then end node. The pairs (A, B) and (B, A) are cached separately.
		/// </summary>
		private Dictionary<INode, Dictionary<INode, SearchResult>> _searchResults = new Dictionary<INode, Dictionary<INode, SearchResult>>();

		public Network()
		{
			Nodes = new List<INode>();
			Connections = new List<IConnection>();


		}

		public bool AddNode(INode node)
		{

			if (Nodes.Contains(node))
			{
				return false;
			}

			_dirty = true;

			Nodes.Add(node);
			node.NetworkInterface.Network = this;

			return true;
		}

		public bool AddConnection(IConnection connection)
		{

			if (Connections.Contains(connection))
			{
				return false;
			}

			_dirty = true;

			Connections.Add(connection);
			connection.NetworkInterface.Network = this;

			return true;
		}

		/// <summary>
		/// Moves every member into the target, whose Add methods repoint each member's Network and
		/// skip duplicates. The lists are then emptied, so a later Delete on this network leaves
		/// the moved members alone.
		/// </summary>
		public void MergeInto(INetwork network)
		{
			foreach (INode node in Nodes)
			{
				network.AddNode(node);
			}

			foreach (IConnection connection in Connections)
			{
				network.AddConnection(connection);
			}

			Nodes.Clear();
			Connections.Clear();
			
			_dirty = true;
		}


		public void Delete()
		{
			Nodes.ForEach(t => t.NetworkInterface.Network = null);
			Connections.ForEach(t => t.NetworkInterface.Network = null);

			Nodes.Clear();
			Connections.Clear();

			_dirty = true;
		}

		public SearchResult Search(INode nodeA, INode nodeB)
		{
			if (_dirty)
			{
				_searchResults.Clear();
				_dirty = false;
			}

			SearchResult sr;
			Dictionary<INode, SearchResult> hold = null;


            if (_searchResults.TryGetValue(nodeA, out hold))
			{
				if (hold.TryGetValue(nodeB, out sr))
				{
					// Returns the stored object itself, so FromCache stays set on the result
					// handed out before.
					sr.FromCache = true;

					return sr;
				}
			}


			// Each uncached search takes a fresh counter value, so visit marks left on nodes by
			// earlier searches never match.
			sr = nodeA.Search(0, nodeB, NodeManager._searchCount++);


			if (hold == null)
			{
				hold = new Dictionary<INode, SearchResult>();
				_searchResults[nodeA] = hold;
			}

			hold[nodeB] = sr;

			return sr;
		}
	}
}
