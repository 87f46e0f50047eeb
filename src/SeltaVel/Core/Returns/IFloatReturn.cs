/*
 * Anything that can give back a single float value when asked.
 */
namespace SeltaVel.Core.Returns
{
	public interface IFloatReturn
	{
		float Float { get; }
	}
}
