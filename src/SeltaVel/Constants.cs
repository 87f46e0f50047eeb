namespace SeltaVel
{
	/// <summary>
	/// The game's constants, reached as Constants.Get from anywhere under SeltaVel.
	/// </summary>
	public static class Constants
	{
		public class Get : Core.Constants.Get
		{
		}
	}
}
