/*
 * Restricted chunk interface that only lets callers add a colorer with an addition type.
 */
using SeltaVel.Common.ChunkCreators.Colorers;
using SeltaVel.Core.Enumerations;
using SeltaVel.Modding;

namespace SeltaVel.Common.ChunkCreators
{
	public interface IChunksRestricted : IRestrictedModuleInterface
	{
		void AddColorer(IColorer colorer, AdditionType type);
	}
}
