/*
 * Builds a host construct and registers one moving part per positional spec with its moving parts
 * module. It then ticks the construct, printing how the parts were grouped onto axes and each
 * axis's angle per tick. With --change, one part's reference and value are reset and the same
 * number of ticks is run again on the same construct, so the second run continues from where the
 * first ended.
 */
using System;
using System.Linq;
using Example.Host;
using SeltaVel.Common.MovingParts;
using SeltaVel.Common.MovingParts.Axes;
using SeltaVel.Common.MovingParts.Axes.Parts;
using SeltaVel.Core.Returns;
using SeltaVel.Core.Types;
using SeltaVel.Modding;

namespace Example.Commands
{
	public static class MovingPartCommands
	{
		[Command("moving-parts", "<x,y,z:x|y|z:speed=S|angle=A:material ...> [--ticks n] [--dt s] [--change i:speed=S|angle=A]: the axes the parts are grouped on, and each axis's angle after the ticks (again after the change)")]
		public static void MovingParts(string[] args)
		{
			var a = new Args(args);
			int ticks = int.Parse(a.Option("--ticks", "3"));
			float dt = Args.F(a.Option("--dt", "0.1"));
			string change = a.Option("--change");
			var construct = new HostConstruct().Build();
			var module = construct.Module<IMovingParts>();
			var parts = a.Positional.Select(spec =>
			{
				// A spec such as "1,0,0:y:speed=30:m" splits into position, axis letter, motion
				// and material. The letter's index in "xyz" sets that component of a zero vector
				// to 1, so y gives (0,1,0).
				var p = spec.Split(':');
				var axis = Vector3i.zero;
				axis["xyz".IndexOf(p[1])] = 1;
				var part = new MovingPart {PositionWhichAxisRunsThrough = (Vector3i) Args.V(p[0]), AxisOfRotation = axis, Speed = new Value(), Angle = new Value()};
				Set(part, p[2]);
				// The part's renderable supplies the material, and its runtime id is what the axis
				// printout later looks up.
				part.Renderable = new HostBlock(Args.V(p[0])).WithMesh(24, p[3]);
				part.MaterialRuntimeId = ((HostBlock) part.Renderable).Material.ComponentId.RuntimeId;
				module.RegisterMovingPart(part);
				return part;
			}).ToList();
			Run(construct, parts, ticks, dt);
			if (change == null) return;
			// For example, "0:angle=45" picks part 0 by its position in the arguments and switches
			// it to angle reference at 45.
			Set(parts[int.Parse(change.Split(':')[0])], change.Split(':')[1]);
			Console.WriteLine($"part {change.Split(':')[0]} set to {change.Split(':')[1]}");
			Run(construct, parts, ticks, dt);
		}

		/// <summary>
		/// Any motion not starting with "angle" is treated as speed. The number after '=' is
		/// written into the Value object behind Angle or Speed, which the cast below relies on.
		/// </summary>
		private static void Set(MovingPart part, string motion)
		{
			part.Reference = motion.StartsWith("angle") ? MovingPartReference.Angle : MovingPartReference.Speed;
			((Value) (motion.StartsWith("angle") ? part.Angle : part.Speed)).Float = Args.F(motion.Split('=')[1]);
		}

		private static void Run(HostConstruct construct, System.Collections.Generic.List<MovingPart> parts, int ticks, float dt)
		{
			for (int t = 1; t <= ticks; t++)
			{
				HostGame.Tick(dt, construct);
				// The axes are re-read after every tick, and Distinct leaves one entry per
				// distinct axis, numbered by first appearance in part order.
				var axes = parts.Select(p => p.Axis).Distinct().ToList();
				// The axis layout prints only on the first tick; later ticks print angles alone.
				if (t == 1)
					foreach (MovingPartAxis axis in axes)
						Console.WriteLine($"axis {axes.IndexOf(axis)}: through {axis.Origin} along {axis.AxisOfRotation}, material {Configured.i.Materials.FindUsingTheRuntimeId(axis.MaterialRuntimeId).Material.name}, {axis.Reference} "
							+ $"{(axis.Reference == MovingPartReference.Speed ? axis.Speed : axis.Angle)}: parts {string.Join(" ", axis.MovingParts.Select(p => parts.IndexOf((MovingPart) p)))}");
				// Speed-mode axes report RotationAngleWhenInSpeedMode, while angle-mode axes
				// report their Angle.
				Console.WriteLine($"tick {t}: " + string.Join(", ", axes.Select(x => $"axis {axes.IndexOf(x)} at {(x.Reference == MovingPartReference.Speed ? x.RotationAngleWhenInSpeedMode : x.Angle)} degrees")));
			}
		}

		/// <summary>
		/// A settable float source, so that Set can change a part's speed or angle after the part
		/// is registered.
		/// </summary>
		private class Value : IFloatReturn
		{
			public float Float { get; set; }
		}
	}
}
