// Stand-in for the Unity engine: Texture, blank art with a size only.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }

		public int height { get; set; }
	}
}
