/*
 * Turns fractions of the screen into a pixel rectangle, reading the current screen size on every
 * call.
 */
using SeltaVel.Ui.Displayer.Types;
using UnityEngine;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A rectangle given as fractions of the screen.
	/// </summary>
	public class StandardFractional : IRectangle
	{
		private readonly float _x;
		private readonly float _y;
		private readonly float _width;
		private readonly float _height;

		public StandardFractional(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		/// <summary>
		/// Example: an x of 0.25 on a 1920-wide screen gives 480 pixels, and a width of 0.5 gives
		/// 960.
		/// </summary>
		public Rect GetRect() => new Rect(_x * Screen.width, _y * Screen.height, _width * Screen.width, _height * Screen.height);
	}
}
