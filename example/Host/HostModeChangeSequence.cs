using System;
using SeltaVel.Common.Modes;
using SeltaVel.Ui.Special.Darkening;

namespace Example.Host
{
	/// <summary>
	/// The game's change into a new mode: each phase says that it ran, and the phase named in Fail
	/// throws.
	/// </summary>
	public class HostModeChangeSequence : ModeChangeSequence
	{
		public string Fail;

		public override void PriorToChange() => Phase("PriorToChange");

		public override void AwakeFromChange() => Phase("AwakeFromChange");

		public override void StartFromChange() => Phase("StartFromChange");

		private void Phase(string name)
		{
			Console.WriteLine($"{name} (scene change screen shown: {PauseDarkeningGui.Instance.SceneChanging})");
			if (Fail != null && name.StartsWith(Fail, StringComparison.OrdinalIgnoreCase)) throw new InvalidOperationException($"{name} failed");
		}
	}
}
