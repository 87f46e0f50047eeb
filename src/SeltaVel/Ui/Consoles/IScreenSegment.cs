using SeltaVel.Ui.Consoles.Interpretters;

namespace SeltaVel.Ui.Consoles
{
	/// <summary>
	/// A part of a screen that holds elements.
	/// </summary>
	public interface IScreenSegment
	{
		T AddInterpretter<T>(T interpretter) where T : Interpretter;
	}
}
