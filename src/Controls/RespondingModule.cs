/*
 * Turns a control user's directional drive commands into weighted propulsion requests for one
 * module. Configure must run first: it stores the user and the assessment callback and derives the
 * module's orientation from the user's forward vector. RunInOrientation then multiplies each
 * incoming value by the scale for that axis, or by its negation for the opposite direction, and
 * adds the result to the shared PropulsionRequestCounter. RunIfApplicable calls the assessment
 * callback only when the counter's LastDrive is nonzero, and the Has methods report which axes
 * have a nonzero scale.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using System;
using UnityEngine;

namespace SeltaVel.Common.Controls
{
    public class RespondingModule : PrototypeSystem, IRespondingModule, IModule
    {
        /// <summary>
        /// Filled once by the static constructor, before the type is first used, and shared by
        /// every instance.
        /// </summary>
        public static ILocFile _locFile;

        static RespondingModule()
        {
            _locFile = Loc.GetFile("Common_Controls_RespondingModule");
        }

        public IControlUser User { get; set; }

        public Orientations OrientationWithRespectToConstruct { get; private set; }

        /// <summary>
        /// Each scale below carries a distinct index from 0 to 14 in its attribute, with a
        /// localisation key, display format and description. Power scale starts at 1 within -4 to
        /// 4, and ConfigurePowerScale can replace both its bounds and its default.
        /// </summary>
        [LocalVariableScraped(0u, "###Breadboards_Board.Attribute_PowerScale", "Power scale {0}", "The relative power factor")]
        public VarFloatClamp PowerScale { get; set; } = new VarFloatClamp(1f, -4f, 4f);

        /// <summary>
        /// The fourteen axis scales from here on all start at 0 within -1 to 1, so a new module
        /// adds 0 to the counter for every direction except all until a scale is set.
        /// </summary>
        [LocalVariableScraped(1u, "###Breadboards_Board.Attribute_YawScale", "Yaw scale {0}", "The relative yaw factor")]
        public Var<float> YawScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(2u, "###Breadboards_Board.Attribute_RollScale", "Roll scale {0}", "The relative roll factor")]
        public Var<float> RollScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(3u, "###Breadboards_Board.Attribute_PitchScale", "Pitch scale {0}", "The relative pitch factor")]
        public Var<float> PitchScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(4u, "###Breadboards_Board.Attribute_ForwardScale", "Forward scale {0}", "The relative forward factor")]
        public Var<float> ForwardScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(5u, "###Breadboards_Board.Attribute_RightScale", "Right scale {0}", "The relative right factor")]
        public Var<float> RightScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(6u, "###Breadboards_Board.Attribute_UpScale", "Up scale {0}", "The relative up factor")]
        public Var<float> UpScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(7u, "###Breadboards_Board.Attribute_MainScale", "Main scale {0}", "The relative main factor")]
        public Var<float> MainScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(8u, "###Breadboards_Board.Attribute_SecondaryScale", "Secondary scale {0}", "The relative secondary factor")]
        public Var<float> SecondaryScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(9u, "###Breadboards_Board.Attribute_TertiaryScale", "Tertiary scale {0}", "The relative tertiary factor")]
        public Var<float> TertiaryScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(10u, "###Breadboards_Board.Attribute_AScale", "A scale {0}", "The relative A factor")]
        public Var<float> AScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(11u, "###Breadboards_Board.Attribute_BScale", "B scale {0}", "The relative B factor")]
        public Var<float> BScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(12u, "###Breadboards_Board.Attribute_CScale", "C scale {0}", "The relative C factor")]
        public Var<float> CScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(13u, "###Breadboards_Board.Attribute_DScale", "D scale {0}", "The relative D factor")]
        public Var<float> DScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        [LocalVariableScraped(14u, "###Breadboards_Board.Attribute_EScale", "E scale {0}", "The relative E factor")]
        public Var<float> EScale { get; set; } = new VarFloatClamp(0f, -1f, 1f);

        /// <summary>
        /// Defaults of -1 and 1; only ConfigurePowerScale changes these, setting them to the same
        /// bounds it gives the PowerScale clamp.
        /// </summary>
        public float MinPowerScale { get; private set; } = -1f;

        public float MaxPowerScale { get; private set; } = 1f;

        /// <summary>
        /// Collects every request made by RunInOrientation; its LastDrive value decides whether
        /// RunIfApplicable runs the callback.
        /// </summary>
        public PropulsionRequestCounter Request { get; } = new PropulsionRequestCounter();

        /// <summary>
        /// Assessment callback set by Configure; RunIfApplicable invokes it with the current
        /// timestep.
        /// </summary>
        public Action<ISectorTimeStep> fnAsses;

        public RespondingModule(uint uniqueId)
            : base(uniqueId)
        {
        }

        public virtual void Configure(IControlUser B, Action<ISectorTimeStep> assess)
        {
            // User must be assigned before the orientation line, which reads the user's forward
            // vector.
            User = B;
            fnAsses = assess;
            // Orientation is worked out once here from the forward vector at configure time, not
            // on each step.
            OrientationWithRespectToConstruct = OrientationCalcs.DetermineBlockOrientation((Vector3)User.LocalPropulsionForwards);
        }

        public virtual void ConfigurePowerScale(float initial, float min, float max)
        {
            // The bounds are stored both on this module and on the clamp, and only then is the
            // default moved to initial.
            MinPowerScale = min;
            MaxPowerScale = max;
            VarFloatClamp powerScale = PowerScale;
            if (powerScale != null)
            {
                powerScale.Min = min;
                powerScale.Max = max;
            }

            PowerScale.AlterDefault(initial);
        }

        public virtual void ConfigurePowerScale(float initial, float maxAbs)
        {
            // Symmetric form: maxAbs 2 gives the range -2 to 2.
            ConfigurePowerScale(initial, 0f - maxAbs, maxAbs);
        }

        /// <summary>
        /// Needs Configure to have supplied the callback; a LastDrive of exactly 0 skips the
        /// assessment for this step.
        /// </summary>
        public virtual void RunIfApplicable(ISectorTimeStep dt)
        {
            if (Request.LastDrive != 0f)
            {
                fnAsses(dt);
            }
        }

        /// <summary>
        /// Each call adds one Standard request; the orientation picks which scale weights val, and
        /// any orientation not listed adds nothing.
        /// </summary>
        public virtual void RunInOrientation(float val, OrientationsAndAxes orientation)
        {
            switch (orientation)
            {
                // The all orientation passes val through unscaled, even if every scale is 0.
                case OrientationsAndAxes.all:
                    Request.AddRequest(val, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.primary:
                    Request.AddRequest(val * MainScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.secondary:
                    Request.AddRequest(val * SecondaryScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.tertiary:
                    Request.AddRequest(val * TertiaryScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.forwards:
                    Request.AddRequest(val * ForwardScale, PropulsionRequestType.Standard);
                    break;
                // Opposite directions reuse the scale of their positive partner, negated: val 0.5
                // with ForwardScale 0.8 asks for -0.4 here.
                case OrientationsAndAxes.backwards:
                    Request.AddRequest(val * (0f - ForwardScale), PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.right:
                    Request.AddRequest(val * RightScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.left:
                    Request.AddRequest(val * (0f - RightScale), PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.up:
                    Request.AddRequest(val * UpScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.down:
                    Request.AddRequest(val * (0f - UpScale), PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.rightroll:
                    Request.AddRequest(val * RollScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.leftroll:
                    Request.AddRequest(val * (0f - RollScale), PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.rightyaw:
                    Request.AddRequest(val * YawScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.leftyaw:
                    Request.AddRequest(val * (0f - YawScale), PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.noseup:
                    Request.AddRequest(val * PitchScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.nosedown:
                    Request.AddRequest(val * (0f - PitchScale), PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.a:
                    Request.AddRequest(val * AScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.b:
                    Request.AddRequest(val * BScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.c:
                    Request.AddRequest(val * CScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.d:
                    Request.AddRequest(val * DScale, PropulsionRequestType.Standard);
                    break;
                case OrientationsAndAxes.e:
                    Request.AddRequest(val * EScale, PropulsionRequestType.Standard);
                    break;
            }
        }

        /// <summary>
        /// Does nothing in this class; tagged input has an effect only where a subclass overrides
        /// it.
        /// </summary>
        public virtual void RunToTag(float f, string tag)
        {
        }

        /// <summary>
        /// True when any of the A to E scales is nonzero.
        /// </summary>
        public bool HasMisc()
        {
            if (AScale == 0f && BScale == 0f && CScale == 0f && DScale == 0f)
            {
                return EScale != 0f;
            }

            return true;
        }

        /// <summary>
        /// True when the secondary or tertiary scale is nonzero.
        /// </summary>
        public bool HasExtraDrive()
        {
            if (SecondaryScale == 0f)
            {
                return TertiaryScale != 0f;
            }

            return true;
        }

        /// <summary>
        /// True when the right or up scale is nonzero.
        /// </summary>
        public bool HasStrafeOrHover()
        {
            if (RightScale == 0f)
            {
                return UpScale != 0f;
            }

            return true;
        }

        /// <summary>
        /// True when any of the fourteen axis scales is nonzero; PowerScale is not checked, so a
        /// module with only a power scale reports false.
        /// </summary>
        public bool HasAnything()
        {
            if (!HasStrafeOrHover() && ForwardScale == 0f && !HasExtraDrive() && MainScale == 0f && !HasMisc() && YawScale == 0f && PitchScale == 0f)
            {
                return RollScale != 0f;
            }

            return true;
        }

        /// <summary>
        /// Delegates to the counter, whose LastDrive value RunIfApplicable reads.
        /// </summary>
        public virtual void SetLastDrive()
        {
            Request.SetLastDrive();
        }
    }
}
