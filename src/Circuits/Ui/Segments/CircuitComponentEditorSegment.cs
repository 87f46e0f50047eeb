/*
 * Shows the type-specific editor of the component selected on the shared CircuitBoardDisplay. It
 * caches the last selected component, so the component fills the table through PopulateSegment
 * only when the selection changes, not on every UI pass. The panel title comes from the
 * component's LocalBoardComponentScraped name, or from its class name when that attribute is
 * absent. When the selection clears, the table resizes back to 4 by 4, the cache is dropped and
 * the prompt title returns.
 */
using System.Reflection;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class CircuitComponentEditorSegment:ScreenSegmentTable
	{
		public CircuitComponentEditorSegment(ConsoleUiScreen ourScreen,CircuitBoardDisplay boardDisplay):base(ourScreen,4,4)
		{
			this._ourBoardDisplay=boardDisplay;
			this.SqueezeTable=false;
			this.SpaceAbove=20f;
			this.SpaceBelow=20f;
			this.NameWhereApplicable=CircuitComponentEditorSegment._locFile.Get("String_Select","Select a component to edit it",true);
			this.BackgroundStyleWhereApplicable=ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackgroundWithHeader.Style;
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			// The object casts make these reference comparisons, so any different instance counts
			// as a new selection.
			if((object)this._ourBoardDisplay.SelectedComponent!=null)
			{
				if((object)this._selectedComponent!=(object)this._ourBoardDisplay.SelectedComponent)
				{
					this._selectedComponent=this._ourBoardDisplay.SelectedComponent;
					this._selectedComponent.PopulateSegment(this,this._ourBoardDisplay);
					LocalBoardComponentScraped customAttribute=((object)this._selectedComponent).GetType().GetCustomAttribute<LocalBoardComponentScraped>();
					if(customAttribute!=null)
					{
						this.NameWhereApplicable=CircuitComponentEditorSegment._locFile.Format("String_Editor","{0} Editor",new object[]{customAttribute.Name});
					}
					else
					{
						this.NameWhereApplicable=CircuitComponentEditorSegment._locFile.Format("String_Editor2","{0} Editor",new object[]{((object)this._selectedComponent).GetType().Name});
					}
				}
			}
			else if((object)this._selectedComponent!=null)
			{
				base.Resize(4,4);
				this._selectedComponent=null;
				this.NameWhereApplicable=CircuitComponentEditorSegment._locFile.Get("String_Select","Select a component to edit it",true);
			}
			// Skipping the base call while nothing is selected leaves the table undrawn.
			if((object)this._selectedComponent!=null)
			{
				base.UiEntry(options);
			}
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_Segments_CircuitComponentEditor");
		private readonly CircuitBoardDisplay _ourBoardDisplay;
		private Component _selectedComponent;
	}
}
