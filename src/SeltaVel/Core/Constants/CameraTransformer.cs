using UnityEngine;

namespace SeltaVel.Core.Constants
{
	/// <summary>
	/// Turns game positions into screen positions through a camera.
	/// </summary>
	public class CameraTransformer
	{
		private readonly CameraData _camera;

		public CameraTransformer(CameraData camera)
		{
			_camera = camera;
		}

		/// <summary>
		/// The screen point of a game position, and whether it is in front of the camera and on the
		/// screen.
		/// </summary>
		public Vector2 GameToScreen(Vector3 position, out bool onScreen, bool allowBehind)
		{
			Vector3 p = _camera.Main.WorldToScreenPoint(position);
			onScreen = p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height;
			return new Vector2(p.x, p.y);
		}
	}
}
