namespace SeltaVel.Ui.Layouts.DropDowns
{
	/// <summary>
	/// One entry of a drop-down menu: its text, tip and the value it stands for.
	/// </summary>
	public class DropDownMenuAltItem<T>
	{
		public string Name;

		public string ToolTip;

		public T ObjectForAction;
	}
}
