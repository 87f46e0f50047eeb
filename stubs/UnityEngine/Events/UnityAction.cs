// Stand-in for the Unity engine: UnityEngine.Events, a callback without arguments.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
