/*
 * Tests whether two ShaderFlagCollection values share at least one set bit.
 */
using SeltaVel.PlayerProfiles;

namespace SeltaVel.Common.StatusChecking
{
	public static class ShaderFlagCollectionHelp
	{

		public static bool CheckFlag(ShaderFlagCollection us, ShaderFlagCollection toCheck)
		{
			return (us & toCheck) != 0;
		}
	}

}
