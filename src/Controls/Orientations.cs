/*
 * Orientations a propulsion block can have, with None and Error beside the six directions.
 */
namespace SeltaVel.Common.Controls
{
	public enum Orientations
	{
		None,
		Forwards,
		Backwards,
		Right,
		Left,
		Up,
		Down,
		Error
	}
}
