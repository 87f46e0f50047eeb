/*
 * Keeps a cut line and a cut mode that decide whether a value is hidden. A changed flag is raised
 * on every set, and HasChanged reads and clears it.
 */
using UnityEngine;

namespace SeltaVel.Constructs.Modules.Main.ChunkControls
{
	public class Limits
	{
		private float _line = 0f;

		private LimitType _limitType = LimitType.Off;

		private bool _changed = false;

		private readonly float _separationBetweenMinAndMax;

		public Limits(float separationBetweenMaxAndMin)
		{
			// Stored as a non-negative value.
			_separationBetweenMinAndMax = Mathf.Abs(separationBetweenMaxAndMin);
		}

		public float Line
		{
			get => _line;
			set
			{
				_line = value;
				_changed = true;
			}
		}

		public LimitType LimitType
		{
			get => _limitType;
			set
			{
				_limitType = value;
				_changed = true;
			}
		}

		/// <summary>
		/// Read-and-clear: a second call returns false until Line or LimitType is set again.
		/// Setting the same value still counts as a change.
		/// </summary>
		public bool HasChanged()
		{
			var changed = _changed;
			_changed = false;
			return changed;
		}

		public bool IsHidden(float x)
		{
			if (LimitType == LimitType.HighCut)
			{
				return x >= Line;
			}

			if (LimitType == LimitType.LowCut)
			{
				return x <= Line;
			}

			return false;
		}
	}
}
