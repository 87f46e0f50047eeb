/*
 * Lists control requests as increase and decrease pairs for each axis and drive, then run and
 * lettered controls. NumberOfEntries comes last, so its value equals the 26 members before it.
 */
namespace SeltaVel.Common.Controls.ConstructModules
{
	public enum ControlType
	{
		ThrustForward,
		ThrustBackward,
		StrafeRight,
		StrafeLeft,
		HoverUp,
		HoverDown,
		YawRight,
		YawLeft,
		PitchUp,
		PitchDown,
		RollRight,
		RollLeft,
		PrimaryIncrease,
		PrimaryDecrease,
		SecondaryIncrease,
		SecondaryDecrease,
		TertiaryIncrease,
		TertiaryDecrease,
		PrimaryRun,
		SecondaryRun,
		TertiaryRun,
		A,
		B,
		C,
		D,
		E,
		NumberOfEntries
	}
}
