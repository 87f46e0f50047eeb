/*
 * Media a propulsion block works in, plus All.
 */
namespace SeltaVel.Common.Controls.Thrusters
{
	public enum PropulsionBlockType
	{
		Water,
		Air,
		Space,
		Land,
		All
	}
}
