namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A tab about one subject, the focus.
	/// </summary>
	public abstract class SuperScreen<T> : SuperScreen
	{
		protected T _focus;

		protected SuperScreen(ConsoleWindow window, T focus) : base(window)
		{
			_focus = focus;
		}
	}
}
