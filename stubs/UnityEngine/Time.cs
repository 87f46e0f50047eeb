// Stand-in for the Unity engine: Time, a clock the host sets and advances.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; set; }

		public static float deltaTime { get; set; } = 0.02f;

		public static float realtimeSinceStartup { get; set; }

		public static int frameCount { get; set; }
	}
}
