// Stand-in for the Unity engine: GUILayout, automatic-layout drawing; each call is recorded in DrawRecord, and controls return the value they are given.
namespace UnityEngine
{
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) => Add("GUILayout.BeginArea " + screenRect);
		public static void BeginArea(Rect screenRect, GUIStyle style) => Add("GUILayout.BeginArea " + screenRect + Style(style));
		public static void EndArea() => Add("GUILayout.EndArea");

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Add("GUILayout.BeginScrollView " + scrollPosition);
			return scrollPosition;
		}

		public static void EndScrollView() => Add("GUILayout.EndScrollView");

		public static void BeginVertical(params GUILayoutOption[] options) => Add("GUILayout.BeginVertical");
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) => Add("GUILayout.BeginVertical \"" + text + "\"" + Style(style));
		public static void EndVertical() => Add("GUILayout.EndVertical");

		public static void BeginHorizontal(params GUILayoutOption[] options) => Add("GUILayout.BeginHorizontal");
		public static void EndHorizontal() => Add("GUILayout.EndHorizontal");

		public static void Space(float pixels) => Add("GUILayout.Space " + DrawRecord.F(pixels));

		public static void Label(string text, params GUILayoutOption[] options) => Add("GUILayout.Label \"" + text + "\"");
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => Add("GUILayout.Label \"" + text + "\"" + Style(style));
		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => Add("GUILayout.Label " + content + Style(style));

		/// <summary>Never pressed: returns false.</summary>
		public static bool Button(string text, params GUILayoutOption[] options) => Add("GUILayout.Button \"" + text + "\"");
		/// <summary>
		/// These overloads never report a click either, unlike Unity, where a layout button returns
		/// true when it is clicked.
		/// </summary>
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => Add("GUILayout.Button \"" + text + "\"" + Style(style));
		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => Add("GUILayout.Button " + content + Style(style));

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			Add("GUILayout.Toggle \"" + text + "\" " + value);
			return value;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			Add("GUILayout.HorizontalSlider " + DrawRecord.F(value) + " (" + DrawRecord.F(leftValue) + " .. " + DrawRecord.F(rightValue) + ")");
			return value;
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			Add("GUILayout.TextField \"" + text + "\"");
			return text;
		}

		/// <summary>
		/// Width and Height only make a labelled option. No control in this stub reads its options,
		/// so options neither size anything nor appear in DrawRecord, while Unity lays elements out
		/// by them.
		/// </summary>
		public static GUILayoutOption Width(float width) => new GUILayoutOption("Width " + DrawRecord.F(width));
		public static GUILayoutOption Height(float height) => new GUILayoutOption("Height " + DrawRecord.F(height));

		private static string Style(GUIStyle style) => string.IsNullOrEmpty(style?.name) ? "" : " style \"" + style.name + "\"";

		private static bool Add(string line)
		{
			DrawRecord.Add(line);
			return false;
		}
	}
}
