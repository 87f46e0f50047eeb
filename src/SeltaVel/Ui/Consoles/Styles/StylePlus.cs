// Stand-in for the renderer: styled drawing is recorded in DrawRecord instead of drawn.
using SeltaVel.Ui.Elements;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Ui.Consoles.Styles
{
	/// <summary>
	/// A GUI style with one-off tints (cleared after each draw) and a texture. A draw is recorded
	/// as "StylePlus.&lt;call&gt; rect content [style] [background tint] [text tint]". Buttons drawn
	/// while a console writes itself become its numbered elements instead, and report the click
	/// the frame carries; a button without text is named by its tooltip key.
	/// </summary>
	public class StylePlus
	{
		public GUIStyle Style;

		public Color BackgroundTintOnceOff;

		public Color TextTintOnceOff;

		public Texture2D Texture;

		public StylePlus(string name)
		{
			Style = new GUIStyle { name = name };
		}

		public void Rect(Rect rect, GUIContent content)
		{
			Record("StylePlus.Rect " + rect + " " + content);
		}

		public void Rect(Rect rect, string text, string tooltip)
		{
			Rect(rect, new GUIContent(text, tooltip));
		}

		/// <summary>
		/// A button in a rectangle: Left or Right when clicked with that button.
		/// </summary>
		public InputType RectButton(Rect rect, string text, string tooltip, IToolTip tip)
		{
			TextFrame frame = TextFrame.Current;
			if (frame == null)
			{
				Record("StylePlus.RectButton " + rect + " " + new GUIContent(text, tooltip));
				return InputType.None;
			}
			BackgroundTintOnceOff = default;
			TextTintOnceOff = default;
			if (!frame.Element(null, "button", string.IsNullOrEmpty(text) ? tooltip : text))
				return InputType.None;
			return frame.Right ? InputType.Right : InputType.Left;
		}

		/// <summary>
		/// A button placed by the layout: Clicked when clicked.
		/// </summary>
		public InputType LayoutButton(string text, string tooltip, params GUILayoutOption[] options)
		{
			TextFrame frame = TextFrame.Current;
			if (frame == null)
			{
				Record("StylePlus.LayoutButton " + new GUIContent(text, tooltip));
				return InputType.None;
			}
			return frame.Element(null, "button", text) ? InputType.Clicked : InputType.None;
		}

		/// <summary>
		/// A label placed by the layout.
		/// </summary>
		public void Layout(string text, string tooltip, params GUILayoutOption[] options)
		{
			Record("StylePlus.Layout " + new GUIContent(text, tooltip));
		}

		private void Record(string call)
		{
			string line = call;
			if (!string.IsNullOrEmpty(Style.name))
				line += " style \"" + Style.name + "\"";
			if (BackgroundTintOnceOff != default)
				line += " background " + BackgroundTintOnceOff;
			if (TextTintOnceOff != default)
				line += " text " + TextTintOnceOff;
			DrawRecord.Lines.Add(line);
			BackgroundTintOnceOff = default;
			TextTintOnceOff = default;
		}
	}
}
