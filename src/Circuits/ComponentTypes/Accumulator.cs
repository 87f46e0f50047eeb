/*
 * Sums its single input into a running total on every run it is allowed to proceed, writing the
 * total to output 0 and a 0 or 1 trigger to output 1. The trigger threshold is drawn at random
 * from the user's ThresholdLimits range. It is held in a cached field that uses negative infinity
 * to mean "not drawn yet". Crossing the threshold resets the total and clears the cache, so the
 * next comparison draws a fresh threshold. Editing the limits also clears the cache, through the
 * change action registered in the constructor.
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
using SeltaVel.Ui.Consoles.Segments;
using UnityEngine;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
    [LocalBoardComponentScraped("###Breadboards_Components_Accumulator.Attribute_Accumulator", "Accumulator (with threshold)",
        "The first output is the sum of the first input over time. The second outputs is a trigger value of 1 when a threshold is reached. Reaching the threshold resets the counter.")]
    public class Accumulator : Component
	    {
        public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Accumulator");

        public Accumulator()
        {
            CreateInput();
            CreateOutput();
            CreateOutput();
            Width.AlterDefault(250);
            // Registering the change action here ties limit edits to ThresholdsChanged, which
            // discards the cached threshold so the next one is drawn inside the new range.
            ThresholdLimits.SetChangeAction(ThresholdsChanged);
        }

        public override string DescribeInput(int i)
        {
            return _locFile.Get("Input", "The input, to be accumulated");
        }

        public override string DescribeOutput(int i)
        {
            if (i == 0)
                return _locFile.Get("Output0", "The accumulated sum of the inputs.");
            else
                return _locFile.Get("Output1plus", "The trigger pulse if the internal threshold is reached");
        }

        public override Guid ComponentTypeId =>
            new("6b553bc9-3fee-4b91-ad98-aabd02cbb786");

        public override string Description => _locFile.Get("Description",
            "The first output is the sum of the first input over time. The second outputs is a trigger value of 1 when a threshold is reached. Reaching the threshold resets the counter.");

        public override string DescribeOutputLink(int index)
        {
            if (index == 0)
                return _locFile.Get("Output", "The accumulated output.");
            else
                return _locFile.Get("TiggerPulse", "The trigger pulse channel");
        }


        [LocalSliderScraped(0, "###Breadboards_Components_Accumulator.Attribute_ThresholdSelected",
            "Threshold selected between {0} and {1}", "Min and max values for the threshold", -10000, 10000, 0.1f)]
        public VarVector2PairClamp ThresholdLimits { get; set; } =
            new(new Vector2(0.5f, 1), 0, -10000, 10000);

        /// <summary>
        /// Negative infinity marks "no threshold drawn"; ThresholdNow draws a value lazily when it
        /// sees this marker.
        /// </summary>
        float _thresholdNow = float.NegativeInfinity;
        float _sum = 0;
        bool _runOnce = false;

        void ThresholdsChanged(Vector2 newThresholds, Vector2 arg2, ChangeFunctionCallType arg3)
        {
            _thresholdNow = float.NegativeInfinity;
        }

        float ThresholdNow
        {
            get
            {
                // Lazy draw: the first read after construction, a trigger or a limit change picks
                // a value between Lower and Upper and keeps it until the next reset.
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
            if (AllInputsReadyOrNotLatched)
            {
                var i = BInputs[0].GetFloat();

                _sum += i;

                // The sum is written before any reset, so on a trigger run output 0 shows the
                // total that crossed the threshold rather than 0.
                AssignToOutput(0, _sum);

                // The comparison is strictly greater, so a sum equal to the threshold does not
                // trigger. Example with a drawn threshold of 0.8 and an input of 0.3 each run: the
                // sums are 0.3, 0.6 and 0.9. The third run outputs 0.9 and a trigger of 1, then
                // the sum returns to 0.
                if (_sum > ThresholdNow)
                {
                    _thresholdNow = float.NegativeInfinity;

                    _sum = 0;

                    AssignToOutput(1, 1f);
                }
                else
                {
                    AssignToOutput(1, 0f);
                }

                return true;
            }

            return false;
        }

        public override string GetString()
        {
            // Reads the field rather than ThresholdNow, so building the label never draws a
            // threshold.
            return $"Σ{Rounding.R1(_sum)} [>{Rounding.R1(_thresholdNow)}]";
        }

        public override int MaxInputs => 1;

        public override int MinInputs => 1;

        public override int MaxOutputs => 2;

        public override int MinOutputs => 2;

        public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
        {
            base.PopulateStandardSegment(segment, displayer);
            CreateAddOutputButton(segment, displayer);
        }

        public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
        {
            base.PopulateSegment(segment, displayer);

            segment.Resize(1, 2);
            segment.AddInterpretter(Quick.DoubleNubBar(this, t => "ThresholdLimits"));
        }
    }
}
