// Stand-in for the game's vehicle assets: there are no asset files, so each is made here plainly.
using SeltaVel.Core.AssetReadWrite.Obj;
using UnityEngine;

namespace SeltaVel.Core.ResourceAccess
{
	public class R_Vehicles
	{
		public static AssetLoader<Material> LowLodMaterial = new AssetLoader<Material>(() => new Material(Shader.Find("Low LOD")));

		public static AssetLoader<PhysicMaterial> SubConstructablePhysicsMaterial = new AssetLoader<PhysicMaterial>(() => new PhysicMaterial("Sub-constructable"));

		/// <summary>
		/// A cube of side 1 about the origin: four vertices on each face, 24 in all.
		/// </summary>
		public static AssetLoader<ISafeMesh> LowLodCube = new AssetLoader<ISafeMesh>(() =>
		{
			var cube = new SafeMeshChunk {vertices = new Vector3[24], normals = new Vector3[24], tangents = new Vector4[24], colors = new Color32[24]};
			Vector3[] faces = {Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back};
			for (int f = 0, i = 0; f < 6; f++)
			{
				Vector3 normal = faces[f], u = normal.y == 0f ? Vector3.up : Vector3.right, v = Vector3.Cross(normal, u);
				for (int corner = 0; corner < 4; corner++, i++)
				{
					cube.vertices[i] = (normal + u * (corner < 2 ? -1f : 1f) + v * (corner % 2 == 0 ? -1f : 1f)) / 2f;
					cube.normals[i] = normal;
					cube.tangents[i] = new Vector4(u.x, u.y, u.z, 1f);
				}
			}

			return cube;
		});
	}
}
