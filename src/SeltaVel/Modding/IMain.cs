namespace SeltaVel.Modding
{
	/// <summary>
	/// A module that only main constructs get.
	/// </summary>
	public interface IMain
	{
	}
}
