/*
 * Shows the common editor of the component selected on the shared CircuitBoardDisplay, filled by
 * the component's PopulateStandardSegment. For example, Adder adds buttons for more inputs and
 * outputs, and Clamp adds one for more outputs. The last selection is cached, so population runs
 * once per change of selection. The title uses the component's LocalBoardComponentScraped name,
 * falling back to its class name. On deselection, the table resizes to 4 by 4, the component is
 * forgotten and the prompt returns.
 */
using System.Reflection;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class CircuitComponentStandardEditorSegment:ScreenSegmentTable
	{
		public CircuitComponentStandardEditorSegment(ConsoleUiScreen ourScreen,CircuitBoardDisplay boardDisplay):base(ourScreen,4,4)
		{
			this._ourBoardDisplay=boardDisplay;
			this.SqueezeTable=false;
			this.SpaceAbove=20f;
			this.SpaceBelow=20f;
			this.NameWhereApplicable=CircuitComponentStandardEditorSegment._locFile.Get("String_Select","Select a component to edit it",true);
			this.BackgroundStyleWhereApplicable=ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackgroundWithHeader.Style;
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			if((object)this._ourBoardDisplay.SelectedComponent!=null)
			{
				// This is a reference comparison through object casts. Switching straight from one
				// component to another populates the table without the 4 by 4 resize that
				// deselection performs.
				if((object)this._selectedComponent!=(object)this._ourBoardDisplay.SelectedComponent)
				{
					this._selectedComponent=this._ourBoardDisplay.SelectedComponent;
					this._selectedComponent.PopulateStandardSegment(this,this._ourBoardDisplay);
					LocalBoardComponentScraped customAttribute=((object)this._selectedComponent).GetType().GetCustomAttribute<LocalBoardComponentScraped>();
					if(customAttribute!=null)
					{
						this.NameWhereApplicable=CircuitComponentStandardEditorSegment._locFile.Format("String_CommonEditor","{0} Common Editor",new object[]{customAttribute.Name});
					}
					else
					{
						this.NameWhereApplicable=CircuitComponentStandardEditorSegment._locFile.Format("String_CommonEditor2","{0} Common Editor",new object[]{((object)this._selectedComponent).GetType().Name});
					}
				}
			}
			else if((object)this._selectedComponent!=null)
			{
				base.Resize(4,4);
				this._selectedComponent=null;
				this.NameWhereApplicable=CircuitComponentStandardEditorSegment._locFile.Get("String_Select","Select a component to edit it",true);
			}
			// The table is drawn only while a component is selected.
			if((object)this._selectedComponent!=null)
			{
				base.UiEntry(options);
			}
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_Segments_CircuitComponentStandardEditor");
		private readonly CircuitBoardDisplay _ourBoardDisplay;
		private Component _selectedComponent;
	}
}
