/*
 * Shows the editor for the AOutput selected on the shared CircuitBoardDisplay. The last selection
 * is cached, so the output fills the table through its own PopulateSegment only when the selection
 * changes. Deselecting resizes the table to 4 by 4, clears the cache and restores the prompt
 * title. The table is drawn only while an output is selected.
 */
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class CircuitOutputEditorSegment:ScreenSegmentTable
	{
		public CircuitOutputEditorSegment(ConsoleUiScreen ourScreen,CircuitBoardDisplay boardDisplay):base(ourScreen,4,4)
		{
			this._ourBoardDisplay=boardDisplay;
			this.SqueezeTable=false;
			this.SpaceAbove=20f;
			this.SpaceBelow=20f;
			this.NameWhereApplicable=CircuitOutputEditorSegment._locFile.Get("String_Select","Select an output to edit it",true);
			this.BackgroundStyleWhereApplicable=ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackgroundWithHeader.Style;
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			if(this._ourBoardDisplay.SelectedAOutput!=null)
			{
				// A new selection sets a fixed output-editor title rather than a per-type name
				// like the component editors use.
				if(this._selectedOutput!=this._ourBoardDisplay.SelectedAOutput)
				{
					this._selectedOutput=this._ourBoardDisplay.SelectedAOutput;
					this._selectedOutput.PopulateSegment(this,this._ourBoardDisplay);
					this.NameWhereApplicable=CircuitOutputEditorSegment._locFile.Get("String_OutputEditor","Output editor",true);
				}
			}
			else if(this._selectedOutput!=null)
			{
				base.Resize(4,4);
				this._selectedOutput=null;
				this.NameWhereApplicable=CircuitOutputEditorSegment._locFile.Get("String_Select","Select an output to edit it",true);
			}
			if(this._selectedOutput!=null)
			{
				base.UiEntry(options);
			}
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_Segments_CircuitOutputEditor");
		private readonly CircuitBoardDisplay _ourBoardDisplay;
		private AOutput _selectedOutput;
	}
}
