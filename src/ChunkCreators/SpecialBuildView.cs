/*
 * Special build views a chunk display can switch to, with None as the plain view.
 */
namespace SeltaVel.Common.ChunkCreators
{
	public enum SpecialBuildView
	{
		None,
		Weight,
		Drag,
		NoStructural,
		Important,
		Room,
		Cost,
		Surface,
		Mimic
	}
}
