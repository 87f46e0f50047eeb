using System.Collections.Generic;
using SeltaVel.Ui.Displayer;
using SeltaVel.Ui.Displayer.Types;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A console opened on the screen: its windows, built by BuildInterface when it is activated.
	/// Instead of drawing, it writes itself as text (ToText), and takes a click (Press), a typed
	/// value (Set) or a tab choice (SelectTab) by the text or "#n" number of an element. Each of
	/// these is one frame: a rebuild asked for before it is done first.
	/// </summary>
	public abstract class ConsoleUi
	{
		private readonly List<ConsoleWindow> _windows = new List<ConsoleWindow>();
		private bool _rebuild;

		public GuiSettings GuiSettings { get; } = new GuiSettings();

		public void ActivateGui()
		{
			SetGuiSettings();
			BuildWindows();
			List<ConsoleUi> open = GuiDisplayer.GetSingleton().OpenUis;
			if (!open.Contains(this))
				open.Add(this);
		}

		public virtual void SetGuiSettings()
		{
		}

		public virtual bool StillHasAValidSubject() => true;

		public virtual void LateUpdateWhenActive()
		{
		}

		/// <summary>
		/// Builds the windows again before the next frame.
		/// </summary>
		public void TriggerRebuild()
		{
			_rebuild = true;
		}

		protected abstract ConsoleWindow BuildInterface(string suggestedName = "");

		protected ConsoleWindow NewWindow(int id, string title, IRectangle rectangle = null)
		{
			ConsoleWindow window = new ConsoleWindow(this, id, title, rectangle);
			_windows.Add(window);
			return window;
		}

		public string ToText() => string.Join("\n", Frame(0, false).Lines);

		/// <summary>
		/// Clicks the button or toggle with this text or number; false if there is none.
		/// </summary>
		public bool Press(string text, bool right = false)
		{
			TextFrame frame = Frame(0, false);
			int number = frame.Find(text);
			if (number == 0)
				return false;
			if (frame.ElementAt(number) != null)
				return frame.ElementAt(number).Press(right);
			Frame(number, right);
			return true;
		}

		/// <summary>
		/// Types a value into the slider, text field or drop-down with this text or number.
		/// </summary>
		public bool Set(string text, string value)
		{
			TextFrame frame = Frame(0, false);
			int number = frame.Find(text);
			return number != 0 && frame.ElementAt(number) != null && frame.ElementAt(number).Set(value);
		}

		/// <summary>
		/// Shows the tab with this name in the first window that has one.
		/// </summary>
		public bool SelectTab(string name)
		{
			Frame(0, false);
			foreach (ConsoleWindow window in _windows)
				if (window.SelectTab(name))
					return true;
			return false;
		}

		private TextFrame Frame(int click, bool right)
		{
			if (_rebuild)
			{
				_rebuild = false;
				BuildWindows();
			}
			TextFrame frame = new TextFrame(click, right);
			if (!StillHasAValidSubject())
			{
				GuiDisplayer.GetSingleton().OpenUis.Remove(this);
				frame.Lines.Add("(closed: its subject is gone)");
				return frame;
			}
			LateUpdateWhenActive();
			frame.Begin();
			try
			{
				foreach (ConsoleWindow window in _windows.ToArray())
					window.Write(frame);
			}
			finally
			{
				frame.End();
			}
			return frame;
		}

		/// <summary>
		/// Builds the windows anew, keeping the tab each window showed.
		/// </summary>
		private void BuildWindows()
		{
			List<int> tabs = new List<int>();
			foreach (ConsoleWindow window in _windows)
				tabs.Add(window.TabIndex);
			_windows.Clear();
			BuildInterface();
			for (int i = 0; i < tabs.Count && i < _windows.Count; i++)
				_windows[i].TabIndex = tabs[i];
		}
	}
}
