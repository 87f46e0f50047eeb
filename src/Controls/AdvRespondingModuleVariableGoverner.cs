/*
 * Holds one bounded float that stimuli steer in two ways: gradually, by a drive scaled by elapsed
 * time and a maximum rate, or instantly, by a drive times the upper bound. Stimuli arrive through
 * RunOnStimuls and the inherited Request and InstantRequest. On each step, RunIfApplicable folds
 * their last drives into ControlValueNow, scales and clamps the result by PowerScale, and passes
 * it to the fnRunIt callback. ConfigureAdvanced sets the callback, bounds and change rate, so it
 * should run first. Describe turns the axis mapping and the latest figures into Unity rich text.
 */
using System;
using System.Text;
using SeltaVel.Core;
using SeltaVel.Core.Help;
using SeltaVel.Core.Serialisation;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Widgets;
using SeltaVel.Common.Controls.AdvStimulii;
using UnityEngine;

// ReSharper disable once CheckNamespace

namespace SeltaVel.Common.Controls
{
    public class AdvRespondingModuleVariableGoverner : AdvRespondingModule, IHasControlValue
    {
        /// <summary>
        /// Receives the step and the final scaled ControlValueNow at the end of each
        /// RunIfApplicable; when null the call is skipped.
        /// </summary>
        public Action<ISectorTimeStep, float> fnRunIt;

        /// <summary>
        /// Any direction other than Positive counts as negative, so the amount is subtracted from
        /// the instant request.
        /// </summary>
        public void RunOnStimuls(StimulusDirection s, float amount = 1)
        {
            if (s == StimulusDirection.Positive)
            {
                InstantRequest.AddRequest(amount);
            }
            else
            {
                InstantRequest.AddRequest(-amount);
            }
        }

        /// <summary>
        /// Upper reach of the output after scaling, e.g. Max 2 with PowerScale 0.5 gives 1.
        /// </summary>
        public float MaxTimesPowerScale => GovernedValue.Max*PowerScale;

        /// <summary>
        /// _min/_max and Min/Max are two views of the same bounds on GovernedValue, so setting
        /// either pair changes both.
        /// </summary>
        public float _min
        {
            get { return GovernedValue.Min; }
            set { GovernedValue.Min = value; }
        }


        public float _max
        {
            get { return GovernedValue.Max; }
            set { GovernedValue.Max = value; }
        }

        public float Min
        {
            get { return GovernedValue.Min; }
            set { GovernedValue.Min = value; }
        }


        public float Max
        {
            get { return GovernedValue.Max; }
            set { GovernedValue.Max = value; }
        }

        public ClampMode ClampMode
        {
            get { return GovernedValue.ClampMode; }
            set { GovernedValue.ClampMode = value; }
        }


        /// <summary>
        /// Rate behind every gradual change: the drive integration in RunIfApplicable, the
        /// Increase/Decrease/Change/Move helpers and the per-second figures in Describe.
        /// </summary>
        public float _maxChangePerSecond { get; set; }

        /// <summary>
        /// Result of the last RunIfApplicable. Describe reports it, so it holds its previous value
        /// until that method runs again.
        /// </summary>
        public float ControlValueNow { get; private set; }


        [Variable(100, "The variable", "The value of the variable now")]
        public VarFloatClamp GovernedValue { get; set; } = new VarFloatClamp(0f, 0f, 1f, NoLimitMode.Clamps);

        public AdvRespondingModuleVariableGoverner(uint uniqueId) : base(uniqueId)
        {
        }

        /// <summary>
        /// Passes null as the second argument to the base Configure, then sets the callback, the
        /// default value, the bounds (Min before Max) and the change rate.
        /// </summary>
        public void ConfigureAdvanced(IControlUser B, Action<ISectorTimeStep, float> fnAssess, float initial, float min,
            float max, float maxChangePerSecond)
        {
            Configure(B, null);
            fnRunIt = fnAssess;
            GovernedValue.AlterDefault(initial);
            GovernedValue.Min = min;
            GovernedValue.Max = max;
            _maxChangePerSecond = maxChangePerSecond;
        }

