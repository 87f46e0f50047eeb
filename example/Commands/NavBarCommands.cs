/*
 * Prints what two pieces of UI code draw or load. navbar temporarily sets the profile's field of
 * view, turns a new camera to the heading, has NavigationBar draw its compass and the given
 * objects, and prints the recorded draw lines. icons prints the texture obtained for each Icon
 * value and for each public static loader field of IconFinder, optionally filtered by name.
 */
using System;
using System.Linq;
using System.Reflection;
using AssetLoading;
using SeltaVel.Common.NavBar;
using SeltaVel.Core.ResourceAccess;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace Example.Commands
{
	public static class NavBarCommands
	{
		[Command("navbar", "<heading> <fov> [<name>@x,y,z ...]: the compass labels and the labels of the objects NavigationBar draws for a camera at the origin, as recorded")]
		public static void NavBar(string[] args)
		{
			var a = new Args(args);
			float heading = Args.F(a.Positional.ElementAtOrDefault(0) ?? "0");
			var options = ProfileManager.Instance.GetModule<MViewAndControl>();
			// The profile option is shared state, so the old value is saved here and restored at
			// the end.
			float old = options.Fov;
			options.Fov = Args.F(a.Positional.ElementAtOrDefault(1) ?? "60");
			var camera = new GameObject("camera").transform;
			camera.rotation = Quaternion.Euler(0, heading, 0);
			var objects = a.Positional.Skip(2).Select(o => o.Split('@')).ToList();
			Color[] colors = {Color.red, Color.green, Color.blue, Color.yellow};
			// Cleared before drawing so only this bar's lines print, and cleared again afterwards
			// so none are left behind.
			DrawRecord.Clear();
			var bar = new NavigationBar();
			bar.DrawNavBar(camera);
			// Colours cycle by argument index, so the fifth object (index 4) gets red again.
			bar.DrawObjects(camera, objects, o => Args.V(o[1]), o => o[0], o => colors[objects.IndexOf(o) % colors.Length]);
			Console.WriteLine($"heading {heading}, field of view {options.Fov}, screen width {Screen.width}:");
			foreach (string line in DrawRecord.Lines) Console.WriteLine("  " + line);
			DrawRecord.Clear();
			options.Fov = old;
		}

		[Command("icons", "[name ...]: the icons IconFinder finds (GetIcon for each Icon, then its key icons), as blank placeholders with their names; only those named, if any")]
		public static void Icons(string[] args)
		{
			var a = new Args(args);
			// With no names given, every icon and every field is printed.
			Func<string, bool> wanted = name => a.Positional.Count == 0 || a.Positional.Contains(name);
			var finder = new IconFinder();
			foreach (Icon icon in Enum.GetValues<Icon>().Where(i => wanted(i.ToString())))
				Print($"GetIcon({icon})", finder.GetIcon(icon));
			foreach (var field in typeof(IconFinder).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => wanted(f.Name)))
				Print(field.Name, ((TexLoader) field.GetValue(null)).Get());
		}

		private static void Print(string name, Texture2D texture)
		{
			// A null texture prints as "none".
			Console.WriteLine($"{name}: {(texture == null ? "none" : $"\"{texture.name}\" {texture.width}x{texture.height}")}");
		}
	}
}
