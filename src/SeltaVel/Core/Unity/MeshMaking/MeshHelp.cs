using UnityEngine;

namespace SeltaVel.Core.Unity.MeshMaking
{
	public static class MeshHelp
	{
		/// <summary>
		/// The normal of a surface after the mesh is scaled: it shrinks along the axes the mesh
		/// grows along.
		/// </summary>
		public static Vector3 ScaleNormal(Vector3 normal, Vector3 scale)
		{
			return new Vector3(normal.x / scale.x, normal.y / scale.y, normal.z / scale.z).normalized;
		}

		/// <summary>
		/// The tangent turned by the rotation; w, its handedness, stays.
		/// </summary>
		public static Vector4 TangentRotate(Vector4 tangent, Quaternion rotation)
		{
			Vector3 turned = rotation * (Vector3) tangent;
			return new Vector4(turned.x, turned.y, turned.z, tangent.w);
		}
	}
}
