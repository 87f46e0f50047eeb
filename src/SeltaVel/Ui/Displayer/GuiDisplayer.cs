using System.Collections.Generic;
using SeltaVel.Ui.Consoles;

namespace SeltaVel.Ui.Displayer
{
	/// <summary>
	/// Keeps the consoles that are open, in the order they were opened.
	/// </summary>
	public class GuiDisplayer
	{
		private static GuiDisplayer _instance;

		public static GuiDisplayer GetSingleton() => _instance ??= new GuiDisplayer();

		public List<ConsoleUi> OpenUis { get; } = new List<ConsoleUi>();

		public EventWrapper EventWrapper { get; } = new EventWrapper();

		public void CloseAllUis()
		{
			OpenUis.Clear();
		}
	}
}
