using UnityEngine;

namespace SeltaVel.Ui.Displayer.Types
{
	/// <summary>
	/// A rectangle given in pixels.
	/// </summary>
	public class ScaledRectangle : IRectangle
	{
		private readonly Rect _rect;

		public ScaledRectangle(float x, float y, float width, float height)
		{
			_rect = new Rect(x, y, width, height);
		}

		public Rect GetRect() => _rect;
	}
}
