/*
 * A source component with no inputs that writes one fixed float to each of its outputs every time
 * it runs. The value lives in InputValue, starts at 1, and is edited through a clamped bar in the
 * editor segment. Description and GetString both read it, so the label and text follow any edit.
 * It starts with one output and can grow to five, and its text comes from its own localisation
 * file.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Circuits.ComponentTypes.Inputs
{
	[LocalBoardComponentScraped("###Breadboards_Components_Inputs_ConstantInput.Attribute_Constant", "Constant", "Sends out a value of your choice. You'll want to use plenty of these.")]
	public class ConstantInput : Input
	{
		/// <summary>
		/// Hides Input._locFile with this type's own file, so members here look up strings under
		/// this component's keys, while DescribeInput inherited from Input still reads the base
		/// file.
		/// </summary>
		public static new ILocFile _locFile = Loc.GetFile("Breadboards_Components_Inputs_ConstantInput");
		
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("9142c70d-7833-41cd-804d-554e990b6904");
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
		
		public override string Description
		{
			get
			{
				return _locFile.Format("String_Description", "Provides a constant input of {0} (you can change the constant)", InputValue.Us);
			}
		}
		
		/// <summary>
		/// The default of 1 is what a freshly placed constant sends out until it is edited.
		/// </summary>
		[LocalVariableScraped(0U, "###Breadboards_Components_Inputs_ConstantInput.Attribute_InputValue", "The input value", "")]
		public Var<float> InputValue { get; set; } = new Var<float>(1f);
		
		public ConstantInput()
		{
			CreateOutput(false);
		}
		
		public override string DescribeOutput(int i)
		{
			return _locFile.Get("Return_ConstantValueIsOutput", "The constant value is output here", true);
		}
		
		public override string DescribeOutputLink(int index)
		{
			return _locFile.Get("Return_Constant", "A constant", true);
		}
		
		public override bool Run()
		{
			// There are no inputs to wait on, so Run never checks readiness, always returns true
			// and sends the current value again on each run.
			AssignToOutputs(InputValue.Us);
			return true;
		}
		
		public override string GetString()
		{
			return string.Format("{0}", InputValue.Us);
		}
		
		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(1, 1);
			// The bar limits edits to -10000..10000 in steps of 0.1. Its getter and setter lambdas
			// read and write InputValue.Us on the component passed in, so an edit is what the next
			// Run sends.
			segment.AddInterpretter(SubjectiveFloatClampedWithBar<ConstantInput>.Quick(this, -10000, 10000, 0.1f, M.m<ConstantInput>(I => I.InputValue.Us), _locFile.Get("Bar_ConstantValueIs", "Constant value is {0}", true), (I, f) => I.InputValue.Us = (f), new ToolTip(_locFile.Get("Bar_ConstantValueIs_Tip", "Adjust the value of this constant input", true), 200f)));
		}
		
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			CreateAddOutputButton(segment, displayer);
		}
	}
}
