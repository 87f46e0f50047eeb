/*
 * Lists stimulus inputs; numberOfValues comes last, so its value equals the 19 members before it.
 */
namespace SeltaVel.Common.Controls.AdvStimulii
{
	public enum enumStimulus
	{
		none,
		T,
		G,
		Y,
		H,
		U,
		J,
		I,
		K,
		O,
		L,
		up,
		down,
		left,
		right,
		primary,
		secondary,
		tertiary,
		stop,
		numberOfValues
	}
}
