namespace SeltaVel.Common.Blockclasses.Bases
{
	/// <summary>
	/// A part of a block.
	/// </summary>
	public interface IBlockPart
	{
	}
}
