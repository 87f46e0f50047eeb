// Stand-in for the Unity engine: MeshFilter, the component that holds a GameObject's mesh.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }

		public Mesh sharedMesh
		{
			get => mesh;
			set => mesh = value;
		}
	}
}
