/*
 * Holds a settable description and a ShaderFlagCollection, read by GetFlag and changed by SetFlag,
 * AddFlag or RemoveFlag with a build-mode flag.
 */
namespace SeltaVel.Common.StatusChecking
{
    public interface IFlagState
    {
        string FlagDescription
        {
            get;
            set;
        }

        ShaderFlagCollection GetFlag();

        void SetFlag(ShaderFlagCollection flag, bool isBuildMode);

        void RemoveFlag(ShaderFlagCollection flag, bool isBuildMode);
        void AddFlag(ShaderFlagCollection flag, bool isBuildMode);
    }
}
