// Stand-in for sound: the game's music player; there is no music, so allowing it does nothing.
namespace SeltaVel.Effects.MusicManagers
{
	public class AdvMusicPlayer
	{
		private static readonly AdvMusicPlayer _singleton = new AdvMusicPlayer();

		public static AdvMusicPlayer GetSingleton() => _singleton;

		public void AllowMusic()
		{
		}
	}
}
