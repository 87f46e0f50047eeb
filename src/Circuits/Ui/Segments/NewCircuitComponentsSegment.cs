/*
 * Shows the component count against a cap and, below the cap, two panels of buttons that add new
 * components to the board. One panel holds types that derive from Input, and the other holds every
 * other valid type the board offers. A click creates an instance through the type's parameterless
 * constructor and hands it to the shared CircuitBoardDisplay. Tooltips work by giving each label a
 * key string and matching GUI.tooltip against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static SeltaVel.Common.Circuits.BoardTypes;
using SeltaVel.Common.Circuits.ComponentTypes.Inputs;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Elements;
using SeltaVel.Ui.Tips;
using UnityEngine;
using Input = SeltaVel.Common.Circuits.ComponentTypes.Inputs.Input;
namespace SeltaVel.Common.Circuits.Ui.Segments
{
	public class NewCircuitComponentsSegment:ScreenSegmentAbstract
	{
		public NewCircuitComponentsSegment(ConsoleUiScreen ourScreen,CircuitBoardDisplay boardDisplay):base(ourScreen)
		{
			this._ourBoardDisplay=boardDisplay;
		}
		protected override void UiEntry(ScreenSegmentDisplayOptions options)
		{
			// The count of the board's Packages is what is shown as the number of components used.
			int count=this._ourBoardDisplay.OurBoard.Packages.Count;
			int maxComponents=9990;
			options._s.Display.DisplayText.Layout(NewCircuitComponentsSegment._locFile.Format("Display_ComponentsUsed","<b>{0} / {1} components used</b>",new object[]{count,maxComponents}),"compCount",new GUILayoutOption[0]);
			// Matching GUI.tooltip against the "compCount" key given to Layout detects the pointer
			// over the count label.
			if(GUI.tooltip=="compCount")
			{
				TipDisplayer.Instance.SetTip(new ToolTip(NewCircuitComponentsSegment._locFile.Get("Tip_NotSave","You cannot exceed this maximum number of components (or the breadboard will not save!)",true),200f));
			}
			GUILayout.Space(30f);
			// No new components are offered once the board holds maxComponents parts, the limit the tooltip
			// warns about for saving.
			if(count<maxComponents)
			{
				// These queries are lazy, so both panels re-filter AvailableComponentTypes on each
				// UI pass. An invalid type appears in neither panel, and every valid type appears
				// in exactly one.
				var availableComponentTypes=from t in this._ourBoardDisplay.OurBoard.AvailableComponentTypes
				where t.Valid
				select t;
				var inputs=from t in availableComponentTypes
				where typeof(Input).IsAssignableFrom(t.Type)
				select t;
				this.DoPanel(options,NewCircuitComponentsSegment._locFile.Get("Section_NewInputInventory","New Input Inventory",true),inputs);
				GUILayout.Space(30f);
				IEnumerable<ComponentType> nonInputComponentTypes=from t in availableComponentTypes
				where !typeof(Input).IsAssignableFrom(t.Type)
				select t;
				this.DoPanel(options,NewCircuitComponentsSegment._locFile.Get("Section_NewComponentInventory","New Component Inventory",true),nonInputComponentTypes);
			}
		}
		/// <summary>
		/// Lays out the given types as buttons in rows of four inside a headed vertical group. For
		/// example, six types fill one row of four and one row of two.
		/// </summary>
		private void DoPanel(ScreenSegmentDisplayOptions options,string panelName,IEnumerable<ComponentType> componentTypes)
		{
			int buttonIndex=0;
			GUILayout.BeginVertical(panelName,ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackgroundWithHeader.Style,new GUILayoutOption[0]);
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			foreach(ComponentType componentType in componentTypes)
			{
				// Wraps to a new row every 4 buttons; at buttonIndex 0 this closes and reopens the row
				// begun above, adding an empty row.
				if(buttonIndex%4==0)
				{
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				}
				// The type's hash code, as text, keys its tooltip, so hovering a button shows that
				// type's own tip.
				string tipKey=componentType.GetHashCode().ToString();
				if(options._s.Circuits.Component.LayoutButton(componentType.GetName(),tipKey,new GUILayoutOption[0])==InputType.Clicked)
				{
					// Activator.CreateInstance throws unless the type has a public parameterless
					// constructor.
					Component component=(Component)Activator.CreateInstance(componentType.Type);
					this._ourBoardDisplay.AddANewComponent(component);
				}
				if(GUI.tooltip==tipKey)
				{
					TipDisplayer.Instance.SetTip(componentType.GetToolTip());
				}
				buttonIndex++;
			}
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_UI_Segments_NewCircuitComponents");
		private readonly CircuitBoardDisplay _ourBoardDisplay;
	}
}
