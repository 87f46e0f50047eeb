/*
 * Owns all nodes, connections and networks, and keeps each node's Network equal to the group it
 * reaches through complete connections. Adding or completing a connection joins or merges networks
 * through FormNetwork. Removing or breaking one deletes end A's network and rebuilds networks from
 * both ends. FormNetworks rebuilds everything from scratch. Path queries use the shared network's
 * cached Search.
 */
using System.Collections.Generic;

namespace SeltaVel.Common.Wiring
{
    public class NodeManager : INodeManager
    {
        public List<INode> NodeList = new List<INode>();
		public List<IConnection> ConnectionList = new List<IConnection>();
		public List<INetwork> NetworkList = new List<INetwork>();
		/// <summary>
		/// Static, so it is shared by all managers. It is incremented on each uncached search.
		/// </summary>
		public static int _searchCount = 0;

	    public NodeManager()
		{
			
		}

		/// <summary>
		/// A new node joins no network until a complete connection reaches it or FormNetworks runs.
		/// </summary>
		public INode AddNode(INode node)
		{
			NodeList.Add(node);

			return node;
		}


		private INetwork AddNetwork()
		{
			Network network = new Network();
			NetworkList.Add(network);
			return network;
		}

		private void RemoveNetwork(INetwork network)
		{
			network.Delete();
			NetworkList.Remove(network);
		}

		public IConnection AddConnection(IConnection connection)
		{
			ConnectionList.Add(connection);

			// A connection that is not complete stays out of every network until
			// ChangeConnectionState completes it.
			if (connection.State == ConnectionState.Complete)
			{
				NewLinkInPlace(connection);
			}

			return connection;
		}

		public void RemoveConnection(IConnection connection)
		{
			ConnectionList.Remove(connection);
			connection.Delete();
			Unconnect(connection);
		}

		/// <summary>
		/// If either end already has a network, the other side is pulled or merged into it.
		/// Otherwise a new network is built from A, and the traversal through the complete
		/// connection usually reaches B too.
		/// </summary>
		private void NewLinkInPlace(IConnection connection)
		{
			if (connection.A.Network != null)
			{
				FormNetwork(connection.A.Network, connection.B);
			}
			else if (connection.B.Network != null)
			{
				FormNetwork(connection.B.Network, connection.A);
			}
			else
			{
				Network network = new Network();
				NetworkList.Add(network);
				FormNetwork(network, connection.A);
				FormNetwork(network, connection.B);
			}

			// Adds the connection itself in case traversal did not, since a duplicate returns
			// false, then marks the cache stale.
			connection.A.Network?.AddConnection(connection);
			connection.A.Network?.SetDirty();
		}

		/// <summary>
		/// Deletes A's whole network and rebuilds it from A. B gets its own network only if A's
		/// rebuild did not reach it, meaning the link split the group. This expects A to have a
		/// network.
		/// </summary>
		private void Unconnect(IConnection connection)
		{
			INetwork network = connection.A.Network;

			RemoveNetwork(network);

			FormNetwork(AddNetwork(), connection.A);

			if (connection.B.Network == null)
			{
				FormNetwork(AddNetwork(), connection.B);
			}

		}


		/// <summary>
		/// Only Broken and Complete are handled, and any other target state throws. Setting the
		/// state it already has does nothing.
		/// </summary>
		public void ChangeConnectionState(IConnection connection, ConnectionState state)
		{
			//Changes only if (the state has changed)
			if (connection.State != state)
			{
				//And if it has, we need to mark the network as dirty
				if (connection.Network != null)
                {
                    connection.Network.SetDirty();
                }

				if (state == ConnectionState.Broken)
				{
					connection.State = state;
					Unconnect(connection);
				}
				else if (state == ConnectionState.Complete)
				{
					connection.State = state;
					NewLinkInPlace(connection);
				}
				else
				{
					throw new System.NotImplementedException("Not done this new case");
				}
			}
		}

		/// <summary>
		/// Tests membership of the same network, not a direct link.
		/// </summary>
		public bool HasConnection(INode nodeA, INode nodeB)
		{
			return nodeA.Network?.Nodes.Contains(nodeB) == true;
		}

		/// <summary>
		/// Returns null when the nodes are in different networks or A has none.
		/// </summary>
		public SearchResult PathLength(INode nodeA, INode nodeB)
		{
			if (HasConnection(nodeA, nodeB))
			{
				return nodeA.Network.Search(nodeA, nodeB);
			}
			else
			{
				return null;
			}
		}


		public void FormNetworks()
		{
			// Clears every network reference first. Nodes without connections end up with no
			// network.
			NodeList.ForEach(t => t.NetworkInterface.Network = null);
			ConnectionList.ForEach(t => t.NetworkInterface.Network = null);

			NetworkList.Clear();

			foreach (INode node in NodeList)
			{
				if (node.Network == null)
				{
					if (node.HasAConnection)
					{
						Network network = new Network();
						NetworkList.Add(network);

						FormNetwork(network, node);

					}
				}

			}

		}

        /// <summary>
        /// If the node already belongs to another network, that whole group is merged in and
        /// removed, with no traversal. Otherwise the node is added and the recursion follows its
        /// complete connections. False from AddNode or AddConnection stops revisits, and recursion
        /// depth grows with group size.
        /// </summary>
        private void FormNetwork(INetwork network, INode node)
		{
			if (node.Network != null && node.Network != network)
			{
				INetwork toMerge =  node.Network;

				toMerge.MergeInto(network);

				RemoveNetwork(toMerge);
			}
			else
			{

				bool did = network.AddNode(node);


				if (did)
				{
					foreach (IConnection conn in node.ConnectionsA)
					{
						if (conn.State == ConnectionState.Complete)
						{
							if (network.AddConnection(conn))
							{
								FormNetwork(network, conn.B);
							}
						}
					}

					foreach (IConnection conn in node.ConnectionsB)
					{
						if (conn.State == ConnectionState.Complete)
						{
							if (network.AddConnection(conn))
							{
								FormNetwork(network, conn.A);
							}
						}
					}
				}
			}
		}

    }
}
