using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// A command's arguments: flags and options start with "--", the rest are positional.
	/// </summary>
	public class Args
	{
		private readonly List<string> _args;

		public Args(string[] args)
		{
			_args = args.ToList();
		}

		public bool Flag(string name)
		{
			return _args.Remove(name);
		}

		/// <summary>
		/// The value after the option, taken out of the arguments; fallback when it is absent.
		/// </summary>
		public string Option(string name, string fallback = null)
		{
			int i = _args.IndexOf(name);
			if (i < 0 || i + 1 >= _args.Count) return fallback;
			string value = _args[i + 1];
			_args.RemoveRange(i, 2);
			return value;
		}

		public List<string> Positional => _args;

		public static float F(string s)
		{
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "x,y,z" as a vector.
		/// </summary>
		public static Vector3 V(string s)
		{
			var p = s.Split(',').Select(F).ToArray();
			return new Vector3(p[0], p[1], p[2]);
		}
	}
}
