/*
 * Gives the responding-module tab its per-row callbacks: labels and descriptions for each response
 * axis, visibility predicates tied to the screen's display flags, and preset, copy/paste and reset
 * actions. Label methods pass an axis scale plus two localized captions and a fallback name to
 * Parse. Description methods format a message from the focused module's current value and the
 * proposed value f. The nested StaticHandlers singleton holds getters, setters and flag toggles
 * that use only their module argument and the static _locFile, so it needs no tab instance. The
 * visibility predicates only read _flags, so they reflect whatever the flags hold when they are
 * called.
 */
using System;
using SeltaVel.Common.Controls.Presets;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Widgets;
using SeltaVel.Ui.Consoles;
using UnityEngine;

namespace SeltaVel.Common.Controls.Uis
{
	public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// Builds the pitch row label by giving Parse the cast pitch scale, the localized captions
		/// for each direction and the fallback name "Pitch".
		/// </summary>
		private string GetPitchLabel(IRespondingModule I)
		{
			return Parse((float)I.PitchScale, _locFile.Get("Bar_PitchUp", "Pitch up", true), _locFile.Get("Bar_PitchDown", "Pitch down", true), "Pitch");
		}

		/// <summary>
		/// The old value comes from _focus.PitchScale, not from I, so the "from" figure is the
		/// focused module's. For example, with a focused scale of 0.5 and f of 1 the default text
		/// reads "Set the pitch response from 0.5 to 1".
		/// </summary>
		private string GetPitchDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_PitchDown_Desc", "Set the pitch response from {0} to {1}", new object[] { _focus.PitchScale, f });
		}

		/// <summary>
		/// Same pattern as the pitch label, with right as the first caption and left as the second.
		/// </summary>
		private string GetRollLabel(IRespondingModule I)
		{
			return Parse((float)I.RollScale, _locFile.Get("Bar_RollRight", "Roll right", true), _locFile.Get("Bar_RollLeft", "Roll left", true), "Roll");
		}

		/// <summary>
		/// Like the other description methods, reads the current value from _focus and ignores I.
		/// </summary>
		private string GetRollDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_RollLeft_Desc", "Set the roll response from {0} to {1}", new object[] { _focus.RollScale, f });
		}

		/// <summary>
		/// Each AdvancedVisible method returns the same ShowAdvSettings flag, so one change to that
		/// flag shows or hides every row bound to any of them at once.
		/// </summary>
		private bool AdvancedVisible1()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible2()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible3()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible4()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible5()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible6()
		{
			return _flags.ShowAdvSettings;
		}

		/// <summary>
		/// Applies the pushing-thruster preset with a latch built from true and true, then calls
		/// FindActiveSettings. That call comes only after the preset call has returned.
		/// </summary>
		private void SetAsPushingThruster(AdvRespondingModule I)
		{
			Preset.AdvSetAsPushingThruster(I, new DoneLatch(true, true));
			FindActiveSettings();
		}

		/// <summary>
		/// The MiscAxisVisible methods all return ShowMiscAxis, so the rows bound to them appear
		/// and disappear together.
		/// </summary>
		private bool MiscAxisVisible1()
		{
			return _flags.ShowMiscAxis;
		}

		private bool MiscAxisVisible2()
		{
			return _flags.ShowMiscAxis;
		}

		/// <summary>
		/// The A, B, C, D and E rows follow the same label and description pattern as pitch and
		/// roll, each with its own scale and localization keys.
		/// </summary>
		private string GetALabel(IRespondingModule I)
		{
			return Parse((float)I.AScale, _locFile.Get("Bar_A_Positive", "A positive", true), _locFile.Get("Bar_A_Negative", "A negative", true), "A");
		}

		private string GetADescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_A_Negative_Desc", "Set the A response from {0} to {1}", new object[] { _focus.AScale, f });
		}

		/// <summary>
		/// B and C look their captions up under "Toggle_" keys where A, D and E use "Bar_" keys.
		/// Only the key names differ; the call pattern is the same.
		/// </summary>
		private string GetBLabel(IRespondingModule I)
		{
			return Parse((float)I.BScale, _locFile.Get("Toggle_B_Positive", "B positive", true), _locFile.Get("Toggle_B_Negative", "B negative", true), "B");
		}

		private string GetBDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Toggle_B_Negative_Desc", "Set the B response from {0} to {1}", new object[] { _focus.BScale, f });
		}

		private string GetCLabel(IRespondingModule I)
		{
			return Parse((float)I.CScale, _locFile.Get("Toggle_C_Positive", "C positive", true), _locFile.Get("Toggle_C_Negative", "C negative", true), "C");
		}

		private string GetCDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Toggle_C_Negative_Desc", "Set the C response from {0} to {1}", new object[] { _focus.CScale, f });
		}

		private bool AdvancedVisible7()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible8()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible9()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible10()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible11()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible12()
		{
			return _flags.ShowAdvSettings;
		}

		private bool MiscAxisVisible3()
		{
			return _flags.ShowMiscAxis;
		}

		private string GetDLabel(IRespondingModule I)
		{
			return Parse((float)I.DScale, _locFile.Get("Bar_D_Positive", "D positive", true), _locFile.Get("Bar_D_Negative", "D negative", true), "D");
		}

		private string GetDDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_D_Negative_Desc", "Set the D response from {0} to {1}", new object[] { _focus.DScale, f });
		}

		private string GetELabel(IRespondingModule I)
		{
			return Parse((float)I.EScale, _locFile.Get("Bar_E_Positive", "E positive", true), _locFile.Get("Bar_E_Negative", "E negative", true), "E");
		}

		private string GetEDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_E_Negative_Desc", "Set the E response from {0} to {1}", new object[] { _focus.EScale, f });
		}

		private bool AdvancedVisible13()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible14()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible15()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible16()
		{
			return _flags.ShowAdvSettings;
		}

		/// <summary>
		/// ExtraDrivesVisible and ExtraDrivesHidden are exact complements over ShowExtraDrives, so
		/// for any flag value exactly one of the two predicates is true.
		/// </summary>
		private bool ExtraDrivesVisible()
		{
			return _flags.ShowExtraDrives;
		}

		/// <summary>
		/// The main, secondary and tertiary drive rows use the same Parse pattern over their own
		/// scales.
		/// </summary>
		private string GetMainLabel(IRespondingModule I)
		{
			return Parse((float)I.MainScale, _locFile.Get("Bar_Main_Positive", "Main positive", true), _locFile.Get("Bar_Main_Negative", "Main negative", true), "Main");
		}

		private string GetMainDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Main_Negative_Desc", "Set the main response from {0} to {1}", new object[] { _focus.MainScale, f });
		}

		private string GetSecondaryLabel(IRespondingModule I)
		{
			return Parse((float)I.SecondaryScale, _locFile.Get("Bar_Secondary_Positive", "Secondary positive", true), _locFile.Get("Bar_Secondary_Negative", "Secondary negative", true), "Secondary");
		}

		private string GetSecondaryDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Secondary_Negative_Desc", "Set the secondary response from {0} to {1}", new object[] { _focus.SecondaryScale, f });
		}

		private string GetTertiaryLabel(IRespondingModule I)
		{
			return Parse((float)I.TertiaryScale, _locFile.Get("Bar_Tertiary_Positive", "Tertiary positive", true), _locFile.Get("Bar_Tertiary_Negative", "Tertiary negative", true), "Tertiary");
		}

		private string GetTertiaryDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Tertiary_Negative_Desc", "Set the tertiary response from {0} to {1}", new object[] { _focus.TertiaryScale, f });
		}

		private bool AdvancedVisible17()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible18()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible19()
		{
			return _flags.ShowAdvSettings;
		}

		private bool ExtraDrivesHidden()
		{
			return !_flags.ShowExtraDrives;
		}

		/// <summary>
		/// Shares its wording with GetMainDescription but uses the separate key
		/// "Bar_Main_Negative2_Desc", so each can be translated on its own.
		/// </summary>
		private string GetMainOnlyDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Main_Negative2_Desc", "Set the main response from {0} to {1}", new object[] { _focus.MainScale, f });
		}

		private bool AdvancedVisible20()
		{
			return _flags.ShowAdvSettings;
		}

		/// <summary>
		/// StrafeAndHoverVisible and StrafeAndHoverHidden are complements over ShowStrafeAndHover,
		/// so exactly one returns true for any flag value.
		/// </summary>
		private bool StrafeAndHoverVisible()
		{
			return _flags.ShowStrafeAndHover;
		}

		/// <summary>
		/// Reads ForwardScale. The fallback name "Forward/Back" is the same one GetForwardOnlyLabel
		/// passes.
		/// </summary>
		private string GetForwardLabel(IRespondingModule I)
		{
			return Parse((float)I.ForwardScale, _locFile.Get("Bar_Forward_Forward", "Forward", true), _locFile.Get("Bar_Forward_Bacl", "Back", true), "Forward/Back");
		}

		private string GetForwardDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Forward_Bacl_Desc", "Set the forward response from {0} to {1}", new object[] { _focus.ForwardScale, f });
		}

		/// <summary>
		/// Strafe reads RightScale and hover reads UpScale. The row names differ from the scale
		/// names, so edit the matching property when changing either row.
		/// </summary>
		private string GetStrafeLabel(IRespondingModule I)
		{
			return Parse((float)I.RightScale, _locFile.Get("Bar_Strafe_Right", "Strafe right", true), _locFile.Get("Bar_Strafe_Left", "Strafe left", true), "Strafe");
		}

		private string GetStrafeDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Strafe_Left_Desc", "Set the strafe response from {0} to {1}", new object[] { _focus.RightScale, f });
		}

		private string GetHoverLabel(IRespondingModule I)
		{
			return Parse((float)I.UpScale, _locFile.Get("Bar_Up_Up", "Up", true), _locFile.Get("Bar_Up_Down", "Down", true), "Hover");
		}

		private string GetHoverDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Up_Down_Desc", "Set the up response from {0} to {1}", new object[] { _focus.UpScale, f });
		}

		private bool AdvancedVisible21()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible22()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible23()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible24()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible25()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible26()
		{
			return _flags.ShowAdvSettings;
		}

		private bool StrafeAndHoverHidden()
		{
			return !_flags.ShowStrafeAndHover;
		}

		/// <summary>
		/// Reads the same ForwardScale as GetForwardLabel but looks up the back caption under a
		/// different key.
		/// </summary>
		private string GetForwardOnlyLabel(IRespondingModule I)
		{
			return Parse((float)I.ForwardScale, _locFile.Get("Bar_Forward_Forward", "Forward", true), _locFile.Get("Bar_Forward_Back", "Back", true), "Forward/Back");
		}

		private string GetForwardOnlyDescription(IRespondingModule I, float f)
		{
			return _locFile.Format("Bar_Forward_Desc", "Set the forward response from {0} to {1}", new object[] { _focus.ForwardScale, f });
		}

		private bool AdvancedVisible27()
		{
			return _flags.ShowAdvSettings;
		}

		private bool AdvancedVisible28()
		{
			return _flags.ShowAdvSettings;
		}

		[Serializable]
		private sealed partial class StaticHandlers
		{
			public static readonly StaticHandlers Instance = new StaticHandlers();

			/// <summary>
			/// The scale getters convert the scale object with an explicit float cast, while the
			/// setters write the raw value through its Us member.
			/// </summary>
			internal float GetYawScale(IRespondingModule I)
			{
				return (float)I.YawScale;
			}

			internal void SetYawScale(IRespondingModule I, float f)
			{
				I.YawScale.Us = f;
			}

			/// <summary>
			/// An exact comparison with 0f, so a scale of 0.0001 does not count as zero. Only an
			/// exact 0 or negative zero makes this return true.
			/// </summary>
			internal bool IsYawScaleZero(IRespondingModule I)
			{
				return (float)I.YawScale == 0f;
			}

			internal float GetPitchScale(IRespondingModule I)
			{
				return (float)I.PitchScale;
			}

			internal void SetPitchScale(IRespondingModule I, float f)
			{
				I.PitchScale.Us = f;
			}

			internal bool IsPitchScaleZero(IRespondingModule I)
			{
				return (float)I.PitchScale == 0f;
			}

			internal float GetRollScale(IRespondingModule I)
			{
				return (float)I.RollScale;
			}

			internal void SetRollScale(IRespondingModule I, float f)
			{
				I.RollScale.Us = f;
			}

			internal bool IsRollScaleZero(IRespondingModule I)
			{
				return (float)I.RollScale == 0f;
			}

			/// <summary>
			/// XOR flips only the Instant bit and ignores b. For example, a response type holding
			/// Instant and NonReversable becomes NonReversable alone, and a second call restores
			/// both.
			/// </summary>
			internal void ToggleInstantYaw(IAdvRespondingModule I, bool b)
			{
				I.YawResponseType.Us ^= ResponseType.Instant;
			}

			/// <summary>
			/// When b is true it returns the incremental-to-instant text, and otherwise the
			/// reverse. The module argument is not read.
			/// </summary>
			internal string GetInstantYawTip(IAdvRespondingModule I, bool b)
			{
				return b ? _locFile.Get("Toggle_InstantYaw_IncrementToInstant", "Swap yaw response from incremental to instant", true) : _locFile.Get("Toggle_InstantYaw_InstantToIncrement", "Swap yaw response from instant to incremental", true);
			}

			/// <summary>
			/// HasFlag tests only the Instant bit, so other bits set in the response type do not
			/// change the result.
			/// </summary>
			internal bool IsInstantYaw(IAdvRespondingModule I)
			{
				return I.YawResponseType.Us.HasFlag(ResponseType.Instant);
			}

			/// <summary>
			/// Uses the same exact-zero test as IsYawScaleZero, typed for advanced modules.
			/// </summary>
			internal bool IsAdvYawScaleZero(IAdvRespondingModule I)
			{
				return (float)I.YawScale == 0f;
			}

			internal void ToggleInstantPitch(IAdvRespondingModule I, bool b)
			{
				I.PitchResponseType.Us ^= ResponseType.Instant;
			}

			internal string GetInstantPitchTip(IAdvRespondingModule I, bool b)
			{
				return b ? _locFile.Get("Toggle_InstantPitch_IncrementToInstant", "Swap pitch response from incremental to instant", true) : _locFile.Get("Toggle_InstantPitch_InstantToIncrement", "Swap pitch response from instant to incremental", true);
			}

			internal bool IsInstantPitch(IAdvRespondingModule I)
			{
				return I.PitchResponseType.Us.HasFlag(ResponseType.Instant);
			}

			internal bool IsAdvPitchScaleZero(IAdvRespondingModule I)
			{
				return (float)I.PitchScale == 0f;
			}

			internal void ToggleInstantRoll(IAdvRespondingModule I, bool b)
			{
				I.RollResponseType.Us ^= ResponseType.Instant;
			}

			internal string GetInstantRollTip(IAdvRespondingModule I, bool b)
			{
				return b ? _locFile.Get("Toggle_InstantRoll_IncrementToInstant", "Swap roll response from incremental to instant", true) : _locFile.Get("Toggle_InstantRoll_InstantToIncrement", "Swap roll response from instant to incremental", true);
			}

			internal bool IsInstantRoll(IAdvRespondingModule I)
			{
				return I.RollResponseType.Us.HasFlag(ResponseType.Instant);
			}

			internal bool IsAdvRollScaleZero(IAdvRespondingModule I)
			{
				return (float)I.RollScale == 0f;
			}

			/// <summary>
			/// Flips only the NonReversable bit with XOR, so the Instant setting handled by
			/// ToggleInstantYaw stays as it was, and b is not used.
			/// </summary>
			internal void ToggleNonReversableYaw(IAdvRespondingModule I, bool b)
			{
				I.YawResponseType.Us ^= ResponseType.NonReversable;
			}

			internal string GetNonReversableYawTip(IAdvRespondingModule I, bool b)
			{
				return b ? _locFile.Get("Toggle_NonreversableYaw_Nonreversable", "Make nonreversable", true) : _locFile.Get("Toggle_NonreversableYaw_Reversable", "Make reversable", true);
			}

			internal bool IsNonReversableYaw(IAdvRespondingModule I)
			{
				return I.YawResponseType.Us.HasFlag(ResponseType.NonReversable);
			}

			/// <summary>
			/// Gives the same result as IsAdvYawScaleZero. The pitch and roll "ForReverse" checks
			/// likewise match their plain counterparts.
			/// </summary>
			internal bool IsAdvYawScaleZeroForReverse(IAdvRespondingModule I)
			{
				return (float)I.YawScale == 0f;
			}

			internal void ToggleNonReversablePitch(IAdvRespondingModule I, bool b)
			{
				I.PitchResponseType.Us ^= ResponseType.NonReversable;
			}

			internal string GetNonReversablePitchTip(IAdvRespondingModule I, bool b)
			{
				return b ? _locFile.Get("Toggle_NonreversablePitch_Nonreversable", "Make nonreversable", true) : _locFile.Get("Toggle_NonreversablePitch_Reversable", "Make reversable", true);
			}

			internal bool IsNonReversablePitch(IAdvRespondingModule I)
			{
				return I.PitchResponseType.Us.HasFlag(ResponseType.NonReversable);
			}

			internal bool IsAdvPitchScaleZeroForReverse(IAdvRespondingModule I)
			{
				return (float)I.PitchScale == 0f;
			}

			internal void ToggleNonReversableRoll(IAdvRespondingModule I, bool b)
			{
				I.RollResponseType.Us ^= ResponseType.NonReversable;
			}

			internal string GetNonReversableRollTip(IAdvRespondingModule I, bool b)
			{
				return b ? _locFile.Get("Toggle_NonreversableRoll_Nonreversable", "Make nonreversable", true) : _locFile.Get("Toggle_NonreversableRoll_Reversable", "Make reversable", true);
			}

			internal bool IsNonReversableRoll(IAdvRespondingModule I)
			{
				return I.RollResponseType.Us.HasFlag(ResponseType.NonReversable);
			}

			internal bool IsAdvRollScaleZeroForReverse(IAdvRespondingModule I)
			{
				return (float)I.RollScale == 0f;
			}

			/// <summary>
			/// PowerScale is set after ResetToDefault, so the power value left on the module is
			/// MaxPowerScale whatever the reset assigned.
			/// </summary>
			internal void ResetModule(IRespondingModule I)
			{
				I.ResetToDefault();
				I.PowerScale.Us = I.MaxPowerScale;
			}

			/// <summary>
			/// The as-cast gives null for any implementation that is not a RespondingModule, and
			/// that null is what gets passed to CopyPaster.
			/// </summary>
			internal void CopyModule(IRespondingModule I)
			{
				CopyPaster.Copy<RespondingModule>(I as RespondingModule);
			}

			internal void PasteModule(IRespondingModule I)
			{
				CopyPaster.Paste<RespondingModule>(I as RespondingModule);
			}

			/// <summary>
			/// White when CopyPaster reports data ready to paste into this module, grey otherwise.
			/// The same as-cast as in CopyModule applies.
			/// </summary>
			internal Color GetPasteColour(IRespondingModule I)
			{
				return CopyPaster.ReadyToPaste<RespondingModule>(I as RespondingModule) ? Color.white : Color.grey;
			}

			/// <summary>
			/// Hands the whole advanced module to ResponderSpread.Spread. Nothing else happens in
			/// this handler.
			/// </summary>
			internal void SpreadResponses(AdvRespondingModule I)
			{
				ResponderSpread.Spread(I);
			}

			/// <summary>
			/// Unlike SetAsPushingThruster in the outer class, this handler does not call
			/// FindActiveSettings after applying the preset.
			/// </summary>
			internal void SetAsTurningThruster(AdvRespondingModule I)
			{
				Preset.AdvSetAsTurningThruster(I, new DoneLatch(true, true), 1f);
			}

			/// <summary>
			/// Makes the same preset call as SetAsTurningThruster, but with false as the latch's
			/// first argument, and returns the negation of the result's Doable flag.
			/// </summary>
			internal bool CannotSetAsTurningThruster(AdvRespondingModule I)
			{
				return !Preset.AdvSetAsTurningThruster(I, new DoneLatch(false, true), 1f).Doable;
			}
		}
	}
}
