// Stand-in for the Unity engine: GUIStyle, a named style; sizes are measured with a fixed-width font (nothing is drawn).
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			alignment = other.alignment;
		}

		public string name { get; set; } = "";

		/// <summary>0 means the default size, 12.</summary>
		public int fontSize { get; set; }

		public TextAnchor alignment { get; set; }

		/// <summary>The engine looks the name up in the current skin; here it is a new style of that name.</summary>
		public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };

		/// <summary>7 by 16 pixels a character at size 12, rich-text tags not counted.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float unit = (fontSize > 0 ? fontSize : 12) / 12f;
			string[] lines = Regex.Replace(content?.text ?? "", "<[^>]*>", "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = System.Math.Max(longest, line.Length);
			return new Vector2(7f * longest * unit, 16f * lines.Length * unit);
		}
	}
}
