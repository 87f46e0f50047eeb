// Stand-in for the renderer: the screen darkening shown while the game is paused or changing scene; it only holds whether a scene change is under way.
namespace SeltaVel.Ui.Special.Darkening
{
	public class PauseDarkeningGui
	{
		public static PauseDarkeningGui Instance { get; } = new PauseDarkeningGui();

		public bool SceneChanging { get; private set; }

		public void SetSceneChange()
		{
			SceneChanging = true;
		}

		public void EndSceneChange()
		{
			SceneChanging = false;
		}
	}
}
