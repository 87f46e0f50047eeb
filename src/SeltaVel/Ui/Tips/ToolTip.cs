namespace SeltaVel.Ui.Tips
{
	public class ToolTip : IToolTip
	{
		public ToolTip(string text, float width = 200f)
		{
			Text = text;
			Width = width;
		}

		public string Text { get; }

		/// <summary>
		/// The width of the tip box, in pixels.
		/// </summary>
		public float Width { get; }
	}
}
