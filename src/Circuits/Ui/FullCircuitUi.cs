using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Styles;
namespace SeltaVel.Common.Circuits.Ui
{
	/// <summary>
	/// Console UI with two windows over one Board: the board view and a side editor panel.
	/// </summary>
	public class FullCircuitUi:ConsoleUi<Board>
	{
		public FullCircuitUi(Board focus):base(focus)
		{
		}
		public override void SetGuiSettings()
		{
			base.SetGuiSettings();
			this.GuiSettings.ApplyBlur=true;
		}
		protected override ConsoleWindow BuildInterface(string suggestedName = "")
		{
			float num=0.1f;
			// num shrinks the board window and widens the editor by the same amount, so the two
			// windows keep a fixed gap; with 0.1 the board is 0.65 wide and the editor starts at
			// 0.68 with width 0.3.
			ConsoleWindow consoleWindow=base.NewWindow(0,FullCircuitUi._locFile.Get("Window_CircuitBoard","Circuit board",true),new StandardFractional(0.01f,0.01f,0.75f-num,0.97f));
			consoleWindow.DisplayTextPrompt=false;
			ConsoleWindow consoleWindow2=base.NewWindow(1,FullCircuitUi._locFile.Get("Window_Editor","Editor",true),new StandardFractional(0.78f-num,0.01f,0.2f+num,0.97f));
			consoleWindow2.DisplayTextPrompt=false;
			// Every editor segment shares circuitSegment.OurDisplay, so selection made on the
			// board is what the editor panels read each frame.
			CircuitSegment circuitSegment=new CircuitSegment(consoleWindow.Screen,this._focus);
			consoleWindow.Screen.AddSegment(circuitSegment,0);
			consoleWindow2.Screen.AddSegment(new CircuitComponentEditorSegment(consoleWindow2.Screen,circuitSegment.OurDisplay),0);
			consoleWindow2.Screen.AddSegment(new CircuitComponentStandardEditorSegment(consoleWindow2.Screen,circuitSegment.OurDisplay),0);
			consoleWindow2.Screen.AddSegment(new CircuitInputEditorSegment(consoleWindow2.Screen,circuitSegment.OurDisplay),0);
			consoleWindow2.Screen.AddSegment(new CircuitOutputEditorSegment(consoleWindow2.Screen,circuitSegment.OurDisplay),0);
			consoleWindow2.Screen.AddSegment(new NewCircuitComponentsSegment(consoleWindow2.Screen,circuitSegment.OurDisplay),0);
			consoleWindow2.Screen.AddSegment(new BreadboardSettingsEditorSegment(consoleWindow2.Screen,circuitSegment.OurDisplay),0);
			// Only the board window is returned; the editor window is still built and filled
			// above.
			return consoleWindow;
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_FullCircuitUI");
	}
}
