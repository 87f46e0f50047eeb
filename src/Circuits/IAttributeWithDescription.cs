/*
 * Exposes a description string for an attribute.
 */
namespace SeltaVel.Common.Circuits
{
    public interface IAttributeWithDescription
    {
        string Description { get; }
    }
}
