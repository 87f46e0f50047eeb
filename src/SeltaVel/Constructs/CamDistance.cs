namespace SeltaVel.Constructs
{
	/// <summary>
	/// How far the camera is from a construct, and how far off the view direction it lies; meshes
	/// weigh their redraws by these.
	/// </summary>
	public class CamDistance
	{
		public float Distance { get; set; }

		public float Angle { get; set; }
	}
}
