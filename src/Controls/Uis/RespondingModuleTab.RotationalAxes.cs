/*
 * Builds the rotational-movement section of the responding module's console screen: a header, then
 * a table of controls bound to the focused module. Three bars edit the yaw, pitch and roll scales.
 * When `adv` is present, six toggles are added that flip the `Instant` and `NonReversable` flags
 * on each axis's response type. The toggles appear only while `_flags.ShowAdvSettings` is true.
 * Each row fades out while its axis scale reads exactly zero.
 */
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Tips;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Consoles.Interpretters.Subjective;
using System.Linq;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Interpretters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using UnityEngine;
using SeltaVel.Ui.Consoles.Styles;

namespace SeltaVel.Common.Controls.Uis
{
	public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// Adds every control straight into the screen's segments, so calling it more than once
		/// adds the section again.
		/// </summary>
		private void DisplayRotationalAxes()
		{
			// The header is placed above the input line with a tooltip. `SpaceAbove` is set on the
			// header object that `CreateHeader` returns, which is why the call is not a separate
			// statement.
			CreateHeader(_locFile.Get("Header_RotationalMovement", "Rotational Movement", true), new ToolTip(_locFile.Get("Header_RotationalMovement_Tip", "Rotate the vehicle in the yaw, pitch and roll rotational axes", true), 200f), InsertPosition.AboveInputLine).SpaceAbove = HeaderSpacing;
			// Interpreters fill this table in the order they are added: the three axis bars, then
			// the six toggles when `adv` is not null.
			ScreenSegmentTable screenSegmentTable = CreateTableSegment(3, 4);
			// Leaves the table unsqueezed, so its cells keep their layout rather than being
			// compacted.
			screenSegmentTable.SqueezeTable = false;
			// Rows use the dark optional-segment background wherever the table applies one.
			screenSegmentTable.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;
			// Yaw bar, with -1 and 1 passed as its first two arguments. It reads `YawScale` cast
			// to float and writes the chosen value to `YawScale.Us`. The label comes from `Parse`,
			// which gets the right and left texts. The change description reads the old value from
			// `_focus` rather than from the lambda's module, and takes the new value from `f`.
			// Typed commands can reach it as "Y" or "yaw".
			screenSegmentTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.YawScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), _focus, M.m<IRespondingModule>((IRespondingModule I) => Parse((float)I.YawScale, _locFile.Get("Bar_YawRight", "Yaw right", true), _locFile.Get("Bar_YawLeft", "Yaw left", true), "Yaw")), (IRespondingModule I, float f) => I.YawScale.Us = f, (IRespondingModule I, float f) => _locFile.Format("Bar_YawLeft_Desc", "Set the yaw response from {0} to {1}", new object[]
			{
				_focus.YawScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Bar_YawLeft_Tip", "Sets the response of the thruster to the yaw command", true), 200f)), new string[]
			{
				"Y",
				"yaw"
			})
			{
				// The comparison is exact, so the row fades only when the cast scale equals 0f,
				// not when it is merely small.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.YawScale == 0f)
			});
			// Pitch bar, built like the yaw bar. `Parse` is passed "Pitch up" before "Pitch down".
			// The description and tooltip reuse the `Bar_PitchDown` key prefix. Its aliases are
			// "P" and "pitch".
			screenSegmentTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.PitchScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), _focus, M.m<IRespondingModule>((IRespondingModule I) => Parse((float)I.PitchScale, _locFile.Get("Bar_PitchUp", "Pitch up", true), _locFile.Get("Bar_PitchDown", "Pitch down", true), "Pitch")), (IRespondingModule I, float f) => I.PitchScale.Us = f, (IRespondingModule I, float f) => _locFile.Format("Bar_PitchDown_Desc", "Set the pitch response from {0} to {1}", new object[]
			{
				_focus.PitchScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Bar_PitchDown_Tip", "Sets the response of the thruster to the pitch command", true), 200f)), new string[]
			{
				"P",
				"pitch"
			})
			{
				// Fades the pitch bar only while `PitchScale` is exactly zero.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.PitchScale == 0f)
			});
			// Roll bar, built like the yaw bar, with "Roll right" passed before "Roll left" and
			// the aliases "R" and "roll".
			screenSegmentTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.RollScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), _focus, M.m<IRespondingModule>((IRespondingModule I) => Parse((float)I.RollScale, _locFile.Get("Bar_RollRight", "Roll right", true), _locFile.Get("Bar_RollLeft", "Roll left", true), "Roll")), (IRespondingModule I, float f) => I.RollScale.Us = f, (IRespondingModule I, float f) => _locFile.Format("Bar_RollLeft_Desc", "Set the roll response from {0} to {1}", new object[]
			{
				_focus.RollScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Bar_RollLeft_Tip", "Sets the response of the thruster to the roll command", true), 200f)), new string[]
			{
				"R",
				"roll"
			})
			{
				// Fades the roll bar only while `RollScale` is exactly zero.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.RollScale == 0f)
			});
			// The advanced toggles bind to `adv`, not `_focus`, so they are created only when
			// `adv` exists. Without it, the table holds just the three bars.
			if (adv != null)
			{
				// The setter ignores `b` and XORs the `Instant` bit, leaving the other flags
				// alone. For example, `NonReversable` becomes `NonReversable` | `Instant`, and a
				// second toggle clears it again. `b` only picks the description text, and the
				// current state is read back with `HasFlag(Instant)`.
				screenSegmentTable.AddInterpretter(new SubjectiveToggle<IAdvRespondingModule>(adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantYaw", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantYaw_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), (IAdvRespondingModule I, bool b) => I.YawResponseType.Us ^= ResponseType.Instant, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantYaw_IncrementToInstant", "Swap yaw response from incremental to instant", true) : _locFile.Get("Toggle_InstantYaw_InstantToIncrement", "Swap yaw response from instant to incremental", true), (IAdvRespondingModule I) => I.YawResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"yawresponse"
				})
				{
					// Fades with `adv`'s yaw scale. The display condition is a lambda, so it
					// follows later changes to `ShowAdvSettings` instead of capturing its value
					// now.
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.YawScale == 0f)
				}).SetConditionalDisplayFunction(() => _flags.ShowAdvSettings);
				// Same `Instant` toggle for pitch, flipping the bit on `PitchResponseType` and
				// reachable by "pitchresponse".
				screenSegmentTable.AddInterpretter(new SubjectiveToggle<IAdvRespondingModule>(adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantPitch", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantPitch_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), (IAdvRespondingModule I, bool b) => I.PitchResponseType.Us ^= ResponseType.Instant, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantPitch_IncrementToInstant", "Swap pitch response from incremental to instant", true) : _locFile.Get("Toggle_InstantPitch_InstantToIncrement", "Swap pitch response from instant to incremental", true), (IAdvRespondingModule I) => I.PitchResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"pitchresponse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.PitchScale == 0f)
				}).SetConditionalDisplayFunction(() => _flags.ShowAdvSettings);
				// Same `Instant` toggle for roll, flipping the bit on `RollResponseType` and
				// reachable by "rollresponse".
				screenSegmentTable.AddInterpretter(new SubjectiveToggle<IAdvRespondingModule>(adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantRoll", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantRoll_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), (IAdvRespondingModule I, bool b) => I.RollResponseType.Us ^= ResponseType.Instant, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantRoll_IncrementToInstant", "Swap roll response from incremental to instant", true) : _locFile.Get("Toggle_InstantRoll_InstantToIncrement", "Swap roll response from instant to incremental", true), (IAdvRespondingModule I) => I.RollResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"rollresponse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.RollScale == 0f)
				}).SetConditionalDisplayFunction(() => _flags.ShowAdvSettings);
				// XORs the `NonReversable` bit on `YawResponseType`, independently of the
				// `Instant` bit, so both flags can be set together. The shown state comes from
				// `HasFlag(NonReversable)`.
				screenSegmentTable.AddInterpretter(new SubjectiveToggle<IAdvRespondingModule>(adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_NonreversableYaw", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_NonreversableYaw_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), (IAdvRespondingModule I, bool b) => I.YawResponseType.Us ^= ResponseType.NonReversable, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_NonreversableYaw_Nonreversable", "Make nonreversable", true) : _locFile.Get("Toggle_NonreversableYaw_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.YawResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"yawreverse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.YawScale == 0f)
				}).SetConditionalDisplayFunction(() => _flags.ShowAdvSettings);
				// Pitch version of the non-reversable toggle, reachable by "pitchreverse".
				screenSegmentTable.AddInterpretter(new SubjectiveToggle<IAdvRespondingModule>(adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_NonreversablePitch", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_NonreversablePitch_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), (IAdvRespondingModule I, bool b) => I.PitchResponseType.Us ^= ResponseType.NonReversable, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_NonreversablePitch_Nonreversable", "Make nonreversable", true) : _locFile.Get("Toggle_NonreversablePitch_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.PitchResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"pitchreverse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.PitchScale == 0f)
				}).SetConditionalDisplayFunction(() => _flags.ShowAdvSettings);
				// Roll version of the non-reversable toggle, reachable by "rollreverse"; it is the
				// last interpreter added to the table.
				screenSegmentTable.AddInterpretter(new SubjectiveToggle<IAdvRespondingModule>(adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_NonreversableRoll", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_NonreversableRoll_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), (IAdvRespondingModule I, bool b) => I.RollResponseType.Us ^= ResponseType.NonReversable, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_NonreversableRoll_Nonreversable", "Make nonreversable", true) : _locFile.Get("Toggle_NonreversableRoll_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.RollResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"rollreverse"
				})
				{
					// Like the other advanced rows, it fades when its axis scale is exactly zero
					// and hides whenever `ShowAdvSettings` is false.
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.RollScale == 0f)
				}).SetConditionalDisplayFunction(() => _flags.ShowAdvSettings);
			}
		}
	}
}
