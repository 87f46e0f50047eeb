// Stand-in for the renderer's world lines: each line or circle asked for is written to UnityEngine.DrawRecord.Lines instead of drawn.
using UnityEngine;

namespace SeltaVel.Core.Drawing
{
	public class VectorLines : IVectorLineWrapper
	{
		public static VectorLines i { get; } = new VectorLines();

		public IVectorLineWrapper Current => this;

		public void Line(Vector3 from, Vector3 to, Color color, float width, bool fade = false)
		{
			DrawRecord.Lines.Add($"VectorLines.Line {from} -> {to} {color} width {width}");
		}

		public void Circle(Vector3 centre, float radius, Color color, Vector3 normal, float width, int segments)
		{
			DrawRecord.Lines.Add($"VectorLines.Circle {centre} radius {radius} {color} normal {normal} width {width}");
		}
	}
}
