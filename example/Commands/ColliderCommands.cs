/*
 * Builds a construct from block specs and prints the colliders grown from them, their boxes with
 * colours and their low-detail chunks. With --recolour or --remove it changes a block and runs a
 * few ticks, printing the draw record and colliders after each. It then extends a DummyBigCollider
 * side by side and puts it through the collider handler's add, enable, layer and remove.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Colliders;
using SeltaVel.Core.Pooling;
using SeltaVel.Core.Types;
using SeltaVel.Core.Unity;
using UnityEngine;

namespace Example.Commands
{
	public static class ColliderCommands
	{
		[Command("colliders", "<x,y,z:colour ...> [--recolour x,y,z:colour] [--remove x,y,z] [--ticks n] [--dummy x,y,z:right,up,...]: the colliders grown from the blocks, their low-detail boxes and chunks, the chunk rebuilt after the change; a dummy collider and the collider handler")]
		public static void Colliders(string[] args)
		{
			var a = new Args(args);
			// The dummy collider defaults to the origin, extended right and then up.
			string recolour = a.Option("--recolour"), removed = a.Option("--remove"), dummySpec = a.Option("--dummy", "0,0,0:right,up");
			int ticks = int.Parse(a.Option("--ticks", "3"));
			var construct = new HostConstruct().Build(a.Positional.Select(MeshCommands.Block));
			var colliders = (HostColliders) construct.Module<IColliders>();
			// Low levels of detail are turned on before the first print.
			construct.Module<ILowLods>().SetLodEnabled(true);
			Print(colliders);
			var pool = Pooler.GetPool<DynamicColliderPool>();
			Console.WriteLine($"collider pool: {pool.PoolSize} slots, {pool.takenOut} taken out");
			// Ticks are only run when a block was recoloured or removed.
			if (recolour != null || removed != null)
			{
				if (recolour != null)
				{
					HostBlock block = construct.BlockAt((Vector3i) Args.V(recolour.Split(':')[0]));
					block.Color = MeshCommands.ColorNamed(recolour.Split(':')[1]);
					// The colliders are told of the recoloured block through BlockChanged.
					colliders.BlockChanged(block);
					Console.WriteLine($"recoloured {block} {recolour.Split(':')[1]}");
				}

				if (removed != null)
				{
					construct.RemoveBlock(construct.BlockAt((Vector3i) Args.V(removed)));
					Console.WriteLine($"removed the block at {removed}; collider pool: {pool.takenOut} taken out");
				}

				for (int t = 1; t <= ticks; t++)
				{
					// The record is cleared each tick, so each printed line holds only that tick's
					// draws.
					DrawRecord.Clear();
					HostGame.Tick(0.1f, construct);
					Console.WriteLine($"tick {t}: {string.Join("; ", DrawRecord.Lines)}");
					Print(colliders);
				}
			}

			var dummy = new DummyBigCollider();
			var spec = dummySpec.Split(':');
			// The dummy starts as a single cell at the given position.
			dummy.SetLocalPositionAndScale(Args.V(spec[0]), new Vector3i(1, 1, 1));
			foreach (string side in spec[1].Split(','))
			{
				// A side "right" calls ExtendRight by reflection; a side with no Extend method
				// makes GetMethod return null and the call throws.
				typeof(DummyBigCollider).GetMethod("Extend" + char.ToUpper(side[0]) + side.Substring(1)).Invoke(dummy, null);
				Console.WriteLine($"dummy collider extended {side}: at {dummy.LocalPosition} scale {dummy.LocalScale} volume {dummy.volume}, cells {string.Join(" ", Enumerable.Range(0, dummy.volume).Select(dummy.GetLocalPositionByIndex))}");
			}

			var handler = colliders.ColliderStorage;
			handler.Add(dummy);
			Console.WriteLine($"handler: {handler.Count} colliders, enabled {handler.Enabled}, layer {handler.CurrentLayer}; dummy enabled {dummy.GetEnabled()}");
			// SetEnabled is called twice so both return values are shown.
			Console.WriteLine($"SetEnabled(true): {handler.SetEnabled(true)}; again: {handler.SetEnabled(true)}; colliders enabled {string.Join(" ", handler.ColliderList.Select(c => c.GetEnabled()))}");
			handler.SetLayer((Layers) 8);
			// A BigCollider's layer is read from its GameObject, the dummy's from its Layer
			// property.
			Console.WriteLine($"SetLayer(8): colliders on layers {string.Join(" ", handler.ColliderList.Select(c => c is BigCollider b ? b.gameObject.layer : (int) ((DummyBigCollider) c).Layer))}");
			handler.Remove(dummy);
			Console.WriteLine($"dummy removed: {handler.Count} colliders");
		}

		private static void Print(HostColliders colliders)
		{
			foreach (IBigCollider c in colliders.ColliderStorage.ColliderList)
				Console.WriteLine($"  collider at {c.LocalPosition} scale {c.LocalScale}, cells {c.GetLocalPositionByIndex(0)} to {c.GetLocalPositionByIndex(c.volume - 1)}: boxes "
					+ string.Join(", ", c.Boxes.Select(b => $"{b.LpStart}-{b.LpEnd} {MeshCommands.ColorName(b.Color)}")));
			// Distinct lists each chunk once, even when it holds boxes of several colliders.
			foreach (var chunk in colliders.ColliderStorage.ColliderList.SelectMany(c => c.Boxes).Select(b => b.Chunk).Distinct())
				Console.WriteLine($"  low-detail chunk: {chunk.BoxCount} boxes of {chunk.BoxCapacity}, dirty {chunk.Dirty}");
		}
	}
}
