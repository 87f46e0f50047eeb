/*
 * Shows the editor for the BInput selected on the shared CircuitBoardDisplay. The last selection
 * is cached, so the input fills the table through its own PopulateSegment only when the selection
 * changes. Deselecting resizes the table to 4 by 4, clears the cache and restores the prompt
 * title. The table is drawn only while an input is selected.
 */
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class CircuitInputEditorSegment:ScreenSegmentTable
	{
		public CircuitInputEditorSegment(ConsoleUiScreen ourScreen,CircuitBoardDisplay boardDisplay):base(ourScreen,4,4)
		{
			this._ourBoardDisplay=boardDisplay;
			this.SqueezeTable=false;
			this.SpaceAbove=20f;
			this.SpaceBelow=20f;
			this.NameWhereApplicable=CircuitInputEditorSegment._locFile.Get("String_Select","Select an input to edit it",true);
			this.BackgroundStyleWhereApplicable=ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackgroundWithHeader.Style;
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			if(this._ourBoardDisplay.SelectedBInput!=null)
			{
				// A new selection sets a fixed input-editor title rather than a per-type name like
				// the component editors use.
				if(this._selectedInput!=this._ourBoardDisplay.SelectedBInput)
				{
					this._selectedInput=this._ourBoardDisplay.SelectedBInput;
					this._selectedInput.PopulateSegment(this,this._ourBoardDisplay);
					this.NameWhereApplicable=CircuitInputEditorSegment._locFile.Get("String_InputEditor","Input editor",true);
				}
			}
			else if(this._selectedInput!=null)
			{
				base.Resize(4,4);
				this._selectedInput=null;
				this.NameWhereApplicable=CircuitInputEditorSegment._locFile.Get("String_Select","Select an input to edit it",true);
			}
			if(this._selectedInput!=null)
			{
				base.UiEntry(options);
			}
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_Segments_CircuitInputEditor");
		private readonly CircuitBoardDisplay _ourBoardDisplay;
		private BInput _selectedInput;
	}
}
