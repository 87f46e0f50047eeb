/*
 * Wraps a PidStandardForm so a breadboard can run a PID loop: input 0 is the process variable,
 * input 1 is the set point, and the control value goes to the outputs. Each ready run passes both
 * inputs and the cached frame delta time to NewMeasurementUsingDeltaTime. The gains are held in
 * StandardFormPid and edited through three sliders.
 */
using System;
using SeltaVel.Common.Circuits.Ui;
using SeltaVel.Common.Circuits.Ui.Segments;
using SeltaVel.Core.Control;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Widgets;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
	[LocalBoardComponentScraped("###Breadboards_Components_PID.Attribute_PIDController","PID Controller","A control module that works on the same premise as the AI PID block, or the General Purpose PID")]
	public class Pid : Component
	    {
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_PID");

		public Pid() {
			CreateOutput();
			CreateInput();
			CreateInput();
		}

		public override Guid ComponentTypeId => new("1c28982f-41a5-4ef3-9dd6-f04a7e1803b0");

		public override string Description	=> _locFile.Get("String_Description", "A PID controller");

		public override string GetString()		{
			return _locFile.Get("String_Symbol", "PID");
		}

		/// <summary>
		/// These index accessors assume both inputs exist; Run checks the count before using them.
		/// </summary>
		public BInput ProcessVariable {
			get
			{
				return BInputs[0];
			}
		}

		public BInput SetPoint {
			get
			{
				return BInputs[1];
			}
		}

        public override string DescribeInput(int i)
        {
            if (i == 0)
                return _locFile.Get("Return_ProcessVariable", 
					"The 'Process Variable'. This might be the current altitude, roll, pitch, etc, and is the value " +
					"you are trying to adjust.");
            else
                return _locFile.Get("Return_DesiredValueOf", 
					"The 'Set point'. This is the desired value of the altitude, roll, pitch, etc.");
        }

        public override string DescribeOutput(int i)
        {
            return _locFile.Get("Return_AllOutputsRepresent", 
				"All outputs represent the 'Control Value'. If you are adjusting altitude then plug this into the Hovering Drive" +
				" to complete your control system");
        }

        public override string DescribeOutputLink(int index)
        {
            return _locFile.Get("Return_PidControlValue", "PID 'Control Value'");
        }

        /// <summary>
        /// The sliders in PopulateSegment are given this same instance, so the gains they edit are
        /// the ones Run uses.
        /// </summary>
        [SubPack(100)]
        public PidStandardForm StandardFormPid { get; set; } = new PidStandardForm();

        public override int MaxOutputs => 
			5;

		public override int MinOutputs => 
			1;

		public override int MinInputs =>
			2;

		public override int MaxInputs =>
			2;

		public override bool Run()		{
			// Guards the BInputs[1] access in SetPoint while fewer than two inputs are present.
			if (BInputs.Count >= 2)
			{
				if (ProcessVariable.ReadyToRun && SetPoint.ReadyToRun) {
					// The set point is passed first even though it is input 1, followed by the
					// process variable and then GameTimer's DeltaTimeCache.
					var output = StandardFormPid.NewMeasurementUsingDeltaTime(SetPoint.GetCleanFloat(), 
						ProcessVariable.GetCleanFloat(), GameTimer.Instance.DeltaTimeCache);
					AssignToOutputs(output);
					return true;
				}
			}

			return false;		}

		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			segment.Resize(1, 6);
			// Each lambda returns a property name as a string, so renaming kP, kI or kD on
			// PidStandardForm needs these strings changed too.
			segment.AddInterpretter(Quick.Slider(StandardFormPid, t => "kP",null));
		    segment.AddInterpretter(Quick.Slider(StandardFormPid, t => "kI",null));
		    segment.AddInterpretter(Quick.Slider(StandardFormPid, t => "kD",null));
		}

        public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
        {
            base.PopulateStandardSegment(segment, displayer);
            
            CreateAddOutputButton(segment, displayer);
        }

    }
}
