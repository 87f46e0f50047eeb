using System;
using System.Collections.Generic;
using System.Globalization;
using SeltaVel.Ui.Consoles.Interpretters;
using UnityEngine;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// One pass over a console's windows that writes them as text instead of drawing them. Each
	/// element that can be pressed or set is numbered (#1, #2, ...) in the order written. GUI calls
	/// recorded while a segment draws are moved into the text in call order. A pass may carry one
	/// click, by number, for a button drawn through the GUI.
	/// </summary>
	public class TextFrame
	{
		private readonly List<string> _texts = new List<string>();
		private readonly List<Interpretter> _elements = new List<Interpretter>();
		private readonly int _click;
		private int _drawn;

		public TextFrame(int click, bool right)
		{
			_click = click;
			Right = right;
		}

		/// <summary>
		/// The pass being written, or null outside a pass.
		/// </summary>
		public static TextFrame Current { get; private set; }

		public List<string> Lines { get; } = new List<string>();

		/// <summary>
		/// Whether the click this pass carries is a right click.
		/// </summary>
		public bool Right { get; }

		public void Begin()
		{
			Current = this;
			_drawn = DrawRecord.Lines.Count;
		}

		public void End()
		{
			Flush();
			Current = null;
		}

		public void Write(string line)
		{
			Flush();
			Lines.Add(line);
		}

		/// <summary>
		/// Moves the GUI calls recorded since the last flush into the text.
		/// </summary>
		public void Flush()
		{
			List<string> drawn = DrawRecord.Lines;
			if (drawn.Count <= _drawn)
				return;
			Lines.AddRange(drawn.GetRange(_drawn, drawn.Count - _drawn));
			drawn.RemoveRange(_drawn, drawn.Count - _drawn);
		}

		/// <summary>
		/// Writes an element that can be pressed or set: "#n [kind] text detail". A null element
		/// is a button drawn through the GUI; the return says whether this pass clicks it.
		/// </summary>
		public bool Element(Interpretter element, string kind, string text, string detail = "")
		{
			_elements.Add(element);
			_texts.Add(text);
			Write("#" + _elements.Count + " [" + kind + "] " + text + detail);
			return _elements.Count == _click;
		}

		/// <summary>
		/// The number of the element that "#n", the text or a key names, or 0.
		/// </summary>
		public int Find(string text)
		{
			if (text.StartsWith("#") && int.TryParse(text.Substring(1), out int n))
				return n >= 1 && n <= _elements.Count ? n : 0;
			int index = Match(_texts, text);
			return (index >= 0 ? index : _elements.FindIndex(e => e != null && Array.IndexOf(e.Keys, text.Trim()) >= 0)) + 1;
		}

		public Interpretter ElementAt(int number) => _elements[number - 1];

		/// <summary>
		/// The index of the first text equal to the given one, else of the first that starts with
		/// it, ignoring case and outer spaces; -1 if none.
		/// </summary>
		public static int Match(IList<string> texts, string text)
		{
			text = text.Trim();
			for (int i = 0; i < texts.Count; i++)
				if (string.Equals((texts[i] ?? "").Trim(), text, StringComparison.OrdinalIgnoreCase))
					return i;
			for (int i = 0; i < texts.Count; i++)
				if (text.Length > 0 && (texts[i] ?? "").Trim().StartsWith(text, StringComparison.OrdinalIgnoreCase))
					return i;
			return -1;
		}

		public static string Number(float value) => value.ToString(CultureInfo.InvariantCulture);

		public static bool TryNumber(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}
}
