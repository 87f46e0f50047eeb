/*
 * Builds the "Drive Factors" section of the responding-module tab: a header, then two alternative
 * tables whose display conditions are opposites on `_flags.ShowExtraDrives`. At most one of them
 * is shown at a time. The three-drive table holds sliders for the main, secondary and tertiary
 * scales. The single table holds only the main slider. When `adv` is not null, each slider is
 * followed by a toggle for that drive's instant response flag, shown only while
 * `_flags.ShowAdvSettings` is set. Slider labels in the three-drive table come from `Parse`; the
 * single table builds its label inline.
 */
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Tips;
using System;

namespace SeltaVel.Common.Controls.Uis
{
        public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
        {
			/// <summary>
			/// Turns a signed scale into a label that names its direction and shows its size to two
			/// decimals. The `pos` or `neg` label comes first, and `off` is used at exactly zero.
			/// </summary>
			private static string Parse(float v, string pos, string neg, string off)
			{
				// With v = 0.5 and pos "Main positive" this gives "Main positive: 0.50".
				if (v > 0)
				{
					return $"{pos}: {v:0.00}";
				}
				else if (v < 0)
				{
					// The value is negated so the negative label shows a magnitude: v = -0.25 with
					// neg "Main negative" gives "Main negative: 0.25".
					return $"{neg}: {-v :0.00}";
				}
				else
				{
					// Reached at zero and also for NaN, since both comparisons above are false for
					// NaN. "Main" becomes "Main (off)".
					return off + " (off)";
				}
			}

			/// <summary>
			/// Adds segments in call order, so the header, the three-drive table and the single
			/// table appear in that sequence.
			/// </summary>
			private void ShowDriveFactors()
			{
				// The header's `SpaceAbove` is set through the returned header object, so spacing
				// applies to this section's header only.
				CreateHeader(_locFile.Get("Header_DriveFactors", "Drive Factors (mostly under player control)"), new ToolTip(_locFile.Get("Header_DriveFactors_Tip", "The response of the thruster to drive requests made usually by the player"))).SpaceAbove = HeaderSpacing;
				// Table used when extra drives are shown. It receives three sliders and, if `adv`
				// exists, three instant toggles.
				ScreenSegmentTable Symmetry = CreateTableSegment(3, 4);
				Symmetry.SqueezeTable = false;
				// The condition is a lambda, so it is read again each time the flag is checked
				// rather than fixed at build time. The single table below uses the negated flag.
				Symmetry.SetConditionalDisplay(() => _flags.ShowExtraDrives);
				Symmetry.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;


				// Main-drive slider built with -1 and 1 as its first two arguments. Its setter
				// writes straight to `MainScale.Us`, and its fade-out predicate is true when that
				// value is exactly 0.
				Symmetry.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m(-1f), M.m(1f), M.m<IRespondingModule>(f => f.MainScale), M.m(0.05f), M.m(0f), _focus, M.m<IRespondingModule>(
					(I => Parse(I.MainScale, _locFile.Get("Bar_Main_Positive", "Main positive"), _locFile.Get("Bar_Main_Negative", "Main negative"), "Main"))), (I, f) => I.MainScale.Us = f,
					(I, f) => _locFile.Format("Bar_Main_Negative_Desc", "Set the main response from {0} to {1}", _focus.MainScale, f),
					M.m(new ToolTip(_locFile.Get("Bar_Main_Negative_Tip", "Sets the response of the thruster to the main drive command of the vehicle."))),
					"M", "main")).SetFadeOutFunctions(M.m<IRespondingModule>(I => I.MainScale.Us == 0));

