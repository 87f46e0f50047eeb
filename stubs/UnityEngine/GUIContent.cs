// Stand-in for the Unity engine: GUIContent, the text, tooltip and image of a GUI element.
namespace UnityEngine
{
	public class GUIContent
	{
		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}

		public string text { get; set; } = "";

		public string tooltip { get; set; } = "";

		public Texture image { get; set; }

		public override string ToString() => "\"" + text + "\"" + (string.IsNullOrEmpty(tooltip) ? "" : " tooltip \"" + tooltip + "\"");
	}
}
