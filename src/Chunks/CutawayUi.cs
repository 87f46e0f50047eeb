/*
 * Builds a console window that edits the focused controller's cutaway view limits. For each axis,
 * X then Y then Z, it adds a bar for the cut line position followed by a drop-down for the cut
 * mode. Each control reads and writes the matching XViewLimits, YViewLimits or ZViewLimits through
 * lambdas on the IChunkControls focus. All strings come from one localisation file with English
 * fallbacks.
 */
using SeltaVel.Common.ChunkControls;
using SeltaVel.Constructs.Modules.Main.ChunkControls;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Simple;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Displayer.Types;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Common.Chunks
{
	public class CutawayUi : ConsoleUi<IChunkControls>
	{
		/// <summary>
		/// Shared by all instances; the static constructor fills it before any window is built.
		/// </summary>
		public static ILocFile _locFile;

		static CutawayUi()
		{
			_locFile = Loc.GetFile("Common_Chunks_CutawayUI");
		}

		public CutawayUi(IChunkControls focus) : base(focus)
		{
		}

		protected override ConsoleWindow BuildInterface(string suggestedName = "")
		{
			ConsoleWindow consoleWindow = NewWindow(0, _locFile.Get("WindowTitle", "Cutaway creator", true));
			consoleWindow.DisplayTextPrompt = false;
			// Six interpretters are added in order, so each axis's bar is immediately followed by
			// its mode drop-down.
			ScreenSegmentTable screenSegmentTable = consoleWindow.Screen.CreateTableSegment(2, 3);
			screenSegmentTable.SqueezeTable = false;
			screenSegmentTable.SpaceAbove = 20f;
			screenSegmentTable.SpaceBelow = 20f;
			// Passes -100, 100, 1 and 0 with a getter and a setter on XViewLimits.Line, so moving
			// the bar writes the X cut line directly on the controller.
			screenSegmentTable.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<IChunkControls>.Quick(_focus, -100f, 100f, 1f, 0f, M.m((IChunkControls I) => I.XViewLimits.Line), _locFile.Get("Bar_LeftRightCutter", "Left right cutter {0}m", true), (IChunkControls I, float f) => I.XViewLimits.Line = f, new ToolTip(_locFile.Get("Bar_LeftRightCutter_Tip", "Move the left to right cutting line", true), 200f)));
			// Shows the item whose LimitType equals the axis's current type and assigns the chosen
			// one back; MakeDdm builds a separate menu for each axis.
			screenSegmentTable.AddInterpretter(new DropDown<IChunkControls, LimitType>(_focus, MakeDdm(), (IChunkControls I, LimitType t) => I.XViewLimits.LimitType == t, (IChunkControls I, LimitType t) => I.XViewLimits.LimitType = t));
			// Same bar pattern as X, bound to YViewLimits.Line.
			screenSegmentTable.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<IChunkControls>.Quick(_focus, -100f, 100f, 1f, 0f, M.m((IChunkControls I) => I.YViewLimits.Line), _locFile.Get("Bar_DownUpCutter", "Down up cutter {0}m", true), (IChunkControls I, float f) => I.YViewLimits.Line = f, new ToolTip(_locFile.Get("Bar_DownUpCutter_Tip", "Move the down to up cutting line", true), 200f)));
			screenSegmentTable.AddInterpretter(new DropDown<IChunkControls, LimitType>(_focus, MakeDdm(), (IChunkControls I, LimitType t) => I.YViewLimits.LimitType == t, (IChunkControls I, LimitType t) => I.YViewLimits.LimitType = t));
			// Same bar pattern, bound to ZViewLimits.Line.
			screenSegmentTable.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<IChunkControls>.Quick(_focus, -100f, 100f, 1f, 0f, M.m((IChunkControls I) => I.ZViewLimits.Line), _locFile.Get("Bar_BackFrontCutter", "Back front cutter {0}m", true), (IChunkControls I, float f) => I.ZViewLimits.Line = f, new ToolTip(_locFile.Get("Bar_BackFrontCutter_Tip", "Move the Back to front cutting line", true), 200f)));
			screenSegmentTable.AddInterpretter(new DropDown<IChunkControls, LimitType>(_focus, MakeDdm(), (IChunkControls I, LimitType t) => I.ZViewLimits.LimitType == t, (IChunkControls I, LimitType t) => I.ZViewLimits.LimitType = t));
			return consoleWindow;
		}

		private SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAlt<LimitType> MakeDdm()
		{
			SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAlt<LimitType> dropDownMenuAlt = new SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAlt<LimitType>(TextAnchor.MiddleCenter);
			// Items are listed as Off, HighCut and LowCut; HighCut is labelled as cutting above
			// the line and LowCut as cutting below it.
			dropDownMenuAlt.SetItems(new SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAltItem<LimitType>[]
			{
				new SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAltItem<LimitType>
				{
					ObjectForAction = LimitType.Off,
					Name = _locFile.Get("DropDown_CuttingOff", "Cutting off", true),
					ToolTip = _locFile.Get("DropDown_CuttingOff_Tip", "Disable cutting in this axis", true)
				},
				new SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAltItem<LimitType>
				{
					ObjectForAction = LimitType.HighCut,
					Name = _locFile.Get("DropDown_CutAbove", "Cut above", true),
					ToolTip = _locFile.Get("DropDown_CutAbove_Tip", "Cut everything above this value", true)
				},
				new SeltaVel.Ui.Layouts.DropDowns.DropDownMenuAltItem<LimitType>
				{
					ObjectForAction = LimitType.LowCut,
					Name = _locFile.Get("DropDown_CutBelow", "Cut below", true),
					ToolTip = _locFile.Get("DropDown_CutBelow_Tip", "Cut everything below this value", true)
				}
			});
			return dropDownMenuAlt;
		}
	}
}
