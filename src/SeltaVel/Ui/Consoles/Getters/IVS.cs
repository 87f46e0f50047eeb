namespace SeltaVel.Ui.Consoles.Getters
{
	/// <summary>
	/// Gets a value of type TValue from a subject of type TFocus. A getter for a wider subject
	/// serves a narrower one, so a constant (subject object) fits any focus.
	/// </summary>
	public interface IVS<out TValue, in TFocus>
	{
		TValue GetFromSubject(TFocus subject);
	}
}
