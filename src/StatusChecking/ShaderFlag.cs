/*
 * NumberOfOptions equals 5, the count of the values before it.
 */
namespace SeltaVel.Common.StatusChecking
{
    public enum ShaderFlag
    {
        None,
        Issue,
        Connected,
        Warning,
        MouseOver,

        NumberOfOptions
    }
}
