using System.Collections.Generic;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Displayer.Types;
using UnityEngine;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// One window of a console: a single screen, or tabs of which one is shown.
	/// </summary>
	public class ConsoleWindow
	{
		public readonly ConsoleUi _governingUi;
		private readonly ConsoleUiScreen _screen;
		private SuperScreen[] _tabs = new SuperScreen[0];

		public ConsoleWindow(ConsoleUi governingUi, int id, string title, IRectangle rectangle)
		{
			_governingUi = governingUi;
			Id = id;
			Title = title;
			Rectangle = rectangle;
			_screen = new ConsoleUiScreen(this);
		}

		public int Id { get; }

		public string Title { get; }

		public IRectangle Rectangle { get; }

		public bool DisplayTextPrompt { get; set; } = true;

		public int TabIndex { get; set; }

		/// <summary>
		/// The tab shown, or the window's own screen when it has no tabs.
		/// </summary>
		public ConsoleUiScreen Screen => _tabs.Length > 0 ? _tabs[TabIndex] : _screen;

		public void SetMultipleTabs(params SuperScreen[] tabs)
		{
			_tabs = tabs;
			TabIndex = 0;
		}

		/// <summary>
		/// Shows the tab with this name; it is built afresh, as on a click on the tab.
		/// </summary>
		public bool SelectTab(string name)
		{
			List<string> names = new List<string>();
			foreach (SuperScreen tab in _tabs)
				names.Add(tab.Name?.Text);
			int index = TextFrame.Match(names, name);
			if (index < 0)
				return false;
			TabIndex = index;
			_tabs[index].TriggerRebuild();
			return true;
		}

		public void Write(TextFrame frame)
		{
			frame.Write("=== " + Title + " ===");
			if (_tabs.Length > 0)
			{
				List<string> names = new List<string>();
				for (int i = 0; i < _tabs.Length; i++)
					names.Add(i == TabIndex ? "[" + _tabs[i].Name?.Text + "]" : _tabs[i].Name?.Text);
				frame.Write("Tabs: " + string.Join(" | ", names));
			}
			Rect rect = Rectangle?.GetRect() ?? new Rect(0f, 0f, UnityEngine.Screen.width, UnityEngine.Screen.height);
			Screen.Write(frame, new ScreenSegmentDisplayOptions(rect, ConsoleStyles.Instance.Styles));
		}
	}
}
