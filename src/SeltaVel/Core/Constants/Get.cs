namespace SeltaVel.Core.Constants
{
	/// <summary>
	/// Values of the running game, set by the host.
	/// </summary>
	public class Get
	{
		public static bool IsUnitTesting;

		public static bool IsInGame = true;

		public static CameraData CamData = new CameraData();

		public static CameraData SecondCamData = new CameraData();
	}
}
