/*
 * Names the two axes of a size: width and height.
 */
namespace SeltaVel.Ui.Consoles
{
	public enum Dimension
	{
		Width,
		Height
	}
}
