/*
 * Shows a settings table for the breadboard itself in the editor window, with a toggle and a
 * slider for the board's grid.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Displayer.Types;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class BreadboardSettingsEditorSegment:ScreenSegmentTable
	{
		/// <summary>
		/// Keeps the shared display so UiEntry can reach its OurBoard. The table starts at 4 by 4,
		/// with a dark headed background and 20 units of space above and below.
		/// </summary>
		public BreadboardSettingsEditorSegment(ConsoleUiScreen ourScreen,CircuitBoardDisplay boardDisplay):base(ourScreen,4,4)
		{
			this._ourBoardDisplay=boardDisplay;
			this.SqueezeTable=false;
			this.SpaceAbove=20f;
			this.SpaceBelow=20f;
			this.NameWhereApplicable=BreadboardSettingsEditorSegment._locFile.Format("String_SettingsOf","Settings of the breadboard itself",new object[0]);
			this.BackgroundStyleWhereApplicable=ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackgroundWithHeader.Style;
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			base.Resize(2,1);
			// The lambdas bind the toggle and slider to the board properties named GridEnabled and
			// GridSize. Both are added on every entry after the 2 by 1 resize, and base.UiEntry
			// then draws them.
			this.AddInterpretter(Quick.Toggle<Board>(this._ourBoardDisplay.OurBoard,(Board t)=>"GridEnabled"));
			this.AddInterpretter(Quick.Slider<Board>(this._ourBoardDisplay.OurBoard,(Board t)=>"GridSize",null));
			base.UiEntry(options);
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_Segments_BreadboardSettingsEditor");
		private readonly CircuitBoardDisplay _ourBoardDisplay;
	}
}
