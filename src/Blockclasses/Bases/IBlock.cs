namespace SeltaVel.Common.Blockclasses.Bases
{
	/// <summary>
	/// A block of a construct.
	/// </summary>
	public interface IBlock
	{
	}
}
