/*
 * Feeds cleared and filled spaces of chosen obscuration types into a new construct's external
 * access module. It then reads the module's non-public Removals and Additions queues by reflection
 * and prints each queued entry's fields. With --check, it also builds one obscuration check
 * between two points and prints its fields. The construct is destroyed at the end.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Example.Host;
using SeltaVel.Common.ExternalAccess;
using SeltaVel.Core.Types;

namespace Example.Commands
{
	public static class ExternalAccessCommands
	{
		[Command("external-access", "<cleared|filled>@x,y,z@Type+Type ... [--check x,y,z@dx,dy,dz]: the changes the construct's external access queues for space cleared and filled, and an obscuration check")]
		public static void ExternalAccess(string[] args)
		{
			var a = new Args(args);
			string check = a.Option("--check");
			var construct = new HostConstruct().Build();
			var access = construct.Module<IHostExternalAccess>();
			// Each positional is "kind@x,y,z@Type+Type"; any kind other than "cleared" is treated
			// as filled.
			foreach (string[] p in a.Positional.Select(c => c.Split('@')))
			{
				var position = (Vector3i) Args.V(p[1]);
				// Type names joined by + are OR-ed into one flags value, so "A+B" passes A | B in
				// a single call.
				var type = p[2].Split('+').Select(Enum.Parse<ObscurationType>).Aggregate((x, y) => x | y);
				if (p[0] == "cleared")
					access.SpaceCleared(position, type);
				else
					access.SpaceFilled(position, type);
			}

			// The queues are the module's own; nothing in the code reads them yet, so the host looks in.
			foreach (string queue in new[] {"Removals", "Additions"})
			{
				// The field is looked up on this exact generic type, so the module must be that
				// type for GetValue to read it.
				var changes = (IEnumerable) typeof(MainConstructExternalAccess<HostConstruct, HostBlock, HostPart>).GetField(queue, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(access);
				Console.WriteLine($"{queue} queued:");
				foreach (object change in changes) Console.WriteLine($"  {Fields(change)}");
			}

			if (check != null)
			{
				string[] p = check.Split('@');
				// The callback does nothing, so only the check's fields are printed.
				var obscuration = new ObscurationCheck((Vector3i) Args.V(p[0]), (Vector3i) Args.V(p[1]), _ => { });
				Console.WriteLine($"obscuration check: {Fields(obscuration)}");
			}

			construct.Destroy();
		}

		/// <summary>
		/// Lists every instance field, public or not, as "name value", leaving out fields of
		/// delegate type.
		/// </summary>
		private static string Fields(object o)
		{
			return string.Join(", ", o.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(f => !typeof(Delegate).IsAssignableFrom(f.FieldType)).Select(f => $"{f.Name} {f.GetValue(o)}"));
		}
	}
}