				// Same pattern as the main slider, bound to `SecondaryScale`, with label text from
				// `Parse` using the secondary strings.
				Symmetry.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m(-1f), M.m(1f), M.m<IRespondingModule>(f => f.SecondaryScale), M.m(0.05f), M.m(0f), _focus, M.m<IRespondingModule>(
				( I => Parse(I.SecondaryScale, _locFile.Get("Bar_Secondary_Positive", "Secondary positive"), _locFile.Get("Bar_Secondary_Negative", "Secondary negative"),  "Secondary"))), (I, f) => I.SecondaryScale.Us = f,
				(I, f) => _locFile.Format("Bar_Secondary_Negative_Desc", "Set the secondary response from {0} to {1}", _focus.SecondaryScale, f),
				M.m(new ToolTip(_locFile.Get("Bar_Secondary_Negative_Tip", "Sets the response of the thruster to the secondary drive command of the vehicle."))),
				"secondary", "second")).SetFadeOutFunctions(M.m<IRespondingModule>(I => I.SecondaryScale.Us == 0));

				// Same pattern bound to `TertiaryScale`. Unlike the two sliders above, it passes a
				// single trailing string, "tertiary".
				Symmetry.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m(-1f), M.m(1f), M.m<IRespondingModule>(f => f.TertiaryScale), M.m(0.05f), M.m(0f), _focus, M.m<IRespondingModule>(
				(I => Parse(I.TertiaryScale,  _locFile.Get("Bar_Tertiary_Positive", "Tertiary positive"), _locFile.Get("Bar_Tertiary_Negative", "Tertiary negative"), "Tertiary"))), (I, f) => I.TertiaryScale.Us = f,
				(I, f) => _locFile.Format("Bar_Tertiary_Negative_Desc", "Set the tertiary response from {0} to {1}", _focus.TertiaryScale, f),
				M.m(new ToolTip(_locFile.Get("Bar_Tertiary_Negative_Tip", "Sets the response of the tertiary to the secondary drive command of the vehicle."))),
				"tertiary")).SetFadeOutFunctions(M.m<IRespondingModule>(I => I.TertiaryScale.Us == 0));
				// The instant toggles are built on `adv`, not `_focus`, so they are left out
				// entirely when `adv` is null.
				if (adv != null)
				{
					// XOR with `ResponseType.Instant` flips only that flag and keeps any other
					// flags in `MainResponseType`. The checked state is read back with `HasFlag`.
					// The description text says incremental-to-instant when `b` is true. Fade-out
					// follows the main scale being 0, like the slider above it.
					Symmetry.AddInterpretter(
					new SubjectiveToggle<IAdvRespondingModule>(adv, M.m(_locFile.Get("Toggle_InstantMain", "Instantaneous")), M.m(new ToolTip(_locFile.Get("Toggle_InstantMain_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour"))), (I, b) => I.MainResponseType.Us ^= ResponseType.Instant,
					(I, b) => b ? _locFile.Get("Toggle_InstantMain_IncrementToInstant", "Swap main response from incremental to instant") : _locFile.Get("Toggle_InstantMain_InstantToIncrement", "Swap main response from instant to incremental"),
					M.m<IAdvRespondingModule>(I => I.MainResponseType.Us.HasFlag(ResponseType.Instant)), "mainresponse")).SetFadeOutFunctions(M.m<IAdvRespondingModule>(I => I.MainScale.Us == 0)).SetConditionalDisplayFunction<IAdvRespondingModule>(() => _flags.ShowAdvSettings);

					Symmetry.AddInterpretter(
					new SubjectiveToggle<IAdvRespondingModule>(adv, M.m(_locFile.Get("Toggle_InstantSecondary", "Instantaneous")), M.m(new ToolTip(_locFile.Get("Toggle_InstantSecondary_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour"))), (I, b) => I.SecondaryResponseType.Us ^= ResponseType.Instant,
					(I, b) => b ? _locFile.Get("Toggle_InstantSecondary_IncrementToInstant", "Swap secondary response from incremental to instant") : _locFile.Get("Toggle_InstantSecondary_InstantToIncrement", "Swap secondary response from instant to incremental"),
					M.m<IAdvRespondingModule>(I => I.SecondaryResponseType.Us.HasFlag(ResponseType.Instant)), "secondaryresponse")).SetFadeOutFunctions(M.m<IAdvRespondingModule>(I => I.SecondaryScale.Us == 0)).SetConditionalDisplayFunction<IAdvRespondingModule>(() => _flags.ShowAdvSettings);

					Symmetry.AddInterpretter(
					new SubjectiveToggle<IAdvRespondingModule>(adv, M.m(_locFile.Get("Toggle_InstantTertiary", "Instantaneous")), M.m(new ToolTip(_locFile.Get("Toggle_InstantTertiary_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour"))), (I, b) => I.TertiaryResponseType.Us ^= ResponseType.Instant,
					(I, b) => b ? _locFile.Get("Toggle_InstantTertiary_IncrementToInstant", "Swap tertiary response from incremental to instant") : _locFile.Get("Toggle_InstantTertiary_InstantToIncrement", "Swap tertiary response from instant to incremental"),
					M.m<IAdvRespondingModule>(I => I.TertiaryResponseType.Us.HasFlag(ResponseType.Instant)), "tertiaryresponse")).SetFadeOutFunctions(M.m<IAdvRespondingModule>(I => I.TertiaryScale.Us == 0)).SetConditionalDisplayFunction<IAdvRespondingModule>(() => _flags.ShowAdvSettings);
				}

				// Table used when extra drives are hidden. It repeats the main slider and its
				// toggle with the same trailing strings, "M", "main" and "mainresponse", as the
				// three-drive table.
				ScreenSegmentTable Single = CreateTableSegment(1, 4);
				Single.SqueezeTable = false;
				// This is the negation of the three-drive table's condition, so the two tables
				// never display together.
				Single.SetConditionalDisplay(() => ! _flags.ShowExtraDrives);
				Single.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;


				// The label is built inline rather than through `Parse`. Zero takes the positive
				// branch, so it reads "Main positive: 0" with no "(off)" suffix. A negative value
				// is negated so its magnitude is shown.
				Single.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m(-1f), M.m(1f), M.m<IRespondingModule>(f => f.MainScale), M.m(0.05f), M.m(0f), _focus, M.m<IRespondingModule>(
					(I => I.MainScale >= 0 ? _locFile.Format("Bar_Main_Positive2", "Main positive: {0}", I.MainScale.Us) : _locFile.Format("Bar_Main_Negative2", "Main negative: {0}", -I.MainScale.Us))), (I, f) => I.MainScale.Us = f,
					(I, f) => _locFile.Format("Bar_Main_Negative2_Desc", "Set the main response from {0} to {1}", _focus.MainScale, f),
					M.m(new ToolTip(_locFile.Get("Bar_Main_Negative2_Tip", "Sets the response of the thruster to the main drive command of the vehicle."))),
					"M", "main")).SetFadeOutFunctions(M.m<IRespondingModule>(I => I.MainScale.Us == 0));
				// Same guard as above: the toggle needs `adv`. It uses its own localisation keys
				// but the same XOR flip and `HasFlag` read as the three-drive table's main toggle.
				if (adv != null)
				{
					Single.AddInterpretter(
					new SubjectiveToggle<IAdvRespondingModule>(adv, M.m(_locFile.Get("Toggle_InstantForward", "Instantaneous")), M.m(new ToolTip(_locFile.Get("Toggle_InstantForward_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour"))), (I, b) => I.MainResponseType.Us ^= ResponseType.Instant,
					(I, b) => b ? _locFile.Get("Toggle_Main_IncrementToInstant", "Swap main response from incremental to instant") : _locFile.Get("Toggle_Main_InstantToIncrement", "Swap main response from instant to incremental"),
					M.m<IAdvRespondingModule>(I => I.MainResponseType.Us.HasFlag(ResponseType.Instant)), "mainresponse"))
						.SetFadeOutFunctions(M.m<IAdvRespondingModule>(I => I.MainScale.Us == 0)).SetConditionalDisplayFunction<IAdvRespondingModule>(() => _flags.ShowAdvSettings);
				}
			}

		}
	
}
