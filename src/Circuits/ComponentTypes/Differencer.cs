/*
 * Outputs the change in its single input between consecutive ready runs, not scaled by elapsed
 * time, and passes that difference to AssignToOutputs. The previous reading is kept in _last.
 * _runOnce makes the very first ready run output 0, because there is nothing to subtract yet.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
    [LocalBoardComponentScraped("###Breadboards_Components_Differencer.Attribute_Differencer", "Differencer",
        "The output is the change in input since the last frame.")]
    public class Differencer : Component
    {
        public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_Differencer");

        public Differencer()
        {
            CreateInput();
            CreateOutput();
            Width.AlterDefault(75);
        }

        public override string DescribeInput(int i)
        {
            return _locFile.Get("Input", "Input");
        }

        public override string DescribeOutput(int i)
        {
            return _locFile.Get("Output", "Difference between input now and last input");
        }

        public override Guid ComponentTypeId => new("1df6a397-b7a9-48a7-ac0f-5a35817b5faa");

        public override string Description => _locFile.Get("Description",
            "The output is the change in input between this frame and the last frame.");

        public override string DescribeOutputLink(int index)
        {
            return _locFile.Get("Output", "Difference between input now and last input");
        }

        float _last = 0;
        bool _runOnce = false;

        public override bool Run()
        {
            if (OnlyBInput.ReadyToRun)
            {
                // Example: inputs of 3, 5 and 4 on three ready runs give outputs of 0, 2 and -1.
                if (_runOnce)
                {
                    var dx = OnlyBInput.GetFloat() - _last;
                    AssignToOutputs(dx);
                }
                else
                {
                    AssignToOutputs(0f);
                }

                // Stored after the output is computed so the next run subtracts this frame's
                // value; a run where the input is not ready leaves _last unchanged.
                _last = OnlyBInput.GetFloat();
                _runOnce = true;
                return true;
            }

            return false;
        }

        public override string GetString()
        {
            return $"Dx";
        }

        public override int MaxInputs => 1;

        public override int MinInputs => 1;

        /// <summary>
        /// Up to five outputs can be added; the result goes through AssignToOutputs, so extra
        /// outputs carry the same difference.
        /// </summary>
        public override int MaxOutputs => 5;

        public override int MinOutputs => 1;
    }
}
