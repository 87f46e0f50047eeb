using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace SeltaVel.Core.Help
{
	public static class Strings
	{
		private static readonly string[] Ordinals = { "first", "second", "third", "fourth", "fifth", "sixth", "seventh", "eighth", "ninth", "tenth" };

		/// <summary>
		/// "first" to "tenth", then "11th", "12th", "21st" and so on.
		/// </summary>
		public static string FirstSecondThirdEtc(int n)
		{
			if (n >= 1 && n <= Ordinals.Length)
			{
				return Ordinals[n - 1];
			}
			int lastTwo = Math.Abs(n) % 100;
			int last = lastTwo % 10;
			string suffix = lastTwo >= 11 && lastTwo <= 13 ? "th" : last == 1 ? "st" : last == 2 ? "nd" : last == 3 ? "rd" : "th";
			return n + suffix;
		}

		/// <summary>
		/// Joins the items' texts with commas, followed by a space when withSpaces is true.
		/// </summary>
		public static string CommaSeparate<T>(this List<T> items, Func<T, string> toText, bool withSpaces = true)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(withSpaces ? ", " : ",");
				}
				sb.Append(toText(items[i]));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Keeps the first maxLength characters; when anything was cut, the ending is appended.
		/// </summary>
		public static string ShortenString(this string text, int maxLength, string ending = "")
		{
			return text.Length <= maxLength ? text : text.Substring(0, maxLength) + ending;
		}

		/// <summary>
		/// Wraps the text in a rich-text colour tag.
		/// </summary>
		public static string ColorThisString(this string text, Color color)
		{
			return "<color=#" + Hex(color.r) + Hex(color.g) + Hex(color.b) + ">" + text + "</color>";
		}

		private static string Hex(float channel) => ((int)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f)).ToString("X2");
	}
}
