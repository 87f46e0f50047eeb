/*
 * Sink for CheckStatus results: error, okay or warning per IFlagState, plus an IsBuildMode query.
 */
namespace SeltaVel.Common.StatusChecking
{
    public interface IStatusUpdate
    {
        void FlagError(IFlagState part, string warningString);
        void FlagOkay(IFlagState part);
        void FlagWarning(IFlagState part, string issueString);

        bool IsBuildMode { get; }
    }
}
