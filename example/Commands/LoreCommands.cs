/*
 * Builds a two-block construct that holds annotations parsed from colon-separated text. Lore
 * prints and draws them, optionally again after removing one or after toggling annotations. The ui
 * commands open the annotation list screen or a single annotation's editor, then play the given
 * presses through Screens.Show. Print swaps in its own camera, ticks the game until the frame
 * counter reaches 2, and marks the nearest annotation as closest for that frame. After drawing, it
 * restores the camera and clears the draw record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example.Host;
using SeltaVel.Common.Lore;
using SeltaVel.Core.Constants;
using SeltaVel.Core.Timing;
using SeltaVel.Ui.Displayer;
using UnityEngine;

namespace Example.Commands
{
	public static class LoreCommands
	{
		private const string Form = "\"x,y,z:comment[:label,text,line colours[:flags+...[:disabling[:label type]]]]\"...";

		[Command("lore", Form + " [--remove <n>] [--toggle]: the annotations a construct holds, their colours and flags, and the labels and lines drawn; --remove takes annotation n away, --toggle turns annotations off")]
		public static void Lore(string[] args)
		{
			var a = new Args(args);
			string remove = a.Option("--remove");
			bool toggle = a.Flag("--toggle");
			var construct = Construct(a.Positional);
			var module = construct.Module<ILore>();
			Print(construct, module);
			if (remove != null)
			{
				// --remove counts from 1, matching the #n numbers Print shows, so "--remove 1"
				// takes Packages[0].
				module.Remove(module.Lore.Packages[int.Parse(remove) - 1]);
				Console.WriteLine($"after Remove(#{remove}):");
				Print(construct, module);
			}

			if (toggle)
			{
				module.ToggleLore();
				Console.WriteLine("after ToggleLore:");
				Print(construct, module);
			}
		}

		[Command("ui lore", Form + " [--press \"Add new annotation\"] [--press \"#n\"]...: the construct's annotation screen")]
		public static void UiLore(string[] args)
		{
			GuiDisplayer.GetSingleton().CloseAllUis();
			var a = new Args(args);
			// Positionals before the first "--" option are annotations; that option and everything
			// after it go to the screen as presses.
			var construct = Construct(a.Positional.TakeWhile(s => !s.StartsWith("--")).ToList());
			new LoreUiConsole(null, construct.Module<ILore>()).ActivateGui();
			Screens.Show(a.Positional.SkipWhile(s => !s.StartsWith("--")).ToArray());
			Console.WriteLine($"annotations held: {construct.Module<ILore>().Lore.Packages.Count}");
		}

		[Command("ui lore-single", "\"x,y,z:comment...\" [--set \"<text>\" value]...: the editor of one annotation of a construct, then the annotation")]
		public static void UiLoreSingle(string[] args)
		{
			GuiDisplayer.GetSingleton().CloseAllUis();
			// Only the first argument is read as an annotation, and the editor opens on
			// Packages[0], so that argument must be given.
			var construct = Construct(args.Take(1).ToList());
			var module = construct.Module<ILore>();
			var lore = module.Lore.Packages[0];
			new SingleLoreUi(lore, module.MinSize, module.MaxSize).ActivateGui();
			Screens.Show(args.Skip(1).ToArray());
			Console.WriteLine(Describe(lore));
		}

		/// <summary>
		/// A construct with blocks at (-3,0,-5) and (3,4,5), holding the annotations given.
		/// </summary>
		private static HostConstruct Construct(List<string> annotations)
		{
			var construct = new HostConstruct().Build(new[] {new HostBlock(new Vector3(-3, 0, -5)), new HostBlock(new Vector3(3, 4, 5))});
			var module = construct.Module<ILore>();
			foreach (string annotation in annotations)
			{
				// Every field after the position is optional; a field left out keeps the value the
				// new package already has.
				string[] p = annotation.Split(':');
				var lore = module.Lore.NewPackage(new Lore());
				var position = Args.V(p[0]);
				lore.X.Us = position.x;
				lore.Y.Us = position.y;
				lore.Z.Us = position.z;
				if (p.Length > 1) lore.Comment.Us = p[1];
				// Names are matched without regard to case; one name sets only the label, two set
				// label and text.
				var colours = p.Length > 2 ? p[2].Split(',').Select(Parse<ColorCoding>).ToArray() : new ColorCoding[0];
				if (colours.Length > 0) lore.LabelColor.Us = colours[0];
				if (colours.Length > 1) lore.TextColor.Us = colours[1];
				if (colours.Length > 2) lore.LineColor.Us = colours[2];
				// Passes the current flags XOR the requested ones, the bits that differ; for
				// example, current A|B and requested B|C pass A|C.
				if (p.Length > 3) lore.VisibilityOptions.Toggle(lore.VisibilityOptions.Us ^ p[3].Split('+').Select(Parse<VisibilityFlags>).Aggregate((x, y) => x | y));
				if (p.Length > 4) lore.DisablingMode.Us = Parse<DisableMode>(p[4]);
				if (p.Length > 5) lore.LabelVariation.Us = Parse<LabelType>(p[5]);
			}

			return construct;
		}

		/// <summary>
		/// The true argument makes enum names case-insensitive, so "red" and "Red" parse alike.
		/// </summary>
		private static T Parse<T>(string s) where T : struct => Enum.Parse<T>(s, true);

		private static string Describe(Lore lore)
		{
			// Only these three flags are reported; any others a package holds are not shown.
			var flags = new[] {VisibilityFlags.OutsideOfBuildMode, VisibilityFlags.AllTeams, VisibilityFlags.Always};
			return $"at ({lore.X.Us}, {lore.Y.Us}, {lore.Z.Us}) \"{lore.Comment.Us}\": label {lore.LabelColor.Us} {lore.LabelColor.TheColor}, text {lore.TextColor.Us} {lore.TextColor.TheColor}, line {lore.LineColor.Us} {lore.LineColor.TheColor}; "
				+ $"label {lore.LabelVariation.Us} at distance {lore.LabelDistance.Us}; disabling {lore.DisablingMode.Us}; visible: {string.Join(", ", flags.Select(f => $"{f} {lore.VisibilityOptions.CheckFlag(f)}"))}";
		}

		/// <summary>
		/// Prints the annotations, then draws them as the game does each frame while annotations are
		/// allowed, in a frame after the first two: the one nearest the camera is the closest, each label stands LabelDistance above
		/// its point, and the camera looks forward from 40 m behind the construct.
		/// </summary>
		private static void Print(HostConstruct construct, ILore module)
		{
			var packages = module.Lore.Packages;
			Console.WriteLine($"annotations held: {packages.Count}, AllowLore {module.AllowLore}");
			for (int i = 0; i < packages.Count; i++) Console.WriteLine($"  #{i + 1} {Describe(packages[i])}");
			// Returning before the camera swap leaves nothing to restore.
			if (!module.AllowLore || packages.Count == 0) return;
			var camData = Get.CamData;
			var main = camData.Main;
			camData.Main = new GameObject("camera").AddComponent<Camera>();
			camData.Main.transform.position = new Vector3(0, 0, -40);
			// The do-while ticks at least once, 0.02 s each time, until the update frame counter
			// reaches 2.
			do HostGame.Tick(0.02f, construct);
			while (GameTimer.Instance.FrameCounterUpdate < 2);
			DrawRecord.Clear();
			try
			{
				var drawing = new LoreDrawing();
				// Turns an annotation's construct-local coordinates into a world point through the
				// construct.
				Vector3 Point(Lore l) => construct.SafeLocalToGlobal(new Vector3(l.X.Us, l.Y.Us, l.Z.Us));
				var closest = packages.OrderBy(l => (Point(l) - camData.Main.transform.position).magnitude).First();
				// Only the nearest annotation is stamped with this frame's number; OrderBy keeps
				// list order for equal distances, so a tie goes to the earlier package.
				closest.IsClosestFrame = GameTimer.Instance.FrameCounterUpdate;
				foreach (var lore in packages)
				{
					lore.Alpha = 1;
					Vector3 point = Point(lore), label = point + Vector3.up * lore.LabelDistance.Us;
					Vector2 screen = camData.CameraTransformer.GameToScreen(label, out bool onScreen, false);
					// The screen y is flipped against Screen.height before drawing; for example, y
					// 100 on a 1080-high screen becomes 980.
					drawing.Draw(lore, point, new Vector2(screen.x, Screen.height - screen.y), label);
					drawing.DrawUpdate(lore, label, point);
				}

				Console.WriteLine("drawn:");
				// Newlines are escaped so each recorded line prints on one output line.
				foreach (string line in DrawRecord.Lines) Console.WriteLine("  " + line.Replace("\n", "\\n"));
			}
			finally
			{
				// Runs even if drawing throws, so the previous camera always returns and no drawn
				// lines carry over.
				camData.Main = main;
				DrawRecord.Clear();
			}
		}
	}
}
