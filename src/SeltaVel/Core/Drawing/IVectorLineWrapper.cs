using UnityEngine;

namespace SeltaVel.Core.Drawing
{
	/// <summary>
	/// Draws lines in the game world.
	/// </summary>
	public interface IVectorLineWrapper
	{
		void Line(Vector3 from, Vector3 to, Color color, float width, bool fade = false);

		void Circle(Vector3 centre, float radius, Color color, Vector3 normal, float width, int segments);
	}
}