        public override void RunIfApplicable(ISectorTimeStep dt)
        {
            // A locked value ignores both drives but still goes through the power scaling and
            // clamp below.
            if (GovernedValue.Locked)
            {
                ControlValueNow = GovernedValue.Us;
            }
            else
            {
                float lastDrive = Request.LastDrive;
                float lastInstantDrive = InstantRequest.LastDrive;
                // The gradual drive is integrated over the step: drive 0.5, a 0.1 s step and rate
                // 2 raise the value by 0.1.
                if (lastDrive != 0f)
                {
                    GovernedValue.Us += lastDrive*dt.DeltaTime*_maxChangePerSecond;
                }

                // With this flag the instant drive is an offset on the baseline, scaled by Max: Us
                // 0.3, Max 1, Min 0 and instant 0.5 give 0.8, clamped into [Min, Max].
                if (ResponderSettings.CheckFlag(ResponderFlags.AddInstantToBaseline))
                {
                    if (lastInstantDrive != 0f)
                        ControlValueNow = Mathf.Clamp(GovernedValue.Us + GovernedValue.Max*lastInstantDrive, GovernedValue.Min,
                            GovernedValue.Max);
                    else
                        ControlValueNow = GovernedValue;
                }
                else // just set the new value
                {
                    // Without the flag a non-zero instant drive replaces the baseline: instant 0.5
                    // with Max 1 gives 0.5, while -0.5 with Min 0 clamps to 0. A zero drive falls
                    // back to GovernedValue.
                    if (lastInstantDrive != 0f)
                        ControlValueNow = Mathf.Clamp(GovernedValue.Max*lastInstantDrive, GovernedValue.Min,
                            GovernedValue.Max);
                    else
                        ControlValueNow = GovernedValue;
                }
            }

            // Applies PowerScale, then clamps against the bounds scaled by PowerScale.Max, so with
            // Min 0, Max 1 and PowerScale.Max 2 the output lies in [0, 2].
            ControlValueNow *= PowerScale;
            float maxPowerScale = PowerScale.Max;
            ControlValueNow = Mathf.Clamp(ControlValueNow, GovernedValue.Min*maxPowerScale, GovernedValue.Max*maxPowerScale);
            // Invoked only after ControlValueNow is final for this step.
            fnRunIt?.Invoke(dt, ControlValueNow);
        }

        /// <summary>
        /// The factor is clamped to [0, 1], so this never lowers the value; dt is plain seconds
        /// here, not a time step object.
        /// </summary>
        public void IncreaseGovernedValue(float dt, float maxSpeedFactor = 1f)
        {
            GovernedValue.Us += dt*_maxChangePerSecond*Clamping.Clamp01(maxSpeedFactor);
        }

        /// <summary>
        /// The same [0, 1] clamp means a negative factor cannot turn this into an increase.
        /// </summary>
        public void DecreaseGovernedValue(float dt, float maxSpeedFactor = 1f)
        {
            GovernedValue.Us -= dt*_maxChangePerSecond*Clamping.Clamp01(maxSpeedFactor);
        }

        /// <summary>
        /// The factor is clamped to [-1, 1], so one call moves the value by at most dt times the
        /// rate in either direction.
        /// </summary>
        public void ChangeGovernedValue(float dt, float changeFactor)
        {
            GovernedValue.Us += dt*_maxChangePerSecond*Clamping.Clamp(changeFactor, -1f, 1f);
        }

        /// <summary>
        /// Takes (amount, dt), the reverse of the other helpers. The target is first clamped by the
        /// value's ClampMode and bounds. Each call then steps by rate times dt without
        /// overshooting: from 0.2 toward 0.5 at rate 1, dt 0.1 gives 0.3, while dt 1 stops at 0.5.
        /// </summary>
        public void MoveGovernedValueTowards(float amount, float dt)
        {
            amount = amount.ClampThis(GovernedValue.ClampMode, GovernedValue.Min, GovernedValue.Max);
            float current = GovernedValue.Us;
            if (current != amount)
            {
                if (current < amount)
                {
                    current += _maxChangePerSecond*dt;
                    GovernedValue.Us = Mathf.Min(current, amount);
                }
                else if (current > amount)
                {
                    current -= _maxChangePerSecond*dt;
                    GovernedValue.Us = Mathf.Max(current, amount);
                }
            }
        }

