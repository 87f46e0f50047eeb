// Stand-in for the Unity engine: MaterialPropertyBlock, per-draw property overrides held by name.
using System.Collections.Generic;

namespace UnityEngine
{
	public class MaterialPropertyBlock
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public void SetFloat(string name, float value) => _floats[name] = value;

		public float GetFloat(string name) => _floats.TryGetValue(name, out float v) ? v : 0f;

		public void SetColor(string name, Color value) => _colors[name] = value;

		public Color GetColor(string name) => _colors.TryGetValue(name, out Color c) ? c : Color.clear;
	}
}
