/*
 * Builds the console tab that edits an AdvStimuliiModule's bindings. It shows a 5 by 5 grid of
 * 100-pixel buttons, one per stimulus, each cycling its binding on click and colouring itself from
 * the module's current state. Below the grid come help text and the copy, paste and spread
 * buttons. Every button reads and writes the focused module through delegates, so colours follow
 * the module's state as it changes. Drive stimuli appear only when AllowLinkageToDrives is set at
 * build time.
 */
using System;
using SeltaVel.Core.Help;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters;
using SeltaVel.Ui.Consoles.Interpretters.Simple;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Common.Controls.AdvStimulii
{
	public class ControlUiTab : SuperScreen<AdvStimuliiModule>
	{
		/// <summary>
		/// Shared localisation file; each Get or Format call passes a key together with default
		/// English text.
		/// </summary>
		public static ILocFile _locFile = Loc.GetFile("Common_Controls_AdvStimulii_ControlUITab");

		private string _name;

		/// <summary>
		/// Optional note, shown under the grid only when non-null.
		/// </summary>
		private string _extraInfo;

		public override Content Name
		{
			get
			{
				// The tab title is the name passed to the constructor, paired with a fixed tooltip
				// text.
				return new Content(this._name, new ToolTip(ControlUiTab._locFile.Get("Tip_AdvControllerOptions", "Hook the block up to adv controller options (or adv ACB inputs, and primary / secondary and tertiary drives)", true), 200f));
			}
		}

		public ControlUiTab(ConsoleWindow window, AdvStimuliiModule focus, string name, string extraInfo = null) : base(window, focus)
		{
			this._name = name;
			this._extraInfo = extraInfo;
		}

		public override void Build()
		{
			// Add receives positions as x then y and hands them to the table as y then x. Letter
			// pairs T/G, Y/H, U/J, I/K and O/L run across x 0 to 4 on y 0 and 1. The arrows sit on
			// y 2 and 3 in an inverted T around x 3, and the drives take y 4.
			ScreenSegmentTable screenSegmentTable = base.CreateTableSegment(5, 5);
			this.Add(screenSegmentTable, enumStimulus.T, 0, 0);
			this.Add(screenSegmentTable, enumStimulus.G, 0, 1);
			this.Add(screenSegmentTable, enumStimulus.Y, 1, 0);
			this.Add(screenSegmentTable, enumStimulus.H, 1, 1);
			this.Add(screenSegmentTable, enumStimulus.U, 2, 0);
			this.Add(screenSegmentTable, enumStimulus.J, 2, 1);
			this.Add(screenSegmentTable, enumStimulus.I, 3, 0);
			this.Add(screenSegmentTable, enumStimulus.K, 3, 1);
			this.Add(screenSegmentTable, enumStimulus.O, 4, 0);
			this.Add(screenSegmentTable, enumStimulus.L, 4, 1);
			this.Add(screenSegmentTable, enumStimulus.up, 3, 2);
			this.Add(screenSegmentTable, enumStimulus.down, 3, 3);
			this.Add(screenSegmentTable, enumStimulus.left, 2, 3);
			this.Add(screenSegmentTable, enumStimulus.right, 4, 3);
			// Checked once while building, so changing AllowLinkageToDrives later does not add or
			// remove the drive buttons until Build runs again.
			if (base._focus.AllowLinkageToDrives)
			{
				this.Add(screenSegmentTable, enumStimulus.primary, 0, 4);
				this.Add(screenSegmentTable, enumStimulus.secondary, 1, 4);
				this.Add(screenSegmentTable, enumStimulus.tertiary, 2, 4);
			}
			// Cells that received no button get a 100-pixel Blank, so the grid keeps its shape
			// when the drive row is absent.
			this.Fill(screenSegmentTable);
			if (this._extraInfo != null)
			{
				base.CreateStandardSegment(InsertPosition.OnCursor).AddInterpretter<StringDisplay>(StringDisplay.Quick(this._extraInfo));
			}
			base.CreateSpace(0);
			string s = ControlUiTab._locFile.Get("String_AutomaticControlBlockAcb", "Green is a positive input. Red is negative input. Each component can have three of each. For use with \"Complex Controller\" block and \"Automatic Control Block (ACB)\"", true);
			base.CreateStandardSegment(InsertPosition.OnCursor).AddInterpretter<StringDisplay>(StringDisplay.Quick(s));
			base.CreateSpace(30);
			base.CreateHeader(ControlUiTab._locFile.Get("Header_AdvancedSettings", "Advanced settings", true), new ToolTip(ControlUiTab._locFile.Get("Header_AdvancedSettings_Tip", "Copy, paste and spread these settings between other controllable blocks", true), 200f), InsertPosition.OnCursor);
			ScreenSegmentTable screenSegmentTable2 = base.CreateTableSegment(3, 1);
			screenSegmentTable2.SqueezeTable = false;
			screenSegmentTable2.SpaceBelow = 20f;
			screenSegmentTable2.AddInterpretter<SubjectiveButton<AdvStimuliiModule>>(SubjectiveButton<AdvStimuliiModule>.Quick(base._focus, ControlUiTab._locFile.Get("Button_Copy", "Copy to clipboard", true), new ToolTip(ControlUiTab._locFile.Get("Button_Copy_Tip", "Copy the settings of this tab to the clipboard", true), 200f), delegate(AdvStimuliiModule I)
			{
				CopyPaster.Copy<AdvStimuliiModule>(I);
			}));
			SubjectiveButton<AdvStimuliiModule> subjectiveButton = screenSegmentTable2.AddInterpretter<SubjectiveButton<AdvStimuliiModule>>(SubjectiveButton<AdvStimuliiModule>.Quick(base._focus, ControlUiTab._locFile.Get("Button_Paste", "Paste from clipboard", true), new ToolTip(ControlUiTab._locFile.Get("Button_Paste_Tip", "Paste settings that are in the clipboard to this block", true), 200f), new Action<AdvStimuliiModule>(CopyPaster.Paste<AdvStimuliiModule>)));
			// Paste is drawn grey, both its text and its body, while CopyPaster reports nothing
			// ready for this module type, and white otherwise.
			subjectiveButton.TextColor = M.m<AdvStimuliiModule>(delegate(AdvStimuliiModule I)
			{
				if (!CopyPaster.ReadyToPaste<AdvStimuliiModule>(I))
				{
					return Color.grey;
				}
				return Color.white;
			});
			subjectiveButton.Color = M.m<AdvStimuliiModule>(delegate(AdvStimuliiModule I)
			{
				if (!CopyPaster.ReadyToPaste<AdvStimuliiModule>(I))
				{
					return Color.grey;
				}
				return Color.white;
			});
			screenSegmentTable2.AddInterpretter<SubjectiveButton<AdvStimuliiModule>>(SubjectiveButton<AdvStimuliiModule>.Quick(base._focus, ControlUiTab._locFile.Get("Button_TouchingSimilarComponents", "Spread to touching similar components", true), new ToolTip(ControlUiTab._locFile.Get("Button_TouchingSimilarComponents_Tip", "Spread these settings to all components that touch this component that are of the same type", true), 200f), delegate(AdvStimuliiModule I)
			{
				AdvControlSpread.Spread(I);
			}));
		}

		private void Fill(ScreenSegmentTable table)
		{
			table.FillEmpty(new Blank(100f));
		}

		private void Add(ScreenSegmentTable table, enumStimulus stimulus, int x, int y)
		{
			// The click handler calls SetStimulus, so each press steps the binding through
			// unbound, positive, negative and back to unbound.
			SubjectiveButton<AdvStimuliiModule> subjectiveButton = new SubjectiveButton<AdvStimuliiModule>(base._focus, M.m<AdvStimuliiModule>(ControlUiTab.GetStimulusName(stimulus)), M.m<AdvStimuliiModule>(new ToolTip(ControlUiTab._locFile.Format("Button_RespondPositivelyGreen", "Hook up the block to respond positively (green) or negatively (red) to the {0}. Click the button to toggle between positive, negative and no response.", ControlUiTab.GetStimulusDescritpionName(stimulus)), 200f)), null, delegate(AdvStimuliiModule I)
			{
				I.SetStimulus(stimulus);
			});
			// One colour source serves both text and body: green when the stimulus is in a
			// positive slot, red when it is only in a negative slot, and white when unbound.
			// Positive is tested first, so a stimulus on both sides shows green.
			IVS<Color, AdvStimuliiModule> ivs = M.m<AdvStimuliiModule>(delegate(AdvStimuliiModule I)
			{
				if (!I.HasPositiveStimulus(stimulus))
				{
					if (I.HasNegativeStimulus(stimulus))
					{
						return Color.red;
					}
					return Color.white;
				}
				else
				{
					return Color.green;
				}
			});
			subjectiveButton.TextColor = ivs;
			subjectiveButton.Color = ivs;
			subjectiveButton.PrescribedWidth = new PixelSizing(100f, Dimension.Width);
			subjectiveButton.PrescribedHeight = new PixelSizing(100f, Dimension.Height);
			table.AddInterpretter<SubjectiveButton<AdvStimuliiModule>>(subjectiveButton, y, x);
		}

		/// <summary>
		/// Drive stimuli get localised ordinal labels; every other stimulus shows its enum name,
		/// such as T or up.
		/// </summary>
		private static string GetStimulusName(enumStimulus stimulus)
		{
			switch (stimulus)
			{
			case enumStimulus.primary:
				return ControlUiTab._locFile.Get("Return_First", "first", true);
			case enumStimulus.secondary:
				return ControlUiTab._locFile.Get("Return_Second", "second", true);
			case enumStimulus.tertiary:
				return ControlUiTab._locFile.Get("Return_Third", "third", true);
			default:
				return stimulus.ToString();
			}
		}

		/// <summary>
		/// Supplies the tooltip's placeholder text. Drives get their own phrase, while others
		/// become the enum name followed by "stimulus", such as "T stimulus", through the
		/// Return_Stimulus format.
		/// </summary>
		private static string GetStimulusDescritpionName(enumStimulus stimulus)
		{
			switch (stimulus)
			{
			case enumStimulus.primary:
				return ControlUiTab._locFile.Get("Return_FirstStimulusDrive", "first stimulus drive", true);
			case enumStimulus.secondary:
				return ControlUiTab._locFile.Get("Return_SecondStimulusDrive", "second stimulus drive", true);
			case enumStimulus.tertiary:
				return ControlUiTab._locFile.Get("Return_ThirdStimulusDrive", "third stimulus drive", true);
			default:
				return ControlUiTab._locFile.Format("Return_Stimulus", "{0} stimulus", stimulus);
			}
		}
	}
}
