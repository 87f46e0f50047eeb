// Stand-in for the Unity engine: Input, key, mouse and axis state that the host sets through SetKey and SetAxis.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>();
		private static readonly Dictionary<KeyCode, int> _changedInFrame = new Dictionary<KeyCode, int>();
		private static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		/// <summary>Host hook: presses or releases a key in the current frame (Time.frameCount).</summary>
		public static void SetKey(KeyCode key, bool held)
		{
			if (held == _held.Contains(key))
				return;
			if (held)
				_held.Add(key);
			else
				_held.Remove(key);
			_changedInFrame[key] = Time.frameCount;
		}

		/// <summary>Host hook: sets a named axis, read back by GetAxis.</summary>
		public static void SetAxis(string axisName, float value)
		{
			_axes[axisName] = value;
		}

		public static bool GetKey(KeyCode key) => _held.Contains(key);

		public static bool GetKeyDown(KeyCode key) => _held.Contains(key) && ChangedThisFrame(key);

		public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out float v) ? v : 0f;

		private static bool ChangedThisFrame(KeyCode key) => _changedInFrame.TryGetValue(key, out int frame) && frame == Time.frameCount;
	}
}
