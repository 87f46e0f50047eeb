/*
 * Three steps of a mode change, called by ModeChangerBase in order.
 */
namespace SeltaVel.Common.Modes
{
	public abstract class ModeChangeSequence
	{
		public abstract void PriorToChange();

		public abstract void AwakeFromChange();

		public abstract void StartFromChange();
	}
}
