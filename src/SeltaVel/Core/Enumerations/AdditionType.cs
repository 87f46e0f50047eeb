namespace SeltaVel.Core.Enumerations
{
	/// <summary>
	/// Whether an addition replaces what is there, or joins it.
	/// </summary>
	public enum AdditionType
	{
		Reset,
		Add
	}
}
