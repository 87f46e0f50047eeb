/*
 * A gate that forwards its first input to all outputs while its second input is above Threshold,
 * and sends the constant FailValue otherwise. Pass and Switcher name the two inputs. Run decides
 * the state on each run and stores it in _on, and DescribeOutputLink and GetString read _on to
 * report the last state. It takes up to two inputs and one to five outputs, with Threshold and
 * FailValue set by two sliders.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
    public class Switch : Component
	{
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Switch");
		
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("581de01e-3754-45f6-9133-f51443844eca");
			}
		}
		
		/// <summary>
		/// The second input is the control signal; DescribeInput matches this by giving index 0 the
		/// passed signal and any other index the switching signal.
		/// </summary>
		public BInput Switcher
		{
			get
			{
				return SecondBInput;
			}
		}
		
		public BInput Pass
		{
			get
			{
				return OnlyBInput;
			}
		}
		
		[LocalSliderScraped(0U, "###Breadboards_Components_Switch.Attribute_Threshold", "Threshold", "Threshold on the switch signal before the switch is closed and primary input is passed to the output.", -10000f, 10000f, 0.1f, 0f)]
		public VarFloatClamp Threshold { get; set; } = new VarFloatClamp(0.5f, -10000f, 10000f, NoLimitMode.None);
		
		[LocalSliderScraped(1U, "###Breadboards_Components_Switch.Attribute_OpenValue", "Open value", "Value passed to the output when the switch is open (switch value does not pass the threshold).", -10000f, 10000f, 0.1f, 0f)]
		public Var<float> FailValue { get; set; } = new Var<float>(0f);
		
		public Switch()
		{
			CreateInput(false).Width = 10;
			CreateInput(false);
			CreateOutput(false).Width = 10;
		}
		
		public override string DescribeInput(int i)
		{
			if (i == 0)
				return _locFile.Get("Return_SwitchIsClosed", "The signal that will be passed to the output when the switch is 'closed'", true);
			
			return _locFile.Format("Return_ThresholdOfInOrder", "The switching signal. It must exceed the 'threshold' of {0} in order to 'close' the switch and pass the other signal to the output", Threshold);
		}
		
		public override string DescribeOutputLink(int index)
		{
			if (_on)
				return _locFile.Get("Return_Input", "The input", true);
			
			return _locFile.Get("Return_DefaultOpenValue", "The default open value", true);
		}
		
		public override string DescribeOutput(int i)
		{
			return _locFile.Format("Return_DefaultValueOfIsPassed", "The first input signal exits here when the switch is 'closed'. When 'open' a default value of {0} is passed", FailValue);
		}
		
		public override string Description
		{
			get
			{
                return _locFile.Format("String_Description", "Switch- passes primary input to all outputs only when the 'switcher' has a signal above {0}. Otherwise will pass a constant value of {1} to all outputs.", Threshold.Us, FailValue);
			}
		}
		
		public override int MaxInputs
		{
			get
			{
				return 2;
			}
		}
		
		public override int MaxOutputs
		{
			get
			{
				return 5;
			}
		}
		
		public override int MinOutputs
		{
			get
			{
				return 1;
			}
		}
		
		/// <summary>
		/// Holds the state from the most recent Run that went ahead. It starts open and keeps its
		/// last value while Run cannot proceed.
		/// </summary>
		private bool _on = false;
		
		public override bool Run()
		{
			// AtLeastTwoInputs is tested first, so readiness is only checked once both inputs
			// exist. If any condition is false, nothing is assigned and false is returned.
			if (AtLeastTwoInputs && Switcher.ReadyToRun && Pass.ReadyToRun)
			{
				// The comparison is strict: with Threshold 0.5, a switcher of 0.5 leaves the
				// switch open and sends FailValue, while 0.6 closes it and sends the pass input.
				if (Switcher.GetFloat() > Threshold)
				{
					_on = true;
					// OnlyBInput here is the same input that Pass returns.
					AssignToOutputs(OnlyBInput.GetCleanFloat());
				}
				else
				{
					_on = false;
					AssignToOutputs(FailValue.Us);
				}
				return true;
			}
			return false;
		}
		
		public override string GetString()
		{
			if (_on)
            {
				return "___";
            }

			return "_/_";

		}
		
		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(2, 2);
			// Both sliders find their property through the name string the lambda returns, so
			// these strings must match the property names.
			segment.AddInterpretter(Quick.SliderFromMiddle(this, t => "Threshold", null));
			segment.AddInterpretter(Quick.SliderFromMiddle(this, t => "FailValue", null));
		}
		
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			CreateAddOutputButton(segment, displayer);
		}
	}
}
