// Stand-in for sound: the interface sounds; nothing is played, the last sound asked for is kept.
namespace SeltaVel.Core.UiSounds
{
	public class GUISoundManager
	{
		private static GUISoundManager _instance;

		public static GUISoundManager GetSingleton() => _instance ??= new GUISoundManager();

		/// <summary>
		/// The name of the last sound asked for, or null; the host may clear it.
		/// </summary>
		public string LastSound { get; set; }

		public void PlayFailure()
		{
			LastSound = "Failure";
		}

		public void PlayRemoveSound()
		{
			LastSound = "Remove";
		}
	}
}
