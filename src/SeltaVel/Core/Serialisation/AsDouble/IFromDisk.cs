namespace SeltaVel.Core.Serialisation.AsDouble
{
	/// <summary>
	/// Saved values read in order after a numbered delimiter; a missing value gives the fallback.
	/// </summary>
	public interface IFromDisk
	{
		void FindDelimiterAndSpoolToIt(int delimiter);

		int ElementsToDelimiterIfThereIsOneOrEndOfArrayIfNot(int delimiter);

		float GetNextFloat(int index, float fallback);

		bool GetNextBool(int index, bool fallback);
	}
}
