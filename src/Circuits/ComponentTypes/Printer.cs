/*
 * A display component that passes its single input to its outputs and shows the input's value as
 * text built from FormatString. Run only checks readiness and forwards the input. GetString does
 * the formatting through MakeString, which falls back to plain appending when the format string
 * has no placeholder or cannot be formatted. The format text is edited in a text box, and the
 * component's width and height can be adjusted in the editor.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Texts;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
    public class Printer : Component
	{
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Printer");
		
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("3123eff0-d68f-400f-b342-c37dab159f05");
			}
		}
		
		public override int MaxInputs
		{
			get
			{
				return 1;
			}
		}
		
		public override int MaxOutputs
		{
			get
			{
				return 5;
			}
		}
		
		/// <summary>
		/// The default wraps the value in quote marks, so a value of 5 is shown as "5" with the
		/// quotes.
		/// </summary>
		[Variable(0U, "Formatter", "")]
		public VarString FormatString { get; set; } = new VarString("\"{0}\"", 50);
		
		public Printer()
		{
			CreateInput(false);
		}
		
		public override string DescribeInput(int i)
		{
			return _locFile.Get("Return_Input", "The input to be displayed", true);
		}
		
		public override string DescribeOutput(int i)
		{
			return _locFile.Get("Return_InputIsPassedDirectly", "The input is passed directly to the output", true);
		}
		
		public override string DescribeOutputLink(int index)
		{
			return _locFile.Get("Return_PassedInput", "Passed input", true);
		}
		
		public override string Description
		{
			get
			{
				return _locFile.Get("String_Description", "Simply displays the input", true);
			}
		}
		
		public override bool Run()
		{
			// The count check comes first, so OnlyBInput is only touched when an input exists. The
			// input itself is handed on rather than a float read from it.
			if ((BInputs.Count > 0) && (OnlyBInput.ReadyToRun))
			{
				AssignToOutputs(OnlyBInput);
				return true;
			}
			return false;
		}
		
		private string MakeString()
		{
			// With no input there is no value to insert, so the format text is shown as it is.
			if (BInputs.Count == 0)
				return FormatString.Us;
			
			if (FormatString.Us.Contains("{0}"))
			{
				try
				{
					// A format that contains {0} but is otherwise malformed, such as one with a
					// stray brace or a {1}, throws FormatException and falls back to appending the
					// value.
					return string.Format(FormatString.Us, OnlyBInput.GetValueString());
				}
				catch (FormatException)
				{
					return FormatString.Us + OnlyBInput.GetValueString();
				}
			}
			
			// With no placeholder the value is appended, e.g. "Speed: " and 5 give "Speed: 5".
			return FormatString.Us + OnlyBInput.GetValueString();
		}
		
		public override string GetString()
		{
			return MakeString();
		}
		
		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(2, 2);
			CreateWidthAdjuster(segment);
			CreateHeightAdjuster(segment);
			segment.AddInterpretter(TextInput<Printer>.Quick(this, M.m<Printer>(I => I.FormatString.Us), _locFile.Get("Input_DisplayString", "Display string", true), new ToolTip(_locFile.Get("Input_DisplayString_Tip", "Put a {0} in the text to include the signal value", true), 200f), (I, str) => I.FormatString.Us = str));
		}
		
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			CreateAddInputButton(segment, displayer);
			CreateAddOutputButton(segment, displayer);
		}
	}
}
