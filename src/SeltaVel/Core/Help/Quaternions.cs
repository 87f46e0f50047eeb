using System;
using SeltaVel.Core.Timing;
using UnityEngine;

namespace SeltaVel.Core.Help
{
	public static class Quaternions
	{
		public static Quaternion Inverse(this Quaternion rotation) => Quaternion.Inverse(rotation);

		/// <summary>
		/// The world angular velocity (radians per second) that turned last into now over this
		/// frame's delta time; last is then set to now.
		/// </summary>
		public static Vector3 MeasureAngularVelocity(this Quaternion now, ref Quaternion last)
		{
			Quaternion change = now * Quaternion.Inverse(last);
			last = now;
			if (change.w < 0f)
			{
				change = new Quaternion(-change.x, -change.y, -change.z, -change.w);
			}
			Vector3 axis = new Vector3(change.x, change.y, change.z);
			float sine = axis.magnitude;
			if (sine == 0f)
			{
				return Vector3.zero;
			}
			float angle = 2f * MathF.Atan2(sine, change.w);
			return axis * (angle / (sine * GameTimer.Instance.DeltaTimeCache));
		}
	}
}
