using System;
using System.Linq;
using SeltaVel.Ui.Displayer;

namespace Example
{
	/// <summary>
	/// The screen commands' part: prints the open windows, then acts on them as the arguments ask,
	/// in order, printing them again after each action.
	/// --press "text" clicks, --press-right "text" right-clicks, --set "text" value types a value,
	/// --tab "name" switches tab.
	/// </summary>
	public static class Screens
	{
		public static void Show(string[] args)
		{
			Print();
			for (int i = 0; i < args.Length; i++)
			{
				var open = GuiDisplayer.GetSingleton().OpenUis.ToList();
				string action = args[i];
				bool done;
				if (action == "--press" || action == "--press-right")
					done = open.Any(ui => ui.Press(args[++i], action == "--press-right"));
				else if (action == "--set")
				{
					string text = args[++i], value = args[++i];
					done = open.Any(ui => ui.Set(text, value));
					action += " " + text;
				}
				else if (action == "--tab")
					done = open.Any(ui => ui.SelectTab(args[++i]));
				else
					continue;

				Console.WriteLine();
				Console.WriteLine($"{action} \"{args[i]}\"{(done ? "" : ": no such element")}");
				Print();
			}
		}

		public static void Print()
		{
			foreach (var ui in GuiDisplayer.GetSingleton().OpenUis.ToList()) Console.WriteLine(ui.ToText());
		}
	}
}
