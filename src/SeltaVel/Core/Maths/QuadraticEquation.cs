using System;
using UnityEngine;

namespace SeltaVel.Core.Maths
{
	public static class QuadraticEquation
	{
		/// <summary>
		/// The real roots of a·x² + b·x + c = 0: x is the smaller, y the larger. With no real root
		/// both are the fallback.
		/// </summary>
		public static Vector2 GetRoots(float a, float b, float c, float fallback)
		{
			double discriminant = (double)b * b - 4.0 * a * c;
			if (discriminant < 0.0)
			{
				return new Vector2(fallback, fallback);
			}
			double root = Math.Sqrt(discriminant);
			double first = (-b - root) / (2.0 * a);
			double second = (-b + root) / (2.0 * a);
			return new Vector2((float)Math.Min(first, second), (float)Math.Max(first, second));
		}
	}
}
