using UnityEngine;

namespace SeltaVel.Core.Constants
{
	/// <summary>
	/// A camera of the game, as the host sets it; not valid until it has one.
	/// </summary>
	public class CameraData
	{
		public CameraData()
		{
			CameraTransformer = new CameraTransformer(this);
		}

		public Camera Main;

		public bool IsValid => Main != null;

		public Quaternion Rotation => Main != null ? Main.transform.rotation : Quaternion.identity;

		public CameraTransformer CameraTransformer { get; }
	}
}
