/*
 * Accumulates drive requests in two channels, standard and important, each clamped to [-1, 1].
 * SetLastDrive latches their clamped sum into LastDrive and clears both channels, so requests
 * gather between SetLastDrive calls.
 */
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;

public class PropulsionRequestCounter
{
	private float _importantDrive;

	private float _standardDrive;

	public float DriveSoFar => Clamping.Clamp(_standardDrive + _importantDrive, -1f, 1f);

	public float LastDrive { get; private set; }

	public void AddRequest(float val, PropulsionRequestType type = PropulsionRequestType.Standard)
	{
		if (float.IsNaN(val))
		{
			AdvLogger.LogError("A nan was added to the PropulsionRequestCounter");
			return;
		}
		if (val == float.PositiveInfinity)
		{
			AdvLogger.LogError("A positive infinity was added to the PropulsionRequestCounter", LogOptions.ErrorPopUp);
			// Replaced by ±100 so the clamp below saturates the channel instead of storing
			// infinity.
			val = 100f;
		}
		else if (val == float.NegativeInfinity)
		{
			AdvLogger.LogError("A negative infinity was added to the PropulsionRequestCounter", LogOptions.ErrorPopUp);
			val = -100f;
		}
		if (type == PropulsionRequestType.Standard)
		{
			_standardDrive += val;
			_standardDrive = Clamping.Clamp(_standardDrive, -1f, 1f);
		}
		else
		{
			_importantDrive += val;
			_importantDrive = Clamping.Clamp(_importantDrive, -1f, 1f);
		}
	}

	public void SetLastDrive()
	{
		// Example: standard 1 plus important -0.5 gives 0.5.
		LastDrive = Clamping.Clamp(_standardDrive + _importantDrive, -1f, 1f);
		_standardDrive = 0f;
		_importantDrive = 0f;
	}
}
