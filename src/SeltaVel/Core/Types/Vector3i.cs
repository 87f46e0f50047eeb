/*
 * An integer x, y, z triple kept as a mutable value type, with the six unit directions, access by
 * axis number, componentwise arithmetic and conversions to and from the engine's float Vector3.
 * The == operator, Equals and the hash all use the three components alone, so equal positions
 * match as dictionary or set keys.
 */
using System;
using UnityEngine;

namespace SeltaVel.Core.Types
{
	/// <summary>
	/// An integer grid position or direction, such as a block's local position.
	/// </summary>
	public struct Vector3i
	{
		public int x;
		public int y;
		public int z;

		public Vector3i(int x, int y, int z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		/// <summary>
		/// Each direction is built fresh on every read; up is +y and forward is +z.
		/// </summary>
		public static Vector3i zero => new Vector3i(0, 0, 0);
		public static Vector3i up => new Vector3i(0, 1, 0);
		public static Vector3i down => new Vector3i(0, -1, 0);
		public static Vector3i right => new Vector3i(1, 0, 0);
		public static Vector3i left => new Vector3i(-1, 0, 0);
		public static Vector3i forward => new Vector3i(0, 0, 1);
		public static Vector3i back => new Vector3i(0, 0, -1);

		/// <summary>
		/// 0 is x, 1 is y, 2 is z.
		/// </summary>
		public int this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
					// Any index outside 0 to 2, such as -1 or 3, throws here and in the setter.
					default: throw new IndexOutOfRangeException("Vector3i index " + index);
				}
			}
			set
			{
				switch (index)
				{
					case 0: x = value; break;
					case 1: y = value; break;
					case 2: z = value; break;
					default: throw new IndexOutOfRangeException("Vector3i index " + index);
				}
			}
		}

		public static Vector3i operator +(Vector3i a, Vector3i b) => new Vector3i(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3i operator -(Vector3i a, Vector3i b) => new Vector3i(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3i operator *(Vector3i a, int b) => new Vector3i(a.x * b, a.y * b, a.z * b);

		/// <summary>
		/// Scaling by a float leaves the grid and gives a float Vector3: (1, 2, 3) * 0.5f is (0.5,
		/// 1, 1.5).
		/// </summary>
		public static Vector3 operator *(Vector3i a, float b) => new Vector3(a.x * b, a.y * b, a.z * b);

		public static bool operator ==(Vector3i a, Vector3i b) => a.x == b.x && a.y == b.y && a.z == b.z;

		public static bool operator !=(Vector3i a, Vector3i b) => !(a == b);

		public static explicit operator Vector3(Vector3i v) => new Vector3(v.x, v.y, v.z);

		/// <summary>
		/// Rounds each component to the nearest whole number.
		/// </summary>
		public static explicit operator Vector3i(Vector3 v) => new Vector3i((int)Math.Round(v.x), (int)Math.Round(v.y), (int)Math.Round(v.z));

		/// <summary>
		/// A boxed Vector3i with the same components is equal; null or any other type is not.
		/// </summary>
		public override bool Equals(object obj) => obj is Vector3i other && this == other;

		public override int GetHashCode() => HashCode.Combine(x, y, z);

		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}
}
