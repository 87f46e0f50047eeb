// Stand-in for the Unity engine: Rect, a screen rectangle (y down, as GUI uses it).
using System.Globalization;

namespace UnityEngine
{
	public struct Rect
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public Rect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y)
		{
		}

		public float x { get => _x; set => _x = value; }
		public float y { get => _y; set => _y = value; }
		public float width { get => _width; set => _width = value; }
		public float height { get => _height; set => _height = value; }

		public Vector2 position { get => new Vector2(_x, _y); set { _x = value.x; _y = value.y; } }
		public Vector2 size { get => new Vector2(_width, _height); set { _width = value.x; _height = value.y; } }
		/// <summary>
		/// This property is read-only here, whereas setting Unity's center moves the rectangle and
		/// keeps its size.
		/// </summary>
		public Vector2 center => new Vector2(_x + _width / 2f, _y + _height / 2f);

		/// <summary>Setting a min edge keeps the max edge where it was, as in the engine.</summary>
		public float xMin { get => _x; set { float xMax0 = xMax; _x = value; _width = xMax0 - _x; } }
		public float yMin { get => _y; set { float yMax0 = yMax; _y = value; _height = yMax0 - _y; } }
		public float xMax { get => _x + _width; set => _width = value - _x; }
		public float yMax { get => _y + _height; set => _height = value - _y; }

		public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;

		public override string ToString()
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			return "(x:" + _x.ToString("F2", c) + ", y:" + _y.ToString("F2", c) + ", width:" + _width.ToString("F2", c) + ", height:" + _height.ToString("F2", c) + ")";
		}
	}
}
