// Stand-in for the Unity engine: Event, the GUI event being handled; the host sets Event.current.
namespace UnityEngine
{
	public class Event
	{
		/// <summary>Starts as a Repaint event, the pass in which the GUI draws.</summary>
		public static Event current { get; set; } = new Event { type = EventType.Repaint };

		public EventType type { get; set; }

		/// <summary>0 is the left mouse button, 1 the right.</summary>
		public int button { get; set; }

		public Vector2 mousePosition { get; set; }

		public Vector2 delta { get; set; }
	}
}
