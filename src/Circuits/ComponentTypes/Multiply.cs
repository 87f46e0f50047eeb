/*
 * A component that multiplies all of its inputs together and then by the Multiplier constant,
 * sending the result to every output. Run picks one of two paths from the type of the starting
 * input: a component-wise Vector3 product or a plain float product. It waits until every input is
 * ready and accepts one to five inputs. It starts with one input, one output and a default width
 * of 75, and the multiplier is edited with a bar from -10 to 10 in 0.1 steps.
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
using UnityEngine;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
	public class Multiply : Component
	{
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Multiply");
		
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("930e5331-cecf-408a-8d90-dac6b479d5b0");
			}
		}
		
		[LocalVariableScraped(0U, "###Breadboards_Components_Multiply.Attribute_Multiplier", "Multiplier", "")]
		public Var<float> Multiplier { get; set; } = new Var<float>(1f);
		
		public Multiply()
		{
			CreateInput(false);
			CreateOutput(false);
			Width.AlterDefault(75);
		}
		
		public override string Description
		{
			get
			{
				return _locFile.Get("String_Description", "Multiplies the inputs together and then by a constant to form the output", true);
			}
		}
		
		public override string DescribeInput(int i)
		{
            return _locFile.Format("Return_Input", "The inputs are multiplied together then multiplied by {0} to form the output(s)", Multiplier);
		}
		
		public override string DescribeOutput(int i)
		{
			return _locFile.Format("Return_OutputIs", "The output is the inputs multiplied together and then by {0}", Multiplier);
		}
		
		public override string DescribeOutputLink(int index)
		{
			return _locFile.Get("Return_MultipliedSum", "multiplied sum", true);
		}
		
		public override int MinInputs
		{
			get
			{
				return 1;
			}
		}
		
		public override int MaxInputs
		{
			get
			{
				return 5;
			}
		}
		
		public override bool Run()
		{
			if (this.AllInputsReady)
			{
				Vector3 result;
				// The starting value's type decides the whole path: if it yields a Vector3, every
				// further input is read as a vector too.
				if (OnlyBInput.TryGetValue<Vector3>(out result))
                {
					for (int i = 1; i < BInputs.Count; i++)
					{
						Vector3 factor;
						// Inputs that do not yield a Vector3 are skipped rather than stopping the
						// run. Example: (1,2,3) scaled by (2,2,2) gives (2,4,6), and a Multiplier
						// of 0.5 turns that into (1,2,3).
						if (BInputs[i].TryGetValue<Vector3>(out factor))
                        {
							result.Scale(factor);
                        }
					}
					AssignToOutputs(result * Multiplier);
				}
				else
                {
					// Float path: the starting input times every further input, e.g. 2 × 3 × 4 =
					// 24, then × a Multiplier of 0.5 gives 12. With a single input, only the
					// multiplier is applied.
					float product = OnlyBInput.GetFloat();
					for (int i = 1; i < BInputs.Count; i++)
					{
						product *= BInputs[i].GetFloat();
					}
					AssignToOutputs(product * Multiplier);
				}
				return true;
			}
			// When any input is not ready, nothing is assigned and false is returned.
			return false;
		}
		
		public override string GetString()
		{
			return $"x{Multiplier}";
		}
		
		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(1, 1);
			segment.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<Multiply>.Quick(this, -10, 10, 0.1f, 1, M.m<Multiply>(I => I.Multiplier.Us), _locFile.Get("Bar_Multiplier", "Multiplier {0}", true), (I, f) => I.Multiplier.Us = (f), new ToolTip(_locFile.Get("Bar_Multiplier_Tip", "Change the multiplier that is applied here", true), 200f)));
		}
		
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			CreateAddInputButton(segment, displayer);
			CreateAddOutputButton(segment, displayer);
		}
	}
}
