/*
 * Builds the control tab for a responding module in three sections: presets, values (sliders plus
 * response-type toggles) and settings (checkboxes). The constructor fills these sections in that
 * order by calling base-class Add methods, passing each one delegates that read or change a module
 * given as IRespondingModule, IAdvRespondingModule or AdvRespondingModule. Each preset button
 * calls one Preset method for its action, its colour and its enabled state, and changes only the
 * DoneLatch flags between those calls. The Quality flags reached through this.Pair decide which
 * value sliders are built, and they are read once per build.
 */
using System;
using System.Linq;
using SeltaVel.Common.Controls.Presets;
using SeltaVel.Common.Controls.Response.Modules;
using SeltaVel.Core.Localisation;
using SeltaVel.Core.Widgets;
using SeltaVel.Modding;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Tips;
using SeltaVel.Ui.Tips.Base;
using SeltaVel.Ui.Tips.StandardTips;
using UnityEngine;

namespace SeltaVel.Common.Controls.Uis
{
	/// <summary>
	/// The whole layout is put together in the constructor, which calls the two private helpers
	/// below and reads the static localisation key for every label.
	/// </summary>
	public class RespondingModuleTab : SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// Adds the advanced preset buttons only when this.Pair casts to IAdvRespondingModule and
		/// reports CanBeAdv. Otherwise it adds nothing, and the push button from the constructor is
		/// the only preset.
		/// </summary>
		private void AddAdvancedPresets()
		{
			IAdvRespondingModule advRespondingModule;
			// The as-cast gives null for other module types, and && short-circuits, so CanBeAdv is
			// read only after a successful cast. The local variable stays captured by the
			// delegates below.
			if ((advRespondingModule = (this.Pair as IAdvRespondingModule)) != null && advRespondingModule.CanBeAdv)
			{
				base.AddGap(12f);
				base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_PresetsAdvanced", "Tank Track", true));
				base.AddText(RespondingModuleTab._locFile.Get("Various_FullControlModulesOnly", "These changes can only be applied to a full control hub.", true));
				base.AddGap(12f);
				// The action passes DoneLatch(true, true), the colour probe passes
				// DoneLatch(false, true) and the last delegate passes DoneLatch(true, false). The
				// same preset method runs in all three cases, and its result supplies
				// GetDoneFractionColor. Only this preset takes the extra 1f argument. The
				// double-row variant also takes 64f and 36f.
				base.AddDoubleRowButton(delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsTurningThruster(I, new DoneLatch(true, true), 1f);
				}, RespondingModuleTab._locFile.Get("Preset_GroundTurn_AddA", "<size=20>Turn</size> (Add A)", true), RespondingModuleTab._locFile.Get("Preset_GroundTurn_RemoveA", "<size=18>Turn</size> (Remove A)", true), true, (AdvRespondingModule I) => Preset.AdvSetAsTurningThruster(I, new DoneLatch(false, true), 1f).GetDoneFractionColor(), Preset.UnableToSetAdv(), delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsTurningThruster(I, new DoneLatch(true, false), 1f);
				}, 64f, 36f);
				// Single-row buttons follow this argument order: action, label, colour probe, a
				// flag, a disabled predicate that negates Doable from a probe call, the
				// UnableToSetAdv text, and a second action with DoneLatch(true, false). The probes
				// run the preset again each time they are evaluated.
				base.AddButton(delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsPitchingThruster(I, new DoneLatch(true, true));
				}, RespondingModuleTab._locFile.Get("Preset_Pitch_Add", "Pitch (Add A, -B)", true), (AdvRespondingModule I) => Preset.AdvSetAsPitchingThruster(I, new DoneLatch(false, true)).GetDoneFractionColor(), true, (AdvRespondingModule I) => !Preset.AdvSetAsPitchingThruster(I, new DoneLatch(false, true)).Doable, Preset.UnableToSetAdv(), delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsPitchingThruster(I, new DoneLatch(true, false));
				});
				base.AddButton(delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsRollingThruster(I, new DoneLatch(true, true));
				}, RespondingModuleTab._locFile.Get("Preset_Roll_Add", "Roll (Add A, -B)", true), (AdvRespondingModule I) => Preset.AdvSetAsRollingThruster(I, new DoneLatch(false, true)).GetDoneFractionColor(), true, (AdvRespondingModule I) => !Preset.AdvSetAsRollingThruster(I, new DoneLatch(false, true)).Doable, Preset.UnableToSetAdv(), delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsRollingThruster(I, new DoneLatch(true, false));
				});
				// This action takes no parameter and calls the preset on advRespondingModule, the
				// module captured from this.Pair when the section was built. Its probes and its
				// second action use the module passed in.
				base.AddButton(delegate
				{
					Preset.AdvSetAsPushingThruster(advRespondingModule, new DoneLatch(true, true));
				}, RespondingModuleTab._locFile.Get("Preset_Push_Add", "Push (Add A, -B)", true), (AdvRespondingModule I) => Preset.AdvSetAsPushingThruster(I, new DoneLatch(false, true)).GetDoneFractionColor(), true, (AdvRespondingModule I) => !Preset.AdvSetAsPushingThruster(I, new DoneLatch(false, true)).Doable, Preset.UnableToSetAdv(), delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsPushingThruster(I, new DoneLatch(true, false));
				});
				// Uses the same three DoneLatch variants as the turn button and the same 64f/36f
				// sizes. It adds a disabled predicate built from Doable before the UnableToSetAdv
				// text.
				base.AddDoubleRowButton(delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsTankTrack(I, new DoneLatch(true, true));
				}, RespondingModuleTab._locFile.Get("Preset_TankTrack_Add", "<size=20>Tank Track</size>", true), RespondingModuleTab._locFile.Get("Preset_TankTrack_Remove", "<size=18>Tank Track</size>", true), true, (AdvRespondingModule I) => Preset.AdvSetAsTankTrack(I, new DoneLatch(false, true)).GetDoneFractionColor(), (AdvRespondingModule I) => !Preset.AdvSetAsTankTrack(I, new DoneLatch(false, true)).Doable, Preset.UnableToSetAdv(), delegate(AdvRespondingModule I)
				{
					Preset.AdvSetAsTankTrack(I, new DoneLatch(true, false));
				}, 64f, 36f);
			}
		}

		/// <summary>
		/// Builds the values section: an optional A-range double slider, an optional B-range double
		/// slider, then either the Main/Secondary/Tertiary block or a Main-only block, then the
		/// thruster block and a forward-only slider, which are always added. The Show flags are
		/// tested only when this method runs, so a checkbox that flips one changes the layout only
		/// on the next build.
		/// </summary>
		private void AddValueControls()
		{
			base.AddText(RespondingModuleTab._locFile.Get("Various_RemoveTips", "Tip: ctr-mw over any label below to remove their toggle, field or slider.", true));
			// All three layout conditions read Quality through this.Pair.Scale.A, not through the
			// scale properties used inside the delegates.
			if (this.Pair.Scale.A.Quality.ShowADoubleSlider)
			{
				base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values_DoubleSlider", "A Range -/+: {0} ... {1}", true));
				// The first setter maps the slider value num to TrySetScaleUnmasked(-num / 2.5f,
				// num): num = 1 gives (-0.4, 1) and num = 0.5 gives (-0.2, 0.5). The second setter
				// keeps the current AScale as its first argument and passes num2 / 2.5f, so num2 =
				// 1 gives 0.4. The second getter returns -AScale, so an AScale of 0.4 shows as
				// -0.4.
				base.AddDoubleSlider(0f, 0.5f, 1f, delegate(IRespondingModule I, float num)
				{
					I.AScale.TrySetScaleUnmasked(-num / 2.5f, num);
				}, delegate(IRespondingModule I)
				{
					float result = (float)I.AScale;
					return result;
				}, delegate(IRespondingModule I, float num2)
				{
					I.AScale.TrySetScaleUnmasked((float)I.AScale, num2 / 2.5f);
				}, delegate(IRespondingModule I)
				{
					float result = -(float)I.AScale;
					return result;
				}, new TipButton("Responding_AScale", new TipLine[0]), 60f, RespondingModuleTab._locFile.Get("Check_AScaleDoesShow_Tooltip", "Show A Scale right", true), delegate(IRespondingModule I)
				{
					// Negating the bool makes every click a toggle of the flag tested above.
					I.AScale.Quality.ShowADoubleSlider = !I.AScale.Quality.ShowADoubleSlider;
				}, (IRespondingModule I) => (float)I.AScale, delegate(IRespondingModule I, float f)
				{
					// Each scale row gets a getter, a setter that writes Us directly without the
					// /2.5f mapping, and a predicate that is true only when the value is exactly
					// 0f. Because this is a float equality test, 0.0001 counts as nonzero.
					I.AScale.Us = f;
				}, (IRespondingModule I) => (float)I.AScale == 0f, (IRespondingModule I) => (float)I.BScale, delegate(IRespondingModule I, float f)
				{
					I.BScale.Us = f;
				}, (IRespondingModule I) => (float)I.BScale == 0f, (IRespondingModule I) => (float)I.CScale, delegate(IRespondingModule I, float f)
				{
					I.CScale.Us = f;
				}, (IRespondingModule I) => (float)I.CScale == 0f, 0.1f, delegate(IAdvRespondingModule I, bool b)
				{
					// XOR flips only the Instant bit and leaves NonReversable and any other flags
					// untouched, so two flips restore the original value. The bool b is ignored,
					// so the result depends on the current flags and not on the value the checkbox
					// reports.
					I.AResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantA_IncrementToInstant", "Swap A response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantA_InstantToIncrement", "Swap A response from instant to incremental", true), (IAdvRespondingModule I) => I.AResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.AScale == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					// The label delegate before this returns the incremental-to-instant text when
					// b is true and the reverse text when b is false. The state reader tests
					// HasFlag(Instant) on the same scale.
					I.BResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantB_IncrementToInstant", "Swap B response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantB_InstantToIncrement", "Swap B response from instant to incremental", true), (IAdvRespondingModule I) => I.BResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.BScale == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.CResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantC_IncrementToInstant", "Swap C response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantC_InstantToIncrement", "Swap C response from instant to incremental", true), (IAdvRespondingModule I) => I.CResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.CScale == 0f, 24f, delegate(IAdvRespondingModule I, bool b)
				{
					// These NonReversable toggles pass no label delegate, only the flag reader and
					// the zero predicate. The same XOR rule applies, this time to the
					// NonReversable bit.
					I.AResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I) => I.AResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.AScale == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.BResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I) => I.BResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.BScale == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.CResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I) => I.CResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.CScale == 0f);
			}
			// Mirrors the A block but drives DScale and EScale. With two scales instead of three,
			// it passes two getter/setter/zero groups.
			if (this.Pair.Scale.A.Quality.ShowBDoubleSlider)
			{
				base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values_DoubleSlider", "B Range -/+: {0} ... {1}", true));
				base.AddDoubleSlider(0f, 0.5f, 1f, delegate(IRespondingModule I, float num)
				{
					// Uses the same mapping as the A block: num = 0.8 gives (-0.32, 0.8).
					I.DScale.TrySetScaleUnmasked(-num / 2.5f, num);
				}, delegate(IRespondingModule I)
				{
					float result = (float)I.DScale;
					return result;
				}, delegate(IRespondingModule I, float num2)
				{
					// Keeps the current DScale as the first argument: num2 = 0.5 gives a second
					// argument of 0.2. The getter after this returns -DScale.
					I.DScale.TrySetScaleUnmasked((float)I.DScale, num2 / 2.5f);
				}, delegate(IRespondingModule I)
				{
					float result = -(float)I.DScale;
					return result;
				}, new TipButton("Responding_AScale", new TipLine[0]), 60f, RespondingModuleTab._locFile.Get("Check_BScaleDoesShow_Tooltip", "Show B Scale right", true), delegate(IRespondingModule I)
				{
					// Flips ShowBDoubleSlider through BScale.Quality with the same
					// negate-to-toggle pattern.
					I.BScale.Quality.ShowBDoubleSlider = !I.BScale.Quality.ShowBDoubleSlider;
				}, (IRespondingModule I) => (float)I.DScale, delegate(IRespondingModule I, float f)
				{
					I.DScale.Us = f;
				}, (IRespondingModule I) => (float)I.DScale == 0f, (IRespondingModule I) => (float)I.EScale, delegate(IRespondingModule I, float f)
				{
					I.EScale.Us = f;
				}, (IRespondingModule I) => (float)I.EScale == 0f, 0.1f, delegate(IAdvRespondingModule I, bool b)
				{
					I.DResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantD_IncrementToInstant", "Swap D response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantD_InstantToIncrement", "Swap D response from instant to incremental", true), (IAdvRespondingModule I) => I.DResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.DScale == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.EResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantE_IncrementToInstant", "Swap E response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantE_InstantToIncrement", "Swap E response from instant to incremental", true), (IAdvRespondingModule I) => I.EResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.EScale == 0f, 24f, delegate(IAdvRespondingModule I, bool b)
				{
					I.DResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I) => I.DResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.DScale == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.EResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I) => I.EResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.EScale == 0f);
			}
			// Exactly one branch runs. The three-scale block is built when ShowTripleSlider is
			// set. Otherwise a Main-only slider is built, and its checkbox flips the same flag, so
			// each layout switches to the other.
			if (this.Pair.Scale.A.Quality.ShowTripleSlider)
			{
				base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values", "Main/Secondary/Tertiary", true));
				base.AddDoubleSlider(0f, 0.5f, 1f, delegate(IRespondingModule I, float num)
				{
					I.MainScale.TrySetScaleUnmasked(-num / 2.5f, num);
				}, delegate(IRespondingModule I)
				{
					// This getter reads through the float cast. The two delegates after it read
					// MainScale.Us and its negation directly.
					float result = (float)I.MainScale;
					return result;
				}, (IRespondingModule I) => I.MainScale.Us, (IRespondingModule I) => -I.MainScale.Us, new TipButton("Responding_AScale", new TipLine[0]), 60f, RespondingModuleTab._locFile.Get("Check_TripleVisible_Tooltip", "Show develop controls right", true), delegate(IRespondingModule I)
				{
					// Toggles ShowTripleSlider, the flag tested by the branch above.
					I.MainScale.Quality.ShowTripleSlider = !I.MainScale.Quality.ShowTripleSlider;
				}, (IRespondingModule I) => (float)I.MainScale, delegate(IRespondingModule I, float f)
				{
					I.MainScale.Us = f;
				}, (IRespondingModule I) => I.MainScale.Us == 0f, (IRespondingModule I) => (float)I.SecondaryScale, delegate(IRespondingModule I, float f)
				{
					I.SecondaryScale.Us = f;
				}, (IRespondingModule I) => I.SecondaryScale.Us == 0f, (IRespondingModule I) => (float)I.TertiaryScale, delegate(IRespondingModule I, float f)
				{
					I.TertiaryScale.Us = f;
				}, (IRespondingModule I) => I.TertiaryScale.Us == 0f, 0.1f, delegate(IAdvRespondingModule I, bool b)
				{
					// Only Instant toggles appear for the three main-type scales. This call has no
					// NonReversable rows and ends with 24f.
					I.MainResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantMain_IncrementToInstant", "Swap main response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantMain_InstantToIncrement", "Swap main response from instant to incremental", true), (IAdvRespondingModule I) => I.MainResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => I.MainScale.Us == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.SecondaryResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantSecondary_IncrementToInstant", "Swap secondary response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantSecondary_InstantToIncrement", "Swap secondary response from instant to incremental", true), (IAdvRespondingModule I) => I.SecondaryResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => I.SecondaryScale.Us == 0f, delegate(IAdvRespondingModule I, bool b)
				{
					I.TertiaryResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantTertiary_IncrementToInstant", "Swap tertiary response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantTertiary_InstantToIncrement", "Swap tertiary response from instant to incremental", true), (IAdvRespondingModule I) => I.TertiaryResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => I.TertiaryScale.Us == 0f, 24f);
			}
			else
			{
				base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values_Main", "Main", true));
				// This overload takes one getter/setter/zero group for Main plus a label delegate,
				// instead of three groups.
				base.AddDoubleSlider(0f, 0.5f, 1f, delegate(IRespondingModule I, float num)
				{
					// Uses the same mapping: num = 1 gives (-0.4, 1).
					I.MainScale.TrySetScaleUnmasked(-num / 2.5f, num);
				}, (IRespondingModule I) => I.MainScale.Us, delegate(IRespondingModule I, float f)
				{
					I.MainScale.Us = f;
				}, (IRespondingModule I) => I.MainScale.Us == 0f, new TipButton("Responding_AScale", new TipLine[0]), 60f, RespondingModuleTab._locFile.Get("Check_MainTooltip", "Main scale is shown right", true), delegate(IRespondingModule I)
				{
					// Flips ShowTripleSlider, so ticking this box switches the next build to the
					// Main/Secondary/Tertiary block.
					I.MainScale.Quality.ShowTripleSlider = !I.MainScale.Quality.ShowTripleSlider;
				}, (IRespondingModule I) => (float)I.MainScale, (IRespondingModule I) => (float)I.MainScale >= 0f ? RespondingModuleTab._locFile.Format("Bar_Main_Positive2", "Main positive: {0}", new object[]
				{
					I.MainScale.Us
				}) : RespondingModuleTab._locFile.Format("Bar_Main_Negative2", "Main negative: {0}", new object[]
				{
					-I.MainScale.Us
				}), delegate(IRespondingModule I, float f)
				{
					// The label delegate before this setter tests the cast value against 0. When
					// it is zero or above, it formats Us. When it is below zero, it formats -Us,
					// so the sign is dropped from the number: Us = -0.3 gives "Main negative: 0.3"
					// with the default text.
					I.MainScale.Us = f;
				}, (IRespondingModule I) => I.MainScale.Us == 0f, 0.1f, delegate(IAdvRespondingModule I, bool b)
				{
					// Uses the same XOR toggle as the triple block, under different localisation
					// keys (Toggle_Main_ instead of Toggle_InstantMain_) with matching default
					// text.
					I.MainResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_Main_IncrementToInstant", "Swap main response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_Main_InstantToIncrement", "Swap main response from instant to incremental", true), (IAdvRespondingModule I) => I.MainResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => I.MainScale.Us == 0f, 24f);
			}
			// This thruster block does not depend on the Show flags above. Forward goes through
			// the -num / 2.5f mapping, and Right and Up keep their current value as the first
			// argument.
			base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values", "Thruster Forward/Right/Up (m/s)", true));
			base.AddDoubleSlider(0f, 0.5f, 1f, delegate(IRespondingModule I, float num)
			{
				// num = 0.25 gives TrySetScaleUnmasked(-0.1, 0.25).
				I.ForwardScale.TrySetScaleUnmasked(-num / 2.5f, num);
			}, delegate(IRespondingModule I)
			{
				float result = (float)I.ForwardScale;
				return result;
			}, delegate(IRespondingModule I, float num2)
			{
				// This setter writes to RightScale, passing the current RightScale as the first
				// argument. The right slider's displayed value is the negated RightScale.
				I.RightScale.TrySetScaleUnmasked((float)I.RightScale, num2 / 2.5f);
			}, delegate(IRespondingModule I)
			{
				// A RightScale of 0.2 shows as -0.2 here.
				float result = -(float)I.RightScale;
				return result;
			}, delegate(IRespondingModule I, float num3)
			{
				// Like the right setter, this writes to UpScale and passes the current
				// UpScale. The displayed value is the negated UpScale.
				I.UpScale.TrySetScaleUnmasked((float)I.UpScale, num3 / 2.5f);
			}, delegate(IRespondingModule I)
			{
				// Up is negated the same way as Right: an UpScale of 0.3 shows as -0.3.
				float result = -(float)I.UpScale;
				return result;
			}, new TipButton("Responding_AScale", new TipLine[0]), 60f, RespondingModuleTab._locFile.Get("Check_ThrusterDoesShow_Tooltip", "Show strafe + up dimensions right", true), delegate(IRespondingModule I)
			{
				// Flips ShowThreeDoubleSliderScales, the same flag that the forward-only checkbox
				// below flips.
				I.ForwardScale.Quality.ShowThreeDoubleSliderScales = !I.ForwardScale.Quality.ShowThreeDoubleSliderScales;
			}, (IRespondingModule I) => (float)I.ForwardScale, delegate(IRespondingModule I, float f)
			{
				// These per-axis setters assign Us directly and bypass TrySetScaleUnmasked.
				I.ForwardScale.Us = f;
			}, (IRespondingModule I) => (float)I.ForwardScale == 0f, (IRespondingModule I) => (float)I.RightScale, delegate(IRespondingModule I, float f)
			{
				I.RightScale.Us = f;
			}, (IRespondingModule I) => (float)I.RightScale == 0f, (IRespondingModule I) => (float)I.UpScale, delegate(IRespondingModule I, float f)
			{
				I.UpScale.Us = f;
			}, (IRespondingModule I) => (float)I.UpScale == 0f, 0.1f, delegate(IAdvRespondingModule I, bool b)
			{
				// Instant toggle for the forward axis, using XOR on that axis's flags only.
				I.ForwardResponseType.Us ^= ResponseType.Instant;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantForward_IncrementToInstant", "Swap forward response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantForward_InstantToIncrement", "Swap forward response from instant to incremental", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.ForwardScale == 0f, delegate(IAdvRespondingModule I, bool b)
			{
				// The strafe keys control RightResponseType. The labels say strafe while the
				// property says Right.
				I.RightResponseType.Us ^= ResponseType.Instant;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantStrafe_IncrementToInstant", "Swap strafe response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantStrafe_InstantToIncrement", "Swap strafe response from instant to incremental", true), (IAdvRespondingModule I) => I.RightResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.RightScale == 0f, delegate(IAdvRespondingModule I, bool b)
			{
				// Instant toggle for the up axis, followed by the 24f positional argument before
				// the NonReversable rows.
				I.UpResponseType.Us ^= ResponseType.Instant;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantUp_IncrementToInstant", "Swap up response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantUp_InstantToIncrement", "Swap up response from instant to incremental", true), (IAdvRespondingModule I) => I.UpResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.UpScale == 0f, 24f, delegate(IAdvRespondingModule I, bool b)
			{
				// Unlike the A and B blocks, these NonReversable toggles carry a label delegate: b
				// true gives "Make nonreversable" and b false gives "Make reversable".
				I.ForwardResponseType.Us ^= ResponseType.NonReversable;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.ForwardScale == 0f, delegate(IAdvRespondingModule I, bool b)
			{
				I.RightResponseType.Us ^= ResponseType.NonReversable;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonreversableStrafe_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonreversableStrafe_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.RightResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.RightScale == 0f, delegate(IAdvRespondingModule I, bool b)
			{
				I.UpResponseType.Us ^= ResponseType.NonReversable;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonversableUp_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonversableUp_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.UpResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.UpScale == 0f);
			// The forward-only slider is always added after the combined block, so ForwardScale
			// has two sets of controls writing the same value.
			base.AddHalfBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values_Main", "Thruster Forward (m/s)", true));
			base.AddSlider(0f, 0.5f, 1f, delegate(IRespondingModule I, float num)
			{
				// Same forward mapping: num = 0.5 gives (-0.2, 0.5).
				I.ForwardScale.TrySetScaleUnmasked(-num / 2.5f, num);
			}, (IRespondingModule I) => (float)I.ForwardScale, delegate(IRespondingModule I, float f)
			{
				I.ForwardScale.Us = f;
			}, (IRespondingModule I) => (float)I.ForwardScale == 0f, new TipButton("Responding_ThrusterForward", new TipLine[0]), 60f, RespondingModuleTab._locFile.Get("Check_ThrusterForwardTooltip", "Thrust forward scale dimensions right", true), delegate(IRespondingModule I)
			{
				// Flips the same ShowThreeDoubleSliderScales flag as the combined block's
				// checkbox.
				I.ForwardScale.Quality.ShowThreeDoubleSliderScales = !I.ForwardScale.Quality.ShowThreeDoubleSliderScales;
			}, 0.1f, delegate(IAdvRespondingModule I, bool b)
			{
				// These reuse the combined block's localisation keys, so both sets of forward
				// toggles show the same text.
				I.ForwardResponseType.Us ^= ResponseType.Instant;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantForward_IncrementToInstant", "Swap forward response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantForward_InstantToIncrement", "Swap forward response from instant to incremental", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.Instant), (IAdvRespondingModule I) => (float)I.ForwardScale == 0f, delegate(IAdvRespondingModule I, bool b)
			{
				// NonReversable toggle on the same ForwardResponseType that the combined block
				// changes, so flipping either one changes the state that both read.
				I.ForwardResponseType.Us ^= ResponseType.NonReversable;
			}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.NonReversable), (IAdvRespondingModule I) => (float)I.ForwardScale == 0f, 24f);
		}

		/// <summary>
		/// Adds sections in a fixed order: presets header, push preset, optional advanced presets,
		/// values header and controls, then settings header and checkboxes. Each helper must be
		/// called between its own header and the next one.
		/// </summary>
		public RespondingModuleTab()
		{
			// Runs before any Add call, so it has finished before the first row is added.
			CntrlUiReferences.AddStatics();
			base.AddBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Presets", "Presets", true));
			// This push preset is added whether or not the advanced section appears. When
			// AddAdvancedPresets adds its section, it includes a second push button with the same
			// label key.
			base.AddButton(delegate(AdvRespondingModule I)
			{
				Preset.AdvSetAsPushingThruster(I, new DoneLatch(true, true));
			}, RespondingModuleTab._locFile.Get("Preset_Push_Add", "Push (Add A, -B)", true), (AdvRespondingModule I) => Preset.AdvSetAsPushingThruster(I, new DoneLatch(false, true)).GetDoneFractionColor(), true, (AdvRespondingModule I) => !Preset.AdvSetAsPushingThruster(I, new DoneLatch(false, true)).Doable, Preset.UnableToSetAdv(), delegate(AdvRespondingModule I)
			{
				Preset.AdvSetAsPushingThruster(I, new DoneLatch(true, false));
			});
			// Adds nothing unless this.Pair passes the cast and the CanBeAdv check.
			this.AddAdvancedPresets();
			base.AddBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Values", "Values", true));
			// Reads this.Pair.Scale at this point, so Pair's Scale must be reachable while the
			// constructor runs.
			this.AddValueControls();
			base.AddBigGapHeader(RespondingModuleTab._locFile.Get("GapHeader_Settings", "Settings", true));
			// Each settings checkbox pairs a getter that reads a Graphics flag with an action that
			// negates it, so each click toggles that one flag.
			base.AddRightCheckbox(RespondingModuleTab._locFile.Get("Check_ShowSimpleVisible2", "Show simple responses to inputs", true), (IRespondingModule I) => I.ResponseComponent.Graphics.DisplayAnalog, delegate(IRespondingModule I)
			{
				I.ResponseComponent.Graphics.DisplayAnalog = !I.ResponseComponent.Graphics.DisplayAnalog;
			});
			// Same pattern as the row above, for DevelopDisplay.
			base.AddRightCheckbox(RespondingModuleTab._locFile.Get("Check_ShowComplexVisible2", "Show develop responses to inputs", true), (IRespondingModule I) => I.ResponseComponent.Graphics.DevelopDisplay, delegate(IRespondingModule I)
			{
				I.ResponseComponent.Graphics.DevelopDisplay = !I.ResponseComponent.Graphics.DevelopDisplay;
			});
		}

		/// <summary>
		/// A static field initialiser that is set before any instance can read it, so the
		/// constructor's first Get call already sees the main localisation file.
		/// </summary>
		private static readonly ILocKey _locFile = LocalisationHelper.MainLocFile;
	}
}
