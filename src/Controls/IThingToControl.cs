/*
 * Declares a controllable thing: whether it is destroyed and its player control type. It has one
 * call per input: stop, raise or lower each of the three drives, pitch, roll or yaw each way, and
 * lettered actions A to E.
 */
using SeltaVel.Core.Enumerations;

namespace SeltaVel.Common.Controls
{
	public interface IThingToControl
	{
		bool Destroyed { get; }

		ControlSetChoice PlayerControlType { get; }

		void StopPrimary();

		void StopSecondary();

		void StopTertiary();

		void NoseUp();

		void NoseDown();

		void LeftRoll();

		void RightRoll();

		void YawLeft();

		void YawRight();

		void IncreasePrimary();

		void E();

		void DecreasePrimary();

		void IncreaseSecondary();

		void DecreaseSecondary();

		void IncreaseTertiary();

		void DecreaseTertiary();

		void A();

		void B();

		void C();

		void D();
	}
}
