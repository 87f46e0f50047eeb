/*
 * Extends the all-module callbacks with notices for full link-up, the step after it, and game
 * pause and resume.
 */
using SeltaVel.Modding;
using SeltaVel.Common.Modules;

namespace SeltaVel.Common.Modules
{
    public interface IMainConstructModule<TConstruct, TBlock, TBlockPart> : IAllConstructModule<TConstruct, TBlock, TBlockPart>, IFullModuleInterface, IRestrictedModuleInterface, IAll, IMain
    {
        void EverythingLinkedUp();

        void AfterEverythingLinkedUp();

        void GamePaused();

        void GameUnPaused();
    }
}
