using System;

namespace SeltaVel.Ui.Consoles.Interpretters
{
	/// <summary>
	/// An element of a segment. It writes itself as a line of text, and may take a click or a
	/// typed value.
	/// </summary>
	public abstract class Interpretter
	{
		private Func<bool> _displayCondition;

		public ISizing PrescribedWidth { get; set; }

		public ISizing PrescribedHeight { get; set; }

		public ISizing PrescribedMinWidth { get; set; }

		public ISizing PrescribedMinHeight { get; set; }

		public bool IsDisplayed => _displayCondition == null || _displayCondition();

		/// <summary>
		/// The names the element is known by besides its text.
		/// </summary>
		public virtual string[] Keys => new string[0];

		/// <summary>
		/// The element is written only while the function returns true.
		/// </summary>
		public Interpretter SetConditionalDisplayFunction(Func<bool> fnDisplay)
		{
			_displayCondition = fnDisplay;
			return this;
		}

		public abstract void Write(TextFrame frame);

		/// <summary>
		/// A left or right click; false if the element takes none.
		/// </summary>
		public virtual bool Press(bool right) => false;

		/// <summary>
		/// A typed value; false if the element takes none or the value does not fit.
		/// </summary>
		public virtual bool Set(string value) => false;
	}
}
