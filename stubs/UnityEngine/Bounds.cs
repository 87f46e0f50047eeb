// Stand-in for the Unity engine: Bounds, an axis-aligned box (a mesh's bounds).
namespace UnityEngine
{
	public struct Bounds
	{
		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			extents = size * 0.5f;
		}

		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }
		public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public void Encapsulate(Vector3 point)
		{
			Vector3 newMin = Vector3.Min(min, point);
			Vector3 newMax = Vector3.Max(max, point);
			center = (newMin + newMax) * 0.5f;
			extents = (newMax - newMin) * 0.5f;
		}

		public override string ToString() => "Center: " + center + ", Extents: " + extents;
	}
}
