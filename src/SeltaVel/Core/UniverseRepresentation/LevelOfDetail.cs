/*
 * Detail levels for drawing; only one is defined.
 */
namespace SeltaVel.Core.UniverseRepresentation
{
	public enum LevelOfDetail
	{
		RenderEverythingPossible
	}
}