        /// <summary>
        /// If the inherited HasAnything is false, only the baseline is reported. Otherwise each
        /// axis with a non-zero scale gets a line, followed by how instant values combine and the
        /// last computed figures.
        /// </summary>
        public string Describe()
        {
            if (HasAnything())
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Controlled value responds as follows:");
                DescribeAxis(stringBuilder, ForwardScale, ForwardResponseType, "Forward/Backward", "forward",
                    "backward");
                DescribeAxis(stringBuilder, UpScale, UpResponseType, "Up/Down", "up", "down");
                DescribeAxis(stringBuilder, RightScale, RightResponseType, "Left/Right", "right", "left");
                DescribeAxis(stringBuilder, RollScale, RollResponseType, "Roll", "roll right", "roll left");
                DescribeAxis(stringBuilder, PitchScale, PitchResponseType, "Pitch", "pitch nose up", "pitch nose down");
                DescribeAxis(stringBuilder, YawScale, YawResponseType, "Yaw", "yaw nose right", "yaw nose left");
                DescribeAxis(stringBuilder, AScale, AResponseType, "A", "+", "-");
                DescribeAxis(stringBuilder, BScale, BResponseType, "B", "+", "-");
                DescribeAxis(stringBuilder, CScale, CResponseType, "C", "+", "-");
                DescribeAxis(stringBuilder, DScale, DResponseType, "D", "+", "-");
                DescribeAxis(stringBuilder, EScale, EResponseType, "E", "+", "-");
                DescribeAxis(stringBuilder, MainScale, MainResponseType, "Main", "+main", "-main");
                DescribeAxis(stringBuilder, SecondaryScale, SecondaryResponseType, "Secondary", "+secondary",
                    "-secondary");
                DescribeAxis(stringBuilder, TertiaryScale, TertiaryResponseType, "Tertiary", "+tertiary",
                    "-tertiary");
                if (ResponderSettings.CheckFlag(ResponderFlags.AddInstantToBaseline))
                {
                    stringBuilder.AppendLine(
                        "\t<i>All instantly set values are added together and added to the incrementally changing base value before being used.</i>");
                }
                else
                {
                    stringBuilder.AppendLine(
                        "\t<i>All instantly set values are added together and if they are not zero they replace the incrementally changing base value before being used.</i>");
                }

                // These figures come from the last RunIfApplicable, not from a fresh calculation.
                stringBuilder.Append(
                    $"\t<i>The current incremental value is {GovernedValue.Us:0.00}, and the sum of all instant values is {InstantRequest.LastDrive:0.00}, which makes the total used value {ControlValueNow:0.00}</i>");
                return stringBuilder.ToString();
            }

            return $"No listeners assigned and the current incremental value is {GovernedValue}";
        }

        /// <summary>
        /// Chooses wording from the flags. Instant is tested first, so a type with both Instant and
        /// NonReversable is described as instant. Non-reversable axes list only the direction that
        /// matches the sign of the scale.
        /// </summary>
        private void DescribeAxis(StringBuilder sb, float scale, ResponseType type, string axisName, string axisPlus,
            string axisNeg)
        {
            axisPlus = "<b>" + axisPlus + "</b>";
            axisNeg = "<b>" + axisNeg + "</b>";
            // A zero scale means the axis has no effect, so no line is written.
            if (scale == 0f)
            {
                return;
            }

            // Instant figures are scale times Max times PowerScale: scale 0.5, Max 2 and
            // PowerScale 1 give 1.
            if (type.HasFlag(ResponseType.Instant))
            {
                if (type.HasFlag(ResponseType.NonReversable))
                {
                    if (scale > 0f)
                    {
                        sb.AppendLine(
                            $"<<Instantly set to {scale*GovernedValue.Max*PowerScale} when hearing {axisPlus} >>but <<cannot be reversed>> so yields no change when hearing {axisNeg}");
                    }
                    else if (scale < 0f)
                    {
                        sb.AppendLine(
                            $"<<Instantly set to {scale*GovernedValue.Max*PowerScale} when hearing {axisNeg} >>but <<cannot be reversed>> so yields no change when hearing {axisPlus}");
                    }
                }
                else
                {
                    sb.AppendLine(
                        $"<<Instantly set to {scale*GovernedValue.Max*PowerScale} when hearing {axisPlus} >>and <<{-scale*GovernedValue.Max*PowerScale} when hearing {axisNeg} >>");
                }
            }
            else if (type.HasFlag(ResponseType.NonReversable))
            {
                if (scale > 0f)
                {
                    sb.AppendLine(
                        $"<color=green>Incremented by {scale*_maxChangePerSecond*PowerScale} per second when hearing {axisPlus}</color> but <<cannot be reversed>> so yields no change when hearing {axisNeg}");
                }
                else if (scale < 0f)
                {
                    sb.AppendLine(
                        $"<color=green>Incremented by {scale*_maxChangePerSecond*PowerScale} per second when hearing {axisNeg}</color> but <<cannot be reversed>> so yields no change when hearing {axisPlus}");
                }
            }
            else
            {
                // Gradual figures are scale times rate times PowerScale per second: scale 0.5,
                // rate 2 and PowerScale 1 read 1 for the plus direction and -1 for the minus
                // direction.
                sb.AppendLine(
                    $"<color=green>Incremented by {scale*_maxChangePerSecond*PowerScale} per second when hearing {axisPlus}</color> and <color=green>{-scale*_maxChangePerSecond*PowerScale} when hearing {axisNeg} </color>");
            }
        }
    }
}
