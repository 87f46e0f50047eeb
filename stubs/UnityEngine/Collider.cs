// Stand-in for the Unity engine: Collider, holding its settings only (no physics).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public PhysicMaterial material { get; set; }
	}
}
