// Stand-in for the Unity engine: Shader, a named placeholder (no rendering).
namespace UnityEngine
{
	public class Shader : Object
	{
		private Shader(string name)
		{
			this.name = name;
		}

		/// <summary>Any name is found: a placeholder shader of that name.</summary>
		public static Shader Find(string name) => new Shader(name);
	}
}
