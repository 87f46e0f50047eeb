/*
 * Exposes the current control value as a float.
 */
namespace SeltaVel.Common.Controls
{
    public interface IHasControlValue
    {
        float ControlValueNow { get; }
    }
}
