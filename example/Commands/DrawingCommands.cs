/*
 * Places each circle given on the command line into a CircleOverlayer and runs it once under a new
 * camera that looks straight down. It then prints, per circle, whether it was skipped as encased
 * or which angle ranges were cut out, followed by every line the draw record captured. The main
 * camera in use before is put back at the end.
 */
using System;
using System.Linq;
using SeltaVel.Core.Constants;
using SeltaVel.Core.Drawing;
using UnityEngine;

namespace Example.Commands
{
	public static class DrawingCommands
	{
		private static readonly Color[] TeamColors = {Color.red, Color.blue, Color.green, Color.yellow};

		[Command("circles", "<x,z,radius,team> ...: the arcs CircleOverlayer draws on the map for the circles, as recorded lines; overlaps of a team are cut out, a circle inside a larger one of its team is skipped")]
		public static void Circles(string[] args)
		{
			var a = new Args(args);
			// Kept so it can be restored at the end, since the new map camera replaces it as
			// Get.CamData.Main for the run.
			var old = Get.CamData.Main;
			var camera = new GameObject("map camera").AddComponent<Camera>();
			// Placed 1000 up and pitched 90 degrees, so it looks straight down on the x-z plane
			// where the circles lie at y 0.
			camera.transform.position = new Vector3(0, 1000, 0);
			camera.transform.rotation = Quaternion.Euler(90, 0, 0);
			Get.CamData.Main = camera;
			var overlayer = new CircleOverlayer();
			foreach (string spec in a.Positional)
			{
				// A spec is "x,z,radius,team", for example "10,5,3,1": centre (10, 0, 5), radius
				// 3, team 1, which gets colour index 1 % 4 = 1, blue.
				float[] p = spec.Split(',').Select(Args.F).ToArray();
				int team = (int) p[3];
				overlayer.Circles.Add(new Circ {P = new Vector3(p[0], 0, p[1]), R = p[2], Team = team, Color = TeamColors[team % TeamColors.Length]});
			}

			// Clearing before Run leaves only this run's lines in the record; clearing after
			// leaves nothing behind for later commands.
			DrawRecord.Clear();
			overlayer.Run(VectorLines.i.Current);
			for (int i = 0; i < overlayer.Circles.Count; i++)
			{
				var c = overlayer.Circles[i];
				// Each cut-out is a vector whose x and y print as start and end angles with at
				// most one decimal.
				string cutOuts = string.Join(", ", c.CutOuts.Select(v => $"{v.x:0.#} to {v.y:0.#} degrees"));
				Console.WriteLine($"circle {i} at {c.P} radius {c.R} team {c.Team}: {(c.Encased ? "inside another, skipped" : "cut out " + (cutOuts == "" ? "nothing" : cutOuts))}");
			}

			Console.WriteLine($"{DrawRecord.Lines.Count} lines drawn:");
			foreach (string line in DrawRecord.Lines) Console.WriteLine("  " + line);
			DrawRecord.Clear();
			Get.CamData.Main = old;
		}
	}
}
