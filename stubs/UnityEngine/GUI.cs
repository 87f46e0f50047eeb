// Stand-in for the Unity engine: GUI, immediate-mode drawing; each call is recorded in DrawRecord instead of drawn.
namespace UnityEngine
{
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;

		/// <summary>The tooltip of the element under the mouse; the host sets it.</summary>
		public static string tooltip { get; set; } = "";

		public static void Label(Rect position, string text) => Record("GUI.Label", position, new GUIContent(text), null);
		public static void Label(Rect position, GUIContent content) => Record("GUI.Label", position, content, null);
		public static void Label(Rect position, string text, GUIStyle style) => Record("GUI.Label", position, new GUIContent(text), style);
		public static void Label(Rect position, GUIContent content, GUIStyle style) => Record("GUI.Label", position, content, style);

		public static void Box(Rect position, string text) => Record("GUI.Box", position, new GUIContent(text), null);
		public static void Box(Rect position, GUIContent content, GUIStyle style) => Record("GUI.Box", position, content, style);

		/// <summary>Never pressed: returns false.</summary>
		public static bool Button(Rect position, string text) => Record("GUI.Button", position, new GUIContent(text), null);
		/// <summary>
		/// Like the overload above, these never report a click; in Unity a button returns true in
		/// the event in which it is clicked.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) => Record("GUI.Button", position, new GUIContent(text), style);
		public static bool Button(Rect position, GUIContent content, GUIStyle style) => Record("GUI.Button", position, content, style);

		/// <summary>Never held: returns false.</summary>
		public static bool RepeatButton(Rect position, string text, GUIStyle style) => Record("GUI.RepeatButton", position, new GUIContent(text), style);

		public static void DrawTexture(Rect position, Texture image) => DrawTexture(position, image, ScaleMode.StretchToFill);

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			string texture = image is null ? "none" : "\"" + image.name + "\" " + image.width + "x" + image.height;
			DrawRecord.Add("GUI.DrawTexture " + position + " " + texture + " " + scaleMode + Tint());
		}

		private static bool Record(string call, Rect position, GUIContent content, GUIStyle style)
		{
			string styleName = string.IsNullOrEmpty(style?.name) ? "" : " style \"" + style.name + "\"";
			DrawRecord.Add(call + " " + position + " " + content + styleName + Tint());
			return false;
		}

		private static string Tint() => color == Color.white ? "" : " color " + color;
	}
}
