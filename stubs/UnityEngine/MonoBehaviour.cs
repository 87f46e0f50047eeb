// Stand-in for the Unity engine: MonoBehaviour, the base of scripted components (the host calls their hooks).
namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
	}
}
