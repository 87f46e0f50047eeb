namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A size prescribed for an element.
	/// </summary>
	public interface ISizing
	{
	}
}
