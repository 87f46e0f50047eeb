// Stand-in for the Unity engine: SkinnedMeshRenderer (nothing is drawn).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; }
	}
}
