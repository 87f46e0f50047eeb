// Stand-in for the Unity engine: Camera, a plain pinhole camera over the Screen size (nothing is rendered).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The engine finds the camera tagged as main; here the host sets it.</summary>
		public static Camera main { get; set; }

		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get; set; } = 60f;

		/// <summary>Pixels from the bottom left of the screen; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformDirection(position - transform.position);
			float focal = Screen.height * 0.5f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(Screen.width * 0.5f + p.x * focal / p.z, Screen.height * 0.5f + p.y * focal / p.z, p.z);
		}
	}
}
