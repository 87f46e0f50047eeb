namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The player's view and control settings.
	/// </summary>
	public class MViewAndControl
	{
		/// <summary>
		/// The camera's field of view in degrees.
		/// </summary>
		public float Fov { get; set; } = 60f;
	}
}
