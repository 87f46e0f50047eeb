/*
 * Registers one change listener per group spec before "--", ticks once, optionally removes one
 * listener, then for each step after "--" raises the listed changes and ticks a 0.5 s frame,
 * printing which listeners were told. The told counter is shared by every listener's callback and
 * the tick action, which resets it per frame to report frames where no listener was told.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example.Host;
using SeltaVel.Common.ChangeEvents;
using SeltaVel.Common.ChangeEvents.Listeners;

namespace Example.Commands
{
	public static class ChangeEventsCommands
	{
		[Command("change-events", "<group>[:second|:delayed] ... -- <Type[+Type]@group|Type@all,...|.> ... [--remove n]: the change types each listener is told of at each Perform; a frame of 0.5 s per step, a delayed listener is ready once a second")]
		public static void ChangeEvents(string[] args)
		{
			var a = new Args(args);
			string removed = a.Option("--remove");
			// Args leaves "--" among the positional arguments; with no "--", every argument is a
			// listener spec and there are no steps.
			int split = a.Positional.IndexOf("--");
			if (split < 0) split = a.Positional.Count;
			var construct = new HostConstruct().Build();
			var events = construct.Module<IChangeEventsRestricted>();
			var listeners = new List<IBlockGroupChangeListener>();
			int told = 0;
			foreach (string spec in a.Positional.Take(split))
			{
				string[] p = spec.Split(':');
				int group = int.Parse(p[0]);
				// With no suffix the kind is "first"; only "second" and "delayed" change what is
				// built or how it is added.
				string kind = p.ElementAtOrDefault(1) ?? "first";
				string name = $"listener {listeners.Count} (group {group}, {kind})";
				Func<ChangeType, ChangeEffect> fn = type =>
				{
					told++;
					Console.WriteLine($"  {name} told {type}");
					return ChangeEffect.CompletelyUpToDate;
				};
				// A delayed listener is built with 0 and 1 as its last two arguments; every other
				// kind is a plain BlockGroupChangeListener.
				var listener = kind == "delayed" ? new BlockGroupChangeListenerWithDelayAndUpdatePeriod(name, fn, group, 0f, 1f) : (IBlockGroupChangeListener) new BlockGroupChangeListener(name, fn, group);
				events.AddListener(listener, kind == "second");
				listeners.Add(listener);
			}

			int frame = 0;
			Action<string> tick = what =>
			{
				// The counter is incremented before printing, so the first frame is frame 1.
				Console.WriteLine($"frame {++frame}, after {what}:");
				told = 0;
				HostGame.Tick(0.5f, construct);
				if (told == 0) Console.WriteLine("  no listener told");
			};
			// One frame is run before any change is raised, so adding the listeners is observed on
			// its own.
			tick("adding the listeners");
			if (removed != null)
			{
				// The index counts specs in order from 0; an index past the end throws.
				var listener = listeners[int.Parse(removed)];
				Console.WriteLine($"RemoveListener({listener.ReferenceObject}): {events.RemoveListener(listener.ReferenceObject, listener.BlockGroup)}");
			}

			foreach (string step in a.Positional.Skip(split + 1))
			{
				var made = new List<string>();
				// A step of "." raises nothing but still runs a frame.
				foreach (string change in step.Split(',').Where(c => c != "."))
				{
					string[] p = change.Split('@');
					// "Type+Type" becomes "Type,Type", which Enum.Parse combines into one flags
					// value.
					var type = Enum.Parse<ChangeType>(p[0].Replace('+', ','));
					// "@all" calls ChangeMadeToAll; any other text after '@' is parsed as a group
					// number.
					if (p[1] == "all")
						events.ChangeMadeToAll(type);
					else
						events.ChangeMade(type, int.Parse(p[1]));
					made.Add(p[1] == "all" ? $"ChangeMadeToAll({type})" : $"ChangeMade({type}, {p[1]})");
				}

				tick(made.Count == 0 ? "no change" : string.Join(", ", made));
			}

			construct.Destroy();
		}
	}
}
