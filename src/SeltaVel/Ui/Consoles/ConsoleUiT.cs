namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A console about one subject, the focus.
	/// </summary>
	public abstract class ConsoleUi<T> : ConsoleUi
	{
		protected T _focus;

		protected ConsoleUi(T focus)
		{
			_focus = focus;
		}
	}
}
