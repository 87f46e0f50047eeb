// Stand-in for the Unity engine: Graphics, mesh drawing; each call is recorded in DrawRecord instead of drawn.
namespace UnityEngine
{
	public static class Graphics
	{
		public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer, Camera camera = null, int submeshIndex = 0,
			MaterialPropertyBlock properties = null, bool castShadows = true, bool receiveShadows = true, bool useLightProbes = true)
		{
			string meshText = mesh is null ? "none" : "\"" + mesh.name + "\" " + mesh.vertexCount + " vertices";
			DrawRecord.Add("Graphics.DrawMesh " + meshText + " at " + (Vector3)matrix.GetColumn(3) + " material \"" + material?.name + "\" layer " + layer
				+ (camera is null ? "" : " camera \"" + camera.name + "\"") + (properties is null ? "" : " colour " + properties.GetColor("_Color")));
		}
	}
}
