using UnityEngine;

namespace SeltaVel.Core.Widgets
{
	/// <summary>
	/// Carries a preset request and gathers what the preset found. DoIt: write the values;
	/// ResetDefaults: reset first. Each IsDone call counts one value the preset touches, and
	/// whether it already has the wanted value.
	/// </summary>
	public class DoneLatch
	{
		private int _checked;
		private int _done;

		public bool DoIt { get; }

		public bool ResetDefaults { get; }

		public DoneLatch(bool doIt, bool resetDefaults)
		{
			DoIt = doIt;
			ResetDefaults = resetDefaults;
		}

		/// <summary>
		/// False for a query-only latch, so it never resets anything.
		/// </summary>
		public bool CheckFlagDontDoAnything => DoIt;

		/// <summary>
		/// True once the preset has found at least one value to set on this module.
		/// </summary>
		public bool Doable => _checked > 0;

		public bool BothDoableAndToBeDone => Doable && DoIt;

		/// <summary>
		/// The share of touched values that already had the wanted value (0 if none was touched).
		/// </summary>
		public float DoneFraction => _checked == 0 ? 0f : (float)_done / _checked;

		public void IsDone(float now, float target)
		{
			_checked++;
			if (now == target)
				_done++;
		}

		/// <summary>
		/// White when nothing of the preset is in place, shading to green when all of it is.
		/// </summary>
		public Color GetDoneFractionColor()
		{
			return Color.Lerp(Color.white, Color.green, DoneFraction);
		}
	}
}
