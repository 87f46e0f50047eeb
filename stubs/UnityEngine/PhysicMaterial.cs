// Stand-in for the Unity engine: PhysicMaterial, a collider's surface (a named placeholder, no physics).
namespace UnityEngine
{
	public class PhysicMaterial : Object
	{
		public PhysicMaterial()
		{
		}

		public PhysicMaterial(string name)
		{
			this.name = name;
		}
	}
}
