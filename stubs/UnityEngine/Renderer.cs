// Stand-in for the Unity engine: Renderer, holding its material and on/off flag (nothing is drawn).
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get; set; }

		/// <summary>The engine hands out a copy per renderer; here it is the same material.</summary>
		public Material material
		{
			get => sharedMaterial;
			set => sharedMaterial = value;
		}
	}
}
