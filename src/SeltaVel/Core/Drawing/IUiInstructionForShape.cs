namespace SeltaVel.Core.Drawing
{
	/// <summary>
	/// A shape drawn on the map that the interface can point at.
	/// </summary>
	public interface IUiInstructionForShape
	{
	}
}
