/*
 * Tests the wiring networks kept by NodeManager. The Nodes helper places nodes along x, and the
 * tests link them, break them or remove links. They then check whether two nodes connect and the
 * length, node count and cache flag of the path found between them. One test runs the example's
 * wiring command on a square and matches the printed networks and paths.
 */
using SeltaVel.Common.Wiring;
using UnityEngine;
using Xunit;

namespace SeltaVel.Common.Tests
{
	public class WiringTests
	{
		[Fact]
		public void WiringCommandBuildsBreaksAndRemoves()
		{
			// The four points make a square with sides of 10. Breaking 1-2 forces the path from 1
			// to 2 the long way round (30, via 0 and 3). Removing 3-0 as well leaves two separate
			// networks.
			string output = Run.Example("wiring", "0,0,0", "10,0,0", "10,10,0", "0,10,0", "--", "0-1", "1-2", "2-3", "3-0", "--break", "1-2", "--remove", "3-0");
			Assert.Contains("after building:\n  network: nodes 0 1 2 3\n  0-1: connected True, path length 10 via 0 1", output);
			Assert.Contains("  0-2: connected True, path length 20 via 0 1 2", output);
			Assert.Contains("after breaking 1-2:\n  network: nodes 1 0 3 2\n", output);
			Assert.Contains("  1-2: connected True, path length 30 via 1 0 3 2", output);
			Assert.Contains("after removing 3-0:\n  network: nodes 3 2\n  network: nodes 0 1\n", output);
			Assert.Contains("  0-3: connected False, no path", output);
		}

		private static (NodeManager manager, INode[] nodes) Nodes(params float[] xs)
		{
			var manager = new NodeManager();
			var nodes = new INode[xs.Length];
			// y alternates 0, 1, 0, 1 (i % 2), so path lengths are not just differences in x.
			for (int i = 0; i < xs.Length; i++) nodes[i] = manager.AddNode(new Node(new Vector3(xs[i], i % 2, 0)));
			return (manager, nodes);
		}

		[Fact]
		public void ALinkBetweenTwoNetworksMergesThemAndCarriesPaths()
		{
			var (manager, n) = Nodes(0, 1, 2, 3);
			manager.AddConnection(new Connection(n[0], n[1]));
			manager.AddConnection(new Connection(n[2], n[3]));
			Assert.False(manager.HasConnection(n[0], n[3]));
			manager.AddConnection(new Connection(n[1], n[2]));
			Assert.True(manager.HasConnection(n[0], n[3]));
			// The path from 0 to 3 crosses the new link, 0-1-2-3, which is 4 nodes.
			Assert.Equal(4, manager.PathLength(n[0], n[3]).NodeCount);
		}

		[Fact]
		public void ALinkClosingACycleShortensTheCachedPath()
		{
			var (manager, n) = Nodes(0, 10, 20);
			manager.AddConnection(new Connection(n[0], n[1]));
			manager.AddConnection(new Connection(n[1], n[2]));
			float before = manager.PathLength(n[0], n[2]).Length;
			// Before this, the path from 0 to 2 goes through node 1 at y 1, about 2 × √101 ≈ 20.1.
			// The direct link is 20, so the path must be found again rather than taken from the
			// cache.
			manager.AddConnection(new Connection(n[0], n[2]));
			var after = manager.PathLength(n[0], n[2]);
			Assert.False(after.FromCache);
			Assert.True(after.Length < before);
			Assert.Equal(2, after.NodeCount);
		}

		[Fact]
		public void SearchFindsTheShortestPathNotTheFirst()
		{
			// The long way round is listed first on node 0.
			var (manager, n) = Nodes(0, 100, 200, 1);
			manager.AddConnection(new Connection(n[0], n[1]));
			manager.AddConnection(new Connection(n[1], n[2]));
			manager.AddConnection(new Connection(n[2], n[3]));
			manager.AddConnection(new Connection(n[0], n[3]));
			// The long way round is about 100 + 100 + 199, while the direct link from (0,0) to
			// (1,1) is √2 ≈ 1.41. The shortest must win even though it was linked last.
			var path = manager.PathLength(n[0], n[3]);
			Assert.Equal(2, path.NodeCount);
			Assert.True(path.Length < 2);
		}

		[Fact]
		public void RemovingTheOnlyLinkSplitsTheNetworkAndABrokenLinkCanBeRepaired()
		{
			var (manager, n) = Nodes(0, 1, 2);
			var first = manager.AddConnection(new Connection(n[0], n[1]));
			var second = manager.AddConnection(new Connection(n[1], n[2]) {State = ConnectionState.Broken});
			Assert.False(manager.HasConnection(n[0], n[2]));
			manager.ChangeConnectionState(second, ConnectionState.Complete);
			// Breaking the link again after repairing it must undo the join.
			manager.ChangeConnectionState(second, ConnectionState.Broken);
			Assert.False(manager.HasConnection(n[0], n[2]));
			manager.ChangeConnectionState(second, ConnectionState.Complete);
			Assert.True(manager.HasConnection(n[0], n[2]));
			manager.RemoveConnection(first);
			Assert.False(manager.HasConnection(n[0], n[1]));
			// With no path at all, PathLength returns null rather than a path of some length.
			Assert.Null(manager.PathLength(n[0], n[1]));
			Assert.True(manager.HasConnection(n[1], n[2]));
		}
	}
}
