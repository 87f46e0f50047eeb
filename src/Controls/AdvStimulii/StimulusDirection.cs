/*
 * Direction of a stimulus: none, positive or negative.
 */
namespace SeltaVel.Common.Controls.AdvStimulii
{
	public enum StimulusDirection
	{
		None,
		Positive,
		Negative
	}
}
