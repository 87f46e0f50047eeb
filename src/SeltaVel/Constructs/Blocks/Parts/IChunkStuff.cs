namespace SeltaVel.Constructs.Blocks.Parts
{
	/// <summary>
	/// A part's state for being drawn in a chunk mesh.
	/// </summary>
	public interface IChunkStuff
	{
	}
}
