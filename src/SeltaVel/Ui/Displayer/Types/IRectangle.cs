using UnityEngine;

namespace SeltaVel.Ui.Displayer.Types
{
	/// <summary>
	/// Where a window sits on the screen.
	/// </summary>
	public interface IRectangle
	{
		/// <summary>
		/// The rectangle in screen pixels.
		/// </summary>
		Rect GetRect();
	}
}
