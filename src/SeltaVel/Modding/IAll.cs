namespace SeltaVel.Modding
{
	/// <summary>
	/// A module that every construct gets.
	/// </summary>
	public interface IAll
	{
	}
}
