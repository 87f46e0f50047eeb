// Stand-in for the Unity engine: Material, holding its shader, colour and named properties (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader?.name ?? "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			_floats = new Dictionary<string, float>(source._floats);
			_colors = new Dictionary<string, Color>(source._colors);
		}

		public Shader shader { get; set; }

		public Color color
		{
			get => GetColor("_Color");
			set => SetColor("_Color", value);
		}

		public void SetFloat(string propertyName, float value) => _floats[propertyName] = value;

		public float GetFloat(string propertyName) => _floats.TryGetValue(propertyName, out float v) ? v : 0f;

		public void SetInt(string propertyName, int value) => _floats[propertyName] = value;

		public void SetColor(string propertyName, Color value) => _colors[propertyName] = value;

		public Color GetColor(string propertyName) => _colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
	}
}
