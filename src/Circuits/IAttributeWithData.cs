/*
 * Exposes a count of inputs and the string for each input index.
 */
namespace SeltaVel.Common.Circuits
{
    public interface IAttributeWithData
    {
        int GetInputCount();

        string GetInputString(int ii);
    }
}
