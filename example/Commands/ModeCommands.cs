/*
 * Runs one mode change through a host sequence in which the phase named by --fail throws, and
 * echoes any scene change events raised during it. It then prints the changer's state and the
 * darkening screen's state.
 */
using System;
using Example.Host;
using SeltaVel.Common.Modes;
using SeltaVel.Core.Timing;
using SeltaVel.Ui.Special.Darkening;

namespace Example.Commands
{
	public static class ModeCommands
	{
		[Command("mode-change", "[--fail prior|awake|start]: the phases of a game mode change in order, and the log line of a phase that throws")]
		public static void ModeChange(string[] args)
		{
			var a = new Args(args);
			var changer = new ModeChangerBase();
			var sequence = new HostModeChangeSequence {Fail = a.Option("--fail")};
			Action sceneChange = () => Console.WriteLine("GameEvents.SceneChange raised");
			// The handler is unregistered right after the change, so it prints only events raised
			// during InitiateChangeSequence.
			GameEvents.SceneChange.RegWithEvent(sceneChange);
			changer.InitiateChangeSequence(sequence);
			GameEvents.SceneChange.UnregWithEvent(sceneChange);
			Console.WriteLine($"after the change: IsChanging {changer.IsChanging}, scene change screen shown: {PauseDarkeningGui.Instance.SceneChanging}");
		}
	}
}
