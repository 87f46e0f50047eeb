/*
 * A latch that lets the first non-zero input through to its outputs and sends zero afterwards
 * until an optional timer re-arms it. _runOnce records that it has fired, _resetTime when it
 * fired, and ResetTimeNow holds the delay. That delay is drawn at random between the limits in
 * ResetTimeLimits and cached until a reset or a change of limits clears it. A lower limit of -1
 * turns re-arming off. It has one input and one to five outputs, and GetString shows whether it is
 * armed and the countdown.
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
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using UnityEngine;

namespace SeltaVel.Common.Circuits.ComponentTypes
{
    [LocalBoardComponentScraped("###Breadboards_Components_OneShot.Attribute_OneShot", "One shot", "Will only pass a non-zero input to the output once. The output will be zero after this. Includes a reset timer.")]
    public class OneShot : Component
	{		
		public static ILocFile _locFile = Loc.GetFile("Breadboards_Components_OneShot");
		
		public OneShot()
		{
			CreateInput(false);
			CreateOutput(false);
			Width.AlterDefault(50);
			// Any change to the limits clears the cached delay, so the next read of ResetTimeNow
			// draws from the new range.
			ResetTimeLimits.SetChangeAction(ThresholdsChanged, false, false);
		}
		
		public override string DescribeInput(int i)
		{
			return _locFile.Get("Input", "The input...", true);
		}
		
		public override string DescribeOutput(int i)
		{
			return _locFile.Get("OutputZeroed", "The output, but it will be zero after the first non zero frame", true);
		}
		
		public override Guid ComponentTypeId
		{
			get
			{
				return new Guid("4525d3fd-f17b-4b3f-a08f-731f397f7bb7");
			}
		}
		
		public override string Description
		{
			get
			{
                return _locFile.Get("Description", "Will only pass a non-zero input to the output once. The output will be zero after this. Includes a reset timer.", true);
			}
		}
		
		public override string DescribeOutputLink(int index)
		{
			return _locFile.Get("Output", "The output from the one-shot.", true);
		}
		
		[LocalSliderScraped(0U, "###Breadboards_Components_OneShot.Attribute_ResetTime", "Reset time between {0}s and {1}s", "Min and max values for the reset time of the one shot. Set to -1 to disable reset.", -1f, 600f, 0.1f)]
		public VarVector2PairClamp ResetTimeLimits { get; set; } = new VarVector2PairClamp(new Vector2(-1f, -1f), 0f, -1f, 600f, NoLimitMode.None);
		
		private void ThresholdsChanged(Vector2 newThresholds, Vector2 arg2, ChangeFunctionCallType arg3)
		{
			_resetTimeNow = float.NegativeInfinity;
		}
		
		public float ResetTimeNow
		{
			get
			{
				// NegativeInfinity marks a delay not yet drawn. The draw happens on first read,
				// which can come from GetString as well as Run.
				if (_resetTimeNow == float.NegativeInfinity)
				{
					// Only the lower limit is checked: -1 there gives an infinite delay, so the
					// Since comparison in Run never passes. With limits (2, 4) a delay such as 3.1
					// is drawn instead.
					if (ResetTimeLimits.Lower == -1f)
					{
						_resetTimeNow = float.PositiveInfinity;
					}
					else
					{
						_resetTimeNow = Aux.Rnd.NextFloat(ResetTimeLimits.Lower, ResetTimeLimits.Upper);
					}
				}
				return _resetTimeNow;
			}
			set
			{
				_resetTimeNow = value;
			}
		}
		
		private float _resetTimeNow = float.NegativeInfinity;
		
		private GameTime _resetTime = new GameTime();
		
		private bool _runOnce = false;
		
		public override bool Run()
		{
			if (AllInputsReadyOrNotLatched)
            {
				if (_runOnce)
                {
					// The re-arm check runs before the input is read, so a non-zero input on the
					// run where the delay expires passes straight through. Clearing _resetTimeNow
					// makes the next cycle draw a new delay.
					if (_resetTime.Since >= ResetTimeNow)
                    {
						_resetTime.Now();
						_runOnce = false;
						_resetTimeNow = float.NegativeInfinity;
                    }
                }
				
				float inputValue = BInputs[0].GetFloat();
				
				// Only non-zero input arms the latch; zero input sends zero and leaves the state
				// alone. The timer restarts when a value passes, so the delay counts from the
				// firing: a firing at 10s with a delay of 3.1 re-arms from 13.1s.
				if (inputValue != 0f)
				{
					if (!_runOnce)
                    {
						_resetTime.Now();
						AssignToOutputs(inputValue);
                    }
					else
                    {
						AssignToOutputs(0f);
                    }
					_runOnce = true;
				}
                else
                {
					AssignToOutputs(0f);
                }
				return true;
			}
			return false;
		}
		
		public override string GetString()
		{
			if (!_runOnce)
            {
				return _locFile.Get("Return_O", "o", true);
            }

			// While a finite delay is pending, shows the remaining time to one decimal: a delay of
			// 3.1 with 1.0s elapsed gives "x [2.1s]". With reset turned off, only "x" is shown.
			if (!float.IsPositiveInfinity(ResetTimeNow))
            {
				return _locFile.Format("Return_XSeconds", "x [{0}s]", Rounding.R1(ResetTimeNow - _resetTime.Since));
            }

			return _locFile.Get("Return_X", "x", true);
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
		
		public override void PopulateStandardSegment(CircuitComponentStandardEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateStandardSegment(segment, displayer);
			
			CreateAddOutputButton(segment, displayer);
		}
		
		public override void PopulateSegment(CircuitComponentEditorSegment segment, CircuitBoardDisplay displayer)
		{
			base.PopulateSegment(segment, displayer);
			
			segment.Resize(1, 10);
			segment.AddInterpretter(Quick.DoubleNubBar(this, x => "ResetTimeLimits", null));
		}
	}
}
