namespace SeltaVel.Core.Help
{
	/// <summary>
	/// Something that lets go of what it holds when finished with.
	/// </summary>
	public interface ICleanUp
	{
	}
}
