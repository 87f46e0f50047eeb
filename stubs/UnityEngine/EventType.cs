// Stand-in for the Unity engine: the kinds of GUI event.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseDrag = 3,
		ScrollWheel = 6,
		Repaint = 7
	}
}
