using SeltaVel.Ui.Consoles;

namespace Example.Host
{
	/// <summary>
	/// The window a weapon shows its firing arc's limits in.
	/// </summary>
	public class HostArcUi : ConsoleUi<WeaponFiringArc>
	{
		public HostArcUi(WeaponFiringArc focus) : base(focus)
		{
		}

		protected override ConsoleWindow BuildInterface(string suggestedName = "")
		{
			var window = NewWindow(0, "Firing arc");
			_focus.PopulateUiTable(window.Screen.CreateTableSegment(3, 4));
			return window;
		}
	}
}
