using UnityEngine;

namespace SeltaVel.Core.Geometry
{
	/// <summary>
	/// Holds one pose of a construct so that many local points can be measured against it.
	/// </summary>
	public struct PositionGlobaliser
	{
		private readonly Vector3 _position;
		private readonly Quaternion _rotation;

		public PositionGlobaliser(Vector3 position, Quaternion rotation)
		{
			_position = position;
			_rotation = rotation;
		}

		/// <summary>
		/// The world height (y) of a local point.
		/// </summary>
		public float GetAltitude(Vector3 localPosition)
		{
			return _position.y + (_rotation * localPosition).y;
		}
	}
}
