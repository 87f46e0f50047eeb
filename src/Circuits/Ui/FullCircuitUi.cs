/*
 * Builds the full-screen breadboard console for one Board, with background blur enabled. A circuit
 * board window sits on the left and an editor window on the right. A single CircuitSegment owns
 * the CircuitBoardDisplay, and every editor segment is given that same display. Selecting a
 * component, input or output on the board therefore drives what the editor panels show.
 */
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Styles;
namespace SeltaVel.Common.Circuits.Ui
{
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
		/// <summary>
		/// Window 0 holds the board and window 1 holds the editors. Both hide the text prompt, and
		/// the board window is the one returned.
		/// </summary>
		protected override ConsoleWindow BuildInterface(string suggestedName = "")
		{
			float editorWidening=0.1f;
			// editorWidening shrinks the board window and widens the editor by the same amount, so the two
			// windows keep a fixed gap; with 0.1 the board is 0.65 wide and the editor starts at
			// 0.68 with width 0.3.
			ConsoleWindow boardWindow=base.NewWindow(0,FullCircuitUi._locFile.Get("Window_CircuitBoard","Circuit board",true),new StandardFractional(0.01f,0.01f,0.75f-editorWidening,0.97f));
			boardWindow.DisplayTextPrompt=false;
			ConsoleWindow editorWindow=base.NewWindow(1,FullCircuitUi._locFile.Get("Window_Editor","Editor",true),new StandardFractional(0.78f-editorWidening,0.01f,0.2f+editorWidening,0.97f));
			editorWindow.DisplayTextPrompt=false;
			// Created before the editor segments because its OurDisplay is passed to each of them
			// below.
			CircuitSegment circuitSegment=new CircuitSegment(boardWindow.Screen,this._focus);
			boardWindow.Screen.AddSegment(circuitSegment,0);
			editorWindow.Screen.AddSegment(new CircuitComponentEditorSegment(editorWindow.Screen,circuitSegment.OurDisplay),0);
			editorWindow.Screen.AddSegment(new CircuitComponentStandardEditorSegment(editorWindow.Screen,circuitSegment.OurDisplay),0);
			editorWindow.Screen.AddSegment(new CircuitInputEditorSegment(editorWindow.Screen,circuitSegment.OurDisplay),0);
			editorWindow.Screen.AddSegment(new CircuitOutputEditorSegment(editorWindow.Screen,circuitSegment.OurDisplay),0);
			editorWindow.Screen.AddSegment(new NewCircuitComponentsSegment(editorWindow.Screen,circuitSegment.OurDisplay),0);
			editorWindow.Screen.AddSegment(new BreadboardSettingsEditorSegment(editorWindow.Screen,circuitSegment.OurDisplay),0);
			return boardWindow;
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_FullCircuitUI");
	}
}
