/*
 * Lists the ways a carrier's Destroy can treat a carried object: none, unparent or destroy.
 */
namespace SeltaVel.Common.CarriedObjects
{
	public enum RemovalType
	{
		None,
		Unparent,
		Destroy
	}
}
