using SeltaVel.Ui.Displayer.Types;
using UnityEngine;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A rectangle in the middle of the screen, its size given as fractions of the screen.
	/// </summary>
	public class CentralRectangle : IRectangle
	{
		private readonly float _width;
		private readonly float _height;

		public CentralRectangle(float width, float height)
		{
			_width = width;
			_height = height;
		}

		public Rect GetRect() => new Rect((1f - _width) / 2f * Screen.width, (1f - _height) / 2f * Screen.height, _width * Screen.width, _height * Screen.height);
	}
}
