using SeltaVel.Core.Types;

namespace SeltaVel.Core.SeaSurface
{
	/// <summary>
	/// Gives the water surface height (world y) at a construct's local grid positions.
	/// </summary>
	public interface ILocalWaterLevelFinder
	{
		bool IsPossiblyInWater { get; }

		float GetWaterLevel(Vector3i localPosition);
	}
}
