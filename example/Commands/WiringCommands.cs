/*
 * Builds node networks from command arguments and prints, after each step, every non-empty network
 * and, for each pair of nodes, whether they connect and by what shortest path. Nodes are named by
 * their position in the argument list, so the printed indices match the input order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeltaVel.Common.Wiring;

namespace Example.Commands
{
	public static class WiringCommands
	{
		[Command("wiring", "<x,y,z ...> -- <a-b ...> [--break a-b] [--remove a-b]: networks, connections and shortest paths")]
		public static void Wiring(string[] args)
		{
			var a = new Args(args);
			string broken = a.Option("--break");
			string removed = a.Option("--remove");
			// Arguments before the "--" marker are node positions; arguments after it are links.
			int split = a.Positional.IndexOf("--");
			var manager = new NodeManager();
			var nodes = a.Positional.Take(split).Select(p => manager.AddNode(new Node(Args.V(p)))).ToList();
			var links = new Dictionary<string, IConnection>();
			foreach (var link in a.Positional.Skip(split + 1))
			{
				// A link "1-3" joins the second and fourth node. It is keyed by its exact text, so
				// --break and --remove must repeat it as written.
				var ends = link.Split('-').Select(int.Parse).ToArray();
				links[link] = manager.AddConnection(new Connection(nodes[ends[0]], nodes[ends[1]]));
			}

			Print("after building", manager, nodes);
			if (broken != null)
			{
				manager.ChangeConnectionState(links[broken], ConnectionState.Broken);
				Print($"after breaking {broken}", manager, nodes);
			}

			if (removed != null)
			{
				manager.RemoveConnection(links[removed]);
				Print($"after removing {removed}", manager, nodes);
			}
		}

		private static void Print(string title, NodeManager manager, List<INode> nodes)
		{
			Console.WriteLine(title + ":");
			foreach (var network in manager.NetworkList.Where(n => n.Nodes.Count > 0))
				Console.WriteLine("  network: nodes " + string.Join(" ", network.Nodes.Select(n => nodes.IndexOf(n))));
			for (int i = 0; i < nodes.Count; i++)
			for (int j = i + 1; j < nodes.Count; j++)
			{
				var path = manager.PathLength(nodes[i], nodes[j]);
				// Path nodes are printed in reverse order, and the length is trimmed, so 2.5
				// prints as "2.5" and 3.0 as "3".
				string route = path == null ? "no path" : $"path length {path.Length:0.##} via {string.Join(" ", Enumerable.Reverse(path.nodes).Select(n => nodes.IndexOf(n)))}";
				Console.WriteLine($"  {i}-{j}: connected {manager.HasConnection(nodes[i], nodes[j])}, {route}");
			}
		}
	}
}
