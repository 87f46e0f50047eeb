/*
 * Defines a one-input component that clamps a float between an editable lower and upper bound and
 * copies the result to up to five outputs. The bounds live in MinMax, which is read by Run, the
 * output description, the GetString label and the two editor bars. An edit made through a bar
 * therefore shows in the next Run and in the label.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Help;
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
	[LocalBoardComponentScraped("###Breadboards_Components_Clamp.Attribute_Clamp","Clamp","Limits the input between an adjustable minimum and maximum, and outputs it.")]
	public class Clamp:Component
	{
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("c9fbe91c-eedd-44d9-a4ef-442a18d3d4be");
			}
		}
		public override string Description
		{
			get
			{
				return Clamp._locFile.Get("String_Description","Clamps the input between min and max and outputs it",true);
			}
		}
		public override string DescribeInput(int i)
		{
			return Clamp._locFile.Get("Return_Input","The input that will be clamped",true);
		}
		public override string DescribeOutput(int i)
		{
			return Clamp._locFile.Format("Return_InputIsOutput","The input is output here having been clamped between {0} and {1}.",new object[]
			{
				this.MinMax.Lower,
				this.MinMax.Upper
			});
		}
		public override string DescribeOutputLink(int index)
		{
			return Clamp._locFile.Get("Return_ClampedResult","Clamped result",true);
		}
		/// <summary>
		/// Defaults to a lower bound of -100 and an upper bound of 100. The bars in PopulateSegment
		/// write Lower and Upper directly.
		/// </summary>
		[LocalVariableScrapedAttribute(0u,"###Breadboards_Components_Clamp.Attribute_Min","Min and max","The clamping values")]
		public VarVector2Pair MinMax
		{
			get;
			set;
		}=new VarVector2Pair(new Vector2(-100f,100f),0f);
		/// <summary>
		/// Creates the single input and the first output. MinInputs and MaxInputs are both 1, so
		/// only outputs can be added later. The default width becomes 75.
		/// </summary>
		public Clamp()
		{
			this.CreateInput(false);
			this.CreateOutput(false);
			this.Width.AlterDefault(75f);
		}
		/// <summary>
		/// Returns false until the only input is ready. Once it is ready, it reads the input as a
		/// float, clamps it with the current bounds and assigns the result to all outputs.
		/// </summary>
		public override bool Run()
		{
			if(this.OnlyBInput.ReadyToRun)
			{
				this.AssignToOutputs(Clamping.Clamp(this.OnlyBInput.GetFloat(),this.MinMax.Lower,this.MinMax.Upper));
				return true;
			}
			return false;
		}
		/// <summary>
		/// Board label built from the current bounds, for example "-100-&gt;100" with the defaults.
		/// </summary>
		public override string GetString()
		{
			return string.Format("{0}->{1}",this.MinMax.Lower,this.MinMax.Upper);
		}
		public override int MaxInputs
		{
			get
			{
				return 1;
			}
		}
		public override int MinInputs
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
		public override int MinOutputs
		{
			get
			{
				return 1;
			}
		}
		/// <summary>
		/// Offers only an add-output button, since the input count is fixed at one.
		/// </summary>
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment,CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment,displayer);
			this.CreateAddOutputButton(segment,displayer);
		}
		/// <summary>
		/// Lays out a 2 by 2 table and adds one bar for each bound. Each bar's getter and setter
		/// act on the Clamp passed in, and each bar has its own tooltip.
		/// </summary>
		public override void PopulateSegment(CircuitComponentEditorSegment segment,CircuitBoardDisplay displayer)
		{
			segment.Resize(2,2);
			segment.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<Clamp>.Quick(this,-10000f,10000f,0.1f,0f,M.m<Clamp>((Clamp I)=>I.MinMax.Lower),Clamp._locFile.Get("Bar_MinimumValue","Minimum value {0}",true),delegate(Clamp I,float f)
			{
				I.MinMax.Lower=f;
			},new ToolTip(Clamp._locFile.Get("Bar_MinimumValue_Tip","The output will never be lower than this",true),200f)));
			segment.AddInterpretter(SubjectiveFloatClampedWithBarFromMiddle<Clamp>.Quick(this,-10000f,10000f,0.1f,0f,M.m<Clamp>((Clamp I)=>I.MinMax.Upper),Clamp._locFile.Get("Bar_MaximumValue","Maximum value {0}",true),delegate(Clamp I,float f)
			{
				I.MinMax.Upper=f;
			},new ToolTip(Clamp._locFile.Get("Bar_MaximumValue_Tip","The output will never be higher than this",true),200f)));
		}
		public static ILocFile _locFile=Loc.GetFile("Breadboards_Components_Clamp");
	}
}
