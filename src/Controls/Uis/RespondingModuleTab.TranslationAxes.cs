/*
 * Builds the translation section of the responding-module screen: a header, then two alternative
 * tables of controls that read and write the forward, strafe and up response settings of the
 * focused module. The first table holds all three axes and is shown only when the strafe-and-hover
 * flag is set. The second holds only the forward axis and is shown when that flag is clear, so
 * only one table is visible at a time. When the module also exposes the advanced interface, each
 * table gets toggles that flip flag bits in the per-axis response type, visible only while
 * advanced settings are shown.
 */
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Controls.Uis
{
	public partial class RespondingModuleTab : global::SeltaVel.Ui.Consoles.SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// Adds its segments through base-class factory calls, so the screen order is header,
		/// three-axis table, then forward-only table. Both tables are always built, whatever the
		/// flag values are when this runs. The `SetConditionalDisplay` lambdas read `_flags` later,
		/// so changing `ShowStrafeAndHover` swaps which table shows without rebuilding anything.
		/// </summary>
		private void DisplayTranslationAxes()
		{
			// Places the header at the header insert position with a tooltip explaining the three
			// axes. `SpaceAbove` is set on the returned header so it uses the tab's shared header
			// spacing instead of the default.
			base.CreateHeader(RespondingModuleTab._locFile.Get("Header_TranslationalMovement", "Translational Movement (AI mainly uses forward/backward axis to move)", true), new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Header_TranslationalMovement_Tip", "Shift the vehicle in the forwards/backwards, right/left and up/down axes.", true), 200f), global::SeltaVel.Ui.Consoles.InsertPosition.Header).SpaceAbove = this.HeaderSpacing;
			// The table is created with the arguments 3 and 4. It holds the three axis sliders
			// and, if present, six advanced toggles.
			ScreenSegmentTable screenSegmentTable = base.CreateTableSegment(3, 4);
			screenSegmentTable.SqueezeTable = false;
			// Shows this table only when the strafe-and-hover flag is set. The second table uses
			// the negated test, so exactly one of the two is displayed.
			screenSegmentTable.SetConditionalDisplay(() => this._flags.ShowStrafeAndHover);
			// Uses the optional-segment dark background, matching the second table, so switching
			// between them keeps the same look.
			screenSegmentTable.BackgroundStyleWhereApplicable = global::SeltaVel.Ui.Consoles.Styles.ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;
			// Forward slider, clamped between -1 and 1 and bound to `_focus`. The value getter
			// casts `ForwardScale` to float. The label comes from `Parse`, which gets the current
			// value, the localized positive and negative words, and a plain "Forward/Back" string.
			// The description delegate builds the change text from the value held by `this._focus`
			// and the new value `f`. For example, it gives "Set the forward response from 0.5 to
			// -0.25". The strings "F" and "forward" are passed as extra names for this control.
			screenSegmentTable.AddInterpretter<global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(-1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.ForwardScale), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0.05f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0f), this._focus, global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.ForwardScale, RespondingModuleTab._locFile.Get("Bar_Forward_Forward", "Forward", true), RespondingModuleTab._locFile.Get("Bar_Forward_Bacl", "Back", true), "Forward/Back")), delegate(IRespondingModule I, float f)
			{
				// Writes the chosen value into the `Us` member of the module's forward scale. This
				// is the only path by which the slider changes the module.
				I.ForwardScale.Us = f;
			}, (IRespondingModule I, float f) => RespondingModuleTab._locFile.Format("Bar_Forward_Bacl_Desc", "Set the forward response from {0} to {1}", new object[]
			{
				this._focus.ForwardScale,
				f
			}), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Bar_Forward_Bacl_Tip", "Sets the response of the thruster to the forward command", true), 200f)), new string[]
			{
				"F",
				"forward"
			})
			{
				// Fades the control while the forward scale is exactly 0, so an axis the module
				// ignores looks inactive but stays editable.
				FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.ForwardScale == 0f)
			});
			// Strafe slider, built the same way as the forward slider but bound to `RightScale`.
			// Positive values are labelled as strafe right and negative values as strafe left.
			screenSegmentTable.AddInterpretter<global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(-1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.RightScale), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0.05f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0f), this._focus, global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.RightScale, RespondingModuleTab._locFile.Get("Bar_Strafe_Right", "Strafe right", true), RespondingModuleTab._locFile.Get("Bar_Strafe_Left", "Strafe left", true), "Strafe")), delegate(IRespondingModule I, float f)
			{
				I.RightScale.Us = f;
			}, (IRespondingModule I, float f) => RespondingModuleTab._locFile.Format("Bar_Strafe_Left_Desc", "Set the strafe response from {0} to {1}", new object[]
			{
				this._focus.RightScale,
				f
			}), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Bar_Strafe_Left_Tip", "Sets the response of the thruster to the strafe command", true), 200f)), new string[]
			{
				"S",
				"strafe"
			})
			{
				// Fades at exactly 0, the same as the other axes. A small value like 0.05 is not
				// faded.
				FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.RightScale == 0f)
			});
			// Up/down slider bound to `UpScale`. It uses "Hover" as the third `Parse` argument and
			// "U"/"up" as its extra names.
			screenSegmentTable.AddInterpretter<global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(-1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.UpScale), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0.05f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0f), this._focus, global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.UpScale, RespondingModuleTab._locFile.Get("Bar_Up_Up", "Up", true), RespondingModuleTab._locFile.Get("Bar_Up_Down", "Down", true), "Hover")), delegate(IRespondingModule I, float f)
			{
				I.UpScale.Us = f;
			}, (IRespondingModule I, float f) => RespondingModuleTab._locFile.Format("Bar_Up_Down_Desc", "Set the up response from {0} to {1}", new object[]
			{
				this._focus.UpScale,
				f
			}), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Bar_Up_Down_Tip", "Sets the response of the thruster to the up command", true), 200f)), new string[]
			{
				"U",
				"up"
			})
			{
				FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.UpScale == 0f)
			});
			// The advanced toggles are added only when `adv` was set. Without it, the table has
			// just the three sliders and no response-type controls appear anywhere.
			if (this.adv != null)
			{
				// Toggle for the `Instant` bit of the forward response type. Its checked state is
				// read with `HasFlag`, so it shows on whenever that bit is set, whatever other
				// bits are present. The description delegate uses `b` to choose between
				// "incremental to instant" and "instant to incremental".
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_InstantForward", "Instantaneous", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_InstantForward_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// Flips the bit with XOR instead of assigning from `b`. Other flags are left
					// alone. For example, Instant|NonReversable becomes NonReversable, and
					// NonReversable alone becomes Instant|NonReversable. Because of this, the
					// toggle only acts correctly if it fires once per state change.
					I.ForwardResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantForward_IncrementToInstant", "Swap forward response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantForward_InstantToIncrement", "Swap forward response from instant to incremental", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"forwardresponse"
				})
				{
					// The advanced toggle fades under the same zero-scale test as its axis slider,
					// so an axis's controls dim together.
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.ForwardScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Same as the forward instant toggle, but it flips the `Instant` bit of
				// `RightResponseType` and uses "straferesponse" as its extra name.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_InstantStrafe", "Instantaneous", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_InstantStrafe_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// XOR toggle of `Instant` on the strafe response type. The `NonReversable` bit
					// on the same value is preserved.
					I.RightResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantStrafe_IncrementToInstant", "Swap strafe response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantStrafe_InstantToIncrement", "Swap strafe response from instant to incremental", true), (IAdvRespondingModule I) => I.RightResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"straferesponse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.RightScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Instant toggle for the up axis, reading and flipping `UpResponseType`. The
				// instant toggles are added in the order forward, strafe, up, matching the slider
				// order.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_InstantUp", "Instantaneous", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_InstantUp_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.UpResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantUp_IncrementToInstant", "Swap up response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantUp_InstantToIncrement", "Swap up response from instant to incremental", true), (IAdvRespondingModule I) => I.UpResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"upresponse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.UpScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Toggle for the `NonReversable` bit of the forward response type. Its state and
				// description follow the instant toggles, with "Make nonreversable" shown when `b`
				// is true.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_NonreversableForward", "Nonreversable", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// Flips only `NonReversable`. Since it and `Instant` are separate bits, the
					// two toggles for one axis combine freely into four states.
					I.ForwardResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"forwardreverse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.ForwardScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for strafe, with "strafereverse" as its extra name. It
				// fades when `RightScale` is 0.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_NonreversableStrafe", "Nonreversable", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_NonreversableStrafe_Tip", "When non-reversable is toggled a negative request doesn'tn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.RightResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonreversableStrafe_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonreversableStrafe_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.RightResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"strafereverse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.RightScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for the up axis, with "upreverse" as its extra name. It is
				// the last of the six advanced toggles and is visible only with advanced settings
				// on.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_NonversableUp", "Nonreversable", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_NonversableUp_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.UpResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonversableUp_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonversableUp_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.UpResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"upreverse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.UpScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
			}
			// The second, forward-only table. It is created with the arguments 1 and 4 and is
			// shown in place of the first when strafe and hover are hidden.
			ScreenSegmentTable screenSegmentTable2 = base.CreateTableSegment(1, 4);
			screenSegmentTable2.SqueezeTable = false;
			// The exact negation of the first table's condition, so the forward controls are never
			// shown twice or missing.
			screenSegmentTable2.SetConditionalDisplay(() => !this._flags.ShowStrafeAndHover);
			screenSegmentTable2.BackgroundStyleWhereApplicable = global::SeltaVel.Ui.Consoles.Styles.ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;
			// A second forward slider writing the same `ForwardScale` as the one in the first
			// table. A value set in either table shows up in the other after a switch. It uses
			// "Bar_Forward_Back", "Bar_Forward_Desc" and "Bar_Forward_Tip" as localization keys,
			// different from the first table's keys, so the two can be translated separately.
			screenSegmentTable2.AddInterpretter<global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new global::SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers.SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(-1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(1f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.ForwardScale), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0.05f), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(0f), this._focus, global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.ForwardScale, RespondingModuleTab._locFile.Get("Bar_Forward_Forward", "Forward", true), RespondingModuleTab._locFile.Get("Bar_Forward_Back", "Back", true), "Forward/Back")), delegate(IRespondingModule I, float f)
			{
				I.ForwardScale.Us = f;
			}, (IRespondingModule I, float f) => RespondingModuleTab._locFile.Format("Bar_Forward_Desc", "Set the forward response from {0} to {1}", new object[]
			{
				this._focus.ForwardScale,
				f
			}), global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Bar_Forward_Tip", "Sets the response of the thruster to the forward command", true), 200f)), new string[]
			{
				"F",
				"forward"
			})
			{
				// Fades at a forward scale of exactly 0, like its counterpart in the first table.
				FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IRespondingModule>((IRespondingModule I) => (float)I.ForwardScale == 0f)
			});
			// Adds only the forward advanced toggles here, again only when `adv` exists. The
			// strafe and up toggles would have no matching slider in this table.
			if (this.adv != null)
			{
				// Instant toggle for the forward axis, with the same keys, delegates and XOR
				// update as the one in the first table. Both act on the same `ForwardResponseType`
				// value.
				screenSegmentTable2.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_InstantForward", "Instantaneous", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_InstantForward_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.ForwardResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_InstantForward_IncrementToInstant", "Swap forward response from incremental to instant", true) : RespondingModuleTab._locFile.Get("Toggle_InstantForward_InstantToIncrement", "Swap forward response from instant to incremental", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"forwardresponse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.ForwardScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for the forward axis, identical in behaviour to its
				// counterpart above. It is shown only with advanced settings on.
				screenSegmentTable2.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(RespondingModuleTab._locFile.Get("Toggle_NonreversableForward", "Nonreversable", true)), global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>(new global::SeltaVel.Ui.Tips.ToolTip(RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.ForwardResponseType.Us ^= ResponseType.NonReversable;
				}, (IAdvRespondingModule I, bool b) => b ? RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Nonreversable", "Make nonreversable", true) : RespondingModuleTab._locFile.Get("Toggle_NonreversableForward_Reversable", "Make reversable", true), (IAdvRespondingModule I) => I.ForwardResponseType.Us.HasFlag(ResponseType.NonReversable), new string[]
				{
					"forwardreverse"
				})
				{
					FadeOut = global::SeltaVel.Ui.Consoles.Getters.M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.ForwardScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
			}
		}

		/// <summary>
		/// Builds the yaw label the same way the sliders build theirs. It passes the yaw scale as a
		/// float and the localized right and left words to `Parse`, with "Yaw" as the last
		/// argument.
		/// </summary>
		private string GetYawLabel(IRespondingModule I)
		{
			return RespondingModuleTab.Parse((float)I.YawScale, RespondingModuleTab._locFile.Get("Bar_YawRight", "Yaw right", true), RespondingModuleTab._locFile.Get("Bar_YawLeft", "Yaw left", true), "Yaw");
		}

		/// <summary>
		/// Builds the text for a yaw change. The old value is read from `this._focus.YawScale`, not
		/// from the `I` parameter, and `f` is the new value. For example, it gives "Set the yaw
		/// response from 0 to 0.3".
		/// </summary>
		private string GetYawChangeDescription(IRespondingModule I, float f)
		{
			return RespondingModuleTab._locFile.Format("Bar_YawLeft_Desc", "Set the yaw response from {0} to {1}", new object[]
			{
				this._focus.YawScale,
				f
			});
		}
	}
}
