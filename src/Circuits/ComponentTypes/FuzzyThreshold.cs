/*
 * Compares its single input against a threshold drawn at random from ThresholdLimits and writes 1
 * or 0 to output 0, with the opposite value on output 1 when a second output is added. Above
 * chooses whether the trigger condition is input greater than or less than the threshold. The
 * threshold is cached, with negative infinity meaning "not drawn". Every trigger and every edit of
 * the limits clears it, so the next read of ThresholdNow draws a new value.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Help;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using UnityEngine;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
	[LocalBoardComponentScraped("###Breadboards_Components_FuzzyThreshold.Attribute_Threshold", "Threshold","The first output is 1 when the input exceeds a threshold. The second output is 1 when the threshold is not exceeded.")]
	public class FuzzyThreshold : Component
	    {
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Threshhold");

		public FuzzyThreshold()
		{
			CreateInput();
			CreateOutput();
			Width.AlterDefault(75);

			// Hooks limit edits to ThresholdsChanged, so a threshold drawn from the old range is
			// discarded.
			ThresholdLimits.SetChangeAction(ThresholdsChanged);
		}

        public override string DescribeInput(int i)
        {
            return _locFile.Get("Input", "The value to be checked against");
        }

        public override string DescribeOutput(int i)
        {
            if (i == 0)
                return _locFile.Get("Output", "1 if input exceeds threshold, 0 otherwise");
            else
                return _locFile.Get("OutputOpposite", "[opposite] 0 if input exceeds threshold, 1 otherwise");
        }

        public override Guid ComponentTypeId => new("b5b8adb4-4ea8-466e-8069-a9307b3df908");

		public override string Description { get; }

        public override string DescribeOutputLink(int index)
        {
            if (index == 0)
                return _locFile.Get("OutputLink", "1 if input exceeds threshold, 0 otherwise");
                return _locFile.Get("OutputLinkOpposite", "[opposite] 0 if input exceeds threshold, 1 otherwise");
        }

        [Slider(0,"Threshold selected between {0} and {1}","Min and max values for the threshold",-10000, 10000, 0.1f)]
	    public VarVector2PairClamp ThresholdLimits { get; set; } = new(new Vector2(0.5f, 1), 0, -10000, 10000);

	    [Variable(1, "Trigger when above the threshold", "Untoggle for triggering when below the threshold")]
	    public VarBool Above { get; set; } = new(true);

		/// <summary>
		/// Negative infinity is the "draw again" marker that ThresholdNow checks.
		/// </summary>
		float _thresholdNow = float.NegativeInfinity;

        public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
        {
            base.PopulateSegment(segment, displayer);
            segment.Resize(1, 10);
            segment.AddInterpretter(Quick.DoubleNubBar(this, t => "ThresholdLimits"));
            segment.AddInterpretter(Quick.Toggle(this, t => "Above"));
        }

        public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
        {
            base.PopulateStandardSegment(segment, displayer);
            CreateAddOutputButton(segment, displayer);
        }

        void ThresholdsChanged(Vector2 newThresholds, Vector2 arg2, ChangeFunctionCallType arg3)		{
            _thresholdNow = float.NegativeInfinity;
        }


		float ThresholdNow		{
			get
			{
				// The first read after a reset picks a value between Lower and Upper and keeps it
				// until the next trigger or limit change.
				if (_thresholdNow == float.NegativeInfinity)
				{
					_thresholdNow = Aux.Rnd.NextFloat(ThresholdLimits.Lower, ThresholdLimits.Upper);
				}

				return _thresholdNow;
			}

			set => _thresholdNow = value;
        }

        public override bool Run()
        {
            if (OnlyBInput.ReadyToRun)
            {
                var i = OnlyBInput.GetFloat();

                // Both comparisons are strict, so an input equal to the threshold never triggers.
                // Example with limits of 0.5 to 1, a drawn threshold of 0.7 and Above set: an
                // input of 0.9 gives outputs 1 and 0 and clears the threshold, while an input of
                // 0.6 gives 0 and 1 and keeps it.
                if ((i > ThresholdNow && Above) ||
                    (i < ThresholdNow && !Above))
                {
                    _thresholdNow = float.NegativeInfinity;
                    AssignToOutput(0, 1f);
                    AssignToOutput(1, 0f);
                }
                else
                {
                    AssignToOutput(0, 0f);
                    AssignToOutput(1, 1f);
                }

                return true;
            }

            return false;
        }

        public override string GetString()
        {
            // Uses ThresholdNow, so building the label can draw a threshold when none is cached;
            // that drawn value is then the one Run compares against.
            if (Above)
                return $">{ThresholdNow}";

            return $"<{ThresholdNow}";
        }

        public override int MaxInputs => 1;

        public override int MinInputs => 1;

        public override int MaxOutputs => 2;

        /// <summary>
        /// The constructor creates only one output; the second, inverted output exists only if
        /// added through the add-output button.
        /// </summary>
        public override int MinOutputs => 1;
	}
}
