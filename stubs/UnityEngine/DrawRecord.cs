// Stand-in for the Unity engine's drawing: the stand-in's own record of what GUI, GUILayout and Graphics were asked to draw.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class DrawRecord
	{
		/// <summary>One readable line per drawing call, in call order.</summary>
		public static readonly List<string> Lines = new List<string>();

		public static void Clear()
		{
			Lines.Clear();
		}

		internal static void Add(string line)
		{
			Lines.Add(line);
		}

		internal static string F(float value) => value.ToString(CultureInfo.InvariantCulture);
	}
}
