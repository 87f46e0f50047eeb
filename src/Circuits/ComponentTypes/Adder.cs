/*
 * Defines a breadboard component that sums all its inputs and writes the result to every output. A
 * fresh Adder has two inputs and one output. The common editor gives it buttons to add inputs and
 * outputs, and each count runs from 1 to 5. Run does the summing once the inputs allow it.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;
using UnityEngine;
namespace SeltaVel.Common.Circuits.ComponentTypes
{
	[LocalBoardComponentScraped("###Breadboards_Components_Adder.Attribute_Sum","Sum","Sums many inputs and result is output")]
	public class Adder:Component
	{
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("f65ec978-4d32-4632-bf1a-0f96ea386b74");
			}
		}
		/// <summary>
		/// Starts inside the 1 to 5 limits set below. The component inventory builds parts through
		/// Activator.CreateInstance, which relies on this parameterless constructor.
		/// </summary>
		public Adder()
		{
			this.CreateInput(false);
			this.CreateInput(false);
			this.CreateOutput(false);
		}
		public override string Description
		{
			get
			{
				return Adder._locFile.Get("String_Description","Adds all the inputs to form the output",true);
			}
		}
		public override string DescribeInput(int i)
		{
			return Adder._locFile.Get("Return_AllInputs","All inputs are added together to form the output",true);
		}
		public override string DescribeOutput(int i)
		{
			return Adder._locFile.Get("Return_SumOfAllOf","One of many possible outputs representing the sum of all of the inputs",true);
		}
		public override string DescribeOutputLink(int index)
		{
			return Adder._locFile.Get("Return_SumOfInputs","Sum of inputs",true);
		}
		public override int MinOutputs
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
		/// <summary>
		/// Returns false and leaves the outputs alone until AllInputsReadyOrNotLatched holds; it
		/// returns true after assigning. Null entries in BInputs are skipped. Inputs that yield a
		/// vector are added as vectors, and any other input is read as a float. With only vectors,
		/// the output is the vector sum. With at least one float, the output is the float sum plus
		/// the length of the vector sum: a vector (3,4,0) and a float 2 give 2 + 5 = 7. If every
		/// entry is null, the output is Vector3.zero.
		/// </summary>
		public override bool Run()
		{
			if(this.AllInputsReadyOrNotLatched)
			{
				// allVectors stays true while every input gives a vector; one float input switches the
				// whole sum to a scalar.
				bool allVectors=true;
				float scalarSum=0f;
				Vector3 vectorSum=Vector3.zero;
				foreach(BInput binput in this.BInputs)
				{
					Vector3 inputVector;
					if(binput==null)
					{
					}
					else if(binput.TryGetValue(out inputVector))
					{
						vectorSum+=inputVector;
					}
					else
					{
						scalarSum+=binput.GetFloat();
						allVectors=false;
					}
				}
				if(allVectors)
				{
					this.AssignToOutputs(vectorSum);
				}
				else
				{
					this.AssignToOutputs(scalarSum+vectorSum.magnitude);
				}
				return true;
			}
			return false;
		}
		public override string GetString()
		{
			return Adder._locFile.Get("Return_Symbol","Σ",true);
		}
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment,CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment,displayer);
			this.CreateAddInputButton(segment,displayer);
			this.CreateAddOutputButton(segment,displayer);
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_Components_Adder");
	}
}
