/*
 * A source component that sends a new random number, drawn between the lower and upper limits of
 * RandomLimits, to its output on every run. The limits default to 0 and 1 and are edited with a
 * two-nub bar, both ends clamped to -10000..10000. Description and GetString both show the current
 * limits. Its minimum and maximum output counts are both 1.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using UnityEngine;

namespace SeltaVel.Common.Circuits.ComponentTypes.Inputs
{
	[LocalBoardComponentScraped("###Breadboards_Components_Inputs_RandomInput.Attribute_Constant", "Random number", "Sends out a random number picked from between two limits")]
	public class RandomInput : Input
	{
		public static new ILocFile _locFile = Loc.GetFile("Breadboards_Components_Inputs_RandomInput");
		
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("268b7db2-bccf-41fd-8cfa-3f21d2f2bacb");
			}
		}
		
		public override int MaxOutputs
		{
			get
			{
				return 1;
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
				return _locFile.Format("String_Description", "Provides a random output between {0} and {1} (you can change the limits)", RandomLimits.Lower, RandomLimits.Upper);
			}
		}
		
		/// <summary>
		/// Default pair (0, 1), clamped to the same -10000..10000 range that the slider attribute
		/// declares.
		/// </summary>
		[Slider(0U, "Number selected between {0} and {1}", "Min and max values for the random number", -10000f, 10000f, 0.1f)]
		public VarVector2PairClamp RandomLimits { get; set; } = new VarVector2PairClamp(new Vector2(0f, 1f), 0f, -10000f, 10000f, NoLimitMode.None);
		
		public RandomInput()
		{
			CreateOutput(false);
		}
		
		public override string DescribeOutput(int i)
		{
			return _locFile.Get("Return_ConstantValueIsOutput", "The random value is output here", true);
		}
		
		public override string DescribeOutputLink(int index)
		{
			return _locFile.Get("Return_Constant", "A randomly selected value", true);
		}
		
		public override bool Run()
		{
			// RndBetween is read once per run, so successive runs can send different values; Run
			// never waits and always returns true.
			AssignToOutputs(RandomLimits.RndBetween);
			return true;
		}
		
		public override string GetString()
		{
			// With the default limits this gives "RND[0:1]".
			return $"RND[{RandomLimits.Lower}:{RandomLimits.Upper}]";
		}
		
		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateSegment(segment, displayer);
			segment.Resize(1, 10);
			// The bar is bound to RandomLimits through the name string the lambda returns, so
			// renaming the property means changing this string too.
			segment.AddInterpretter(Quick.DoubleNubBar(this, x => "RandomLimits", null));
		}
		
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			CreateAddOutputButton(segment, displayer);
		}
	}
}
