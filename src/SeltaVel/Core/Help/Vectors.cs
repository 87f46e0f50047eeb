using System;
using SeltaVel.Core.Types;
using UnityEngine;

namespace SeltaVel.Core.Help
{
	public static class Vectors
	{
		public static bool HasNan(this Vector3 v) => float.IsNaN(v.x) || float.IsNaN(v.y) || float.IsNaN(v.z);

		/// <summary>
		/// The largest component.
		/// </summary>
		public static int Max(Vector3i v) => Math.Max(v.x, Math.Max(v.y, v.z));

		/// <summary>
		/// The same direction, shortened to maxMagnitude when longer.
		/// </summary>
		public static Vector3 LimitMagnitude(this Vector3 v, float maxMagnitude)
		{
			float magnitude = v.magnitude;
			return magnitude > maxMagnitude ? v * (maxMagnitude / magnitude) : v;
		}

		public static Vector3 Abs(this Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

		/// <summary>
		/// The rotation whose forward is this vector, with up as near as possible to the given up.
		/// </summary>
		public static Quaternion LookRotation(this Vector3 forward, Vector3 up) => Quaternion.LookRotation(forward, up);

		public static string Vector3ToCoordsString(this Vector3 v) => "(" + Rounding.R2(v.x) + ", " + Rounding.R2(v.y) + ", " + Rounding.R2(v.z) + ")";
	}
}
