namespace SeltaVel.Common.Blockclasses.Bases
{
	/// <summary>
	/// The construct a control module serves.
	/// </summary>
	public interface IConstruct
	{
	}
}
