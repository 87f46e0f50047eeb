using System;
using UnityEngine;

namespace SeltaVel.Core.Help
{
	/// <summary>
	/// Angles in degrees unless named otherwise. Clockwise is the direction of increasing yaw,
	/// seen from above.
	/// </summary>
	public static class Angles
	{
		private const float RadToDeg = 180f / MathF.PI;

		/// <summary>
		/// The same angle in 0..360 (360 excluded).
		/// </summary>
		public static float FixRot(float angle)
		{
			angle %= 360f;
			if (angle < 0f)
			{
				angle += 360f;
			}
			return angle >= 360f ? angle - 360f : angle;
		}

		/// <summary>
		/// The same angle in -180..180 (-180 excluded).
		/// </summary>
		public static float FixRot180To180(float angle)
		{
			angle = FixRot(angle);
			return angle > 180f ? angle - 360f : angle;
		}

		/// <summary>
		/// The shortest turn from one angle to another, in -180..180; positive is clockwise.
		/// </summary>
		public static float SmallestAngle(float from, float to) => FixRot180To180(to - from);

		/// <summary>
		/// 1 when the shortest turn from one angle to the other is clockwise (or none), else -1.
		/// </summary>
		public static float Clockwise(float from, float to) => SmallestAngle(from, to) >= 0f ? 1f : -1f;

		/// <summary>
		/// The bearing of a 2D vector in radians, clockwise from +y: (1, 0) gives π/2.
		/// </summary>
		public static float TwoDVectorToClockwiseAngle(Vector2 v) => MathF.Atan2(v.x, v.y);

		/// <summary>
		/// A direction seen from a frame: y is the elevation (up positive) and z the bearing
		/// (clockwise from forward), both in -180..180; x, the roll, is 0 since a direction has
		/// none.
		/// </summary>
		public static Vector3 GetRollPitchYaw(Vector3 direction, Quaternion frame)
		{
			Vector3 local = Quaternion.Inverse(frame) * direction;
			float pitch = MathF.Atan2(local.y, MathF.Sqrt(local.x * local.x + local.z * local.z)) * RadToDeg;
			float yaw = MathF.Atan2(local.x, local.z) * RadToDeg;
			return new Vector3(0f, pitch, yaw);
		}
	}
}
