// Stand-in for the Unity engine: MeshRenderer (nothing is drawn).
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
