/*
 * Builds the "Misc Inputs" section of the responding-module screen: a header and two tables of
 * controls, shown only while _flags.ShowMiscAxis is set. Each of the five axes A to E gets a bar
 * that reads and writes its scale through _focus and fades when that scale is exactly zero. When
 * adv is non-null, each axis also gets two toggles that flip the Instant and NonReversable bits of
 * its response type, shown only while _flags.ShowAdvSettings is also set. A, B and C share the
 * first table and D and E the second, with controls added group by group in axis order.
 */
using SeltaVel.Localisation;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Tips;

namespace SeltaVel.Common.Controls.Uis
{
	public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// The flags and the "from" value in descriptions are read inside lambdas, so they are
		/// looked up when a control evaluates them. _focus and adv are also passed directly as the
		/// object each control edits, so those are fixed at the moment this method runs.
		/// </summary>
		private void DisplayMiscAxes()
		{
			// The header is tied to the same ShowMiscAxis flag as both tables, so the whole
			// section appears and disappears together. SpaceAbove is set on the object returned by
			// SetConditionalDisplay, which here is the header segment.
			this.CreateHeader(_locFile.Get("Header_MiscInputs", "Misc Inputs", true), new ToolTip(_locFile.Get("Header_MiscInputs_Tip", "The response of the component to misc trigger requests", true), 200f), InsertPosition.LeaveMargin).SetConditionalDisplay(() => this._flags.ShowMiscAxis).SpaceAbove = this.HeaderSpacing;
			// The first argument, 3, matches the number of axes (A, B, C) added per group below.
			// Every group adds them in that same order, so a new axis or a reordering has to touch
			// each group to keep the table in step.
			ScreenSegmentTable screenSegmentTable = base.CreateTableSegment(3, 4);
			screenSegmentTable.SqueezeTable = false;
			// Passed as a lambda, so _flags.ShowMiscAxis is re-read whenever visibility is checked
			// rather than captured now.
			screenSegmentTable.SetConditionalDisplay(() => this._flags.ShowMiscAxis);
			screenSegmentTable.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;
			// Bar for axis A. The getter casts the AScale object itself to float, while the setter
			// writes to AScale.Us, so reads and writes go through different members. The label
			// comes from Parse, given the current scale, the positive and negative texts and the
			// axis name. The -1, 1, 0.05 and 0 arguments are identical for all five bars.
			screenSegmentTable.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.AScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), this._focus, M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.AScale, _locFile.Get("Bar_A_Positive", "A positive", true), _locFile.Get("Bar_A_Negative", "A negative", true), "A")), delegate(IRespondingModule I, float f)
			{
				// The value from the bar is stored as given; this delegate does not clamp it, so
				// any bound on f depends on the bar itself.
				I.AScale.Us = f;
			}, (IRespondingModule I, float f) => _locFile.Format("Bar_A_Negative_Desc", "Set the A response from {0} to {1}", new object[]
			{
				this._focus.AScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Bar_A_Negative_Tip", "Sets the response of the component to the A command of the vehicle.", true), 200f)), new string[]
			{
				"A"
			})
			{
				// Exact comparison with zero: 0 or -0 fades the bar, while 0.05 does not.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.AScale == 0f)
			});
			// Bar for B, built like A but bound to BScale. Its text and tip come from keys
			// prefixed Toggle_B rather than Bar_B.
			screenSegmentTable.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.BScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), this._focus, M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.BScale, _locFile.Get("Toggle_B_Positive", "B positive", true), _locFile.Get("Toggle_B_Negative", "B negative", true), "B")), delegate(IRespondingModule I, float f)
			{
				I.BScale.Us = f;
			}, (IRespondingModule I, float f) => _locFile.Format("Toggle_B_Negative_Desc", "Set the B response from {0} to {1}", new object[]
			{
				this._focus.BScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Toggle_B_Negative_Tip", "Sets the response of the component to the B command of the vehicle.", true), 200f)), new string[]
			{
				"B"
			})
			{
				// Fades only when BScale casts to exactly 0.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.BScale == 0f)
			});
			// Bar for C, the same pattern bound to CScale, with keys prefixed Toggle_C.
			screenSegmentTable.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.CScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), this._focus, M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.CScale, _locFile.Get("Toggle_C_Positive", "C positive", true), _locFile.Get("Toggle_C_Negative", "C negative", true), "C")), delegate(IRespondingModule I, float f)
			{
				I.CScale.Us = f;
			}, (IRespondingModule I, float f) => _locFile.Format("Toggle_C_Negative_Desc", "Set the C response from {0} to {1}", new object[]
			{
				this._focus.CScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Toggle_C_Negative_Tip", "Sets the response of the component to the C command of the vehicle.", true), 200f)), new string[]
			{
				"C"
			})
			{
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.CScale == 0f)
			});
			// The toggles need the module as IAdvRespondingModule. When adv is null they are
			// skipped entirely and this table holds only the three bars.
			if (this.adv != null)
			{
				// Instant toggle for A. Its shown state is HasFlag(ResponseType.Instant) on
				// AResponseType.Us, and the description picks its wording from b: true gives
				// "incremental to instant" and false the reverse.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantA", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantA_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// XOR flips only the Instant bit, whatever b is. For example, with
					// AResponseType.Us equal to NonReversable, one click gives NonReversable |
					// Instant and a second click returns it to NonReversable.
					I.AResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantA_IncrementToInstant", "Swap A response from incremental to instant", true) : _locFile.Get("Toggle_InstantA_InstantToIncrement", "Swap A response from instant to incremental", true), (IAdvRespondingModule I) => I.AResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"aresponse"
				})
				{
					// Reads AScale through the advanced interface and compares it with zero, so
					// this toggle dims together with the A bar.
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.AScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Instant toggle for B. It flips the Instant bit of BResponseType and fades with
				// BScale.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantB", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantB_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.BResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantB_IncrementToInstant", "Swap B response from incremental to instant", true) : _locFile.Get("Toggle_InstantB_InstantToIncrement", "Swap B response from instant to incremental", true), (IAdvRespondingModule I) => I.BResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"bresponse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.BScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Instant toggle for C. It flips the Instant bit of CResponseType and fades with
				// CScale.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantC", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantC_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.CResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantC_IncrementToInstant", "Swap C response from incremental to instant", true) : _locFile.Get("Toggle_InstantC_InstantToIncrement", "Swap C response from instant to incremental", true), (IAdvRespondingModule I) => I.CResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"cresponse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.CScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for A. It passes null for the description and an empty
				// string array. It also shares its label and tip keys with the other four
				// Nonreversable toggles, so all five show the same text and differ only by
				// position in the table.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_Nonreversable", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_Nonreversable_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// Edits the same AResponseType value as the Instant toggle, but only the
					// NonReversable bit, so the two stay independent. For example, Instant alone
					// becomes Instant | NonReversable, and the Instant bit is untouched.
					I.AResponseType.Us ^= ResponseType.NonReversable;
				}, null, (IAdvRespondingModule I) => I.AResponseType.Us.HasFlag(ResponseType.NonReversable), new string[0])
				{
					// Fades with the A bar, like the Instant toggle above it.
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.AScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for B. It flips that bit of BResponseType and fades with
				// BScale.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_Nonreversable", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_Nonreversable_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.BResponseType.Us ^= ResponseType.NonReversable;
				}, null, (IAdvRespondingModule I) => I.BResponseType.Us.HasFlag(ResponseType.NonReversable), new string[0])
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.BScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for C. It flips that bit of CResponseType and fades with
				// CScale.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_Nonreversable", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_Nonreversable_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.CResponseType.Us ^= ResponseType.NonReversable;
				}, null, (IAdvRespondingModule I) => I.CResponseType.Us.HasFlag(ResponseType.NonReversable), new string[0])
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.CScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
			}
			// The variable is reused for a second table holding D and E. Its first argument, 2,
			// matches the two axes added per group below, and it carries the same visibility
			// condition and background as the first table.
			screenSegmentTable = base.CreateTableSegment(2, 4);
			screenSegmentTable.SqueezeTable = false;
			screenSegmentTable.SetConditionalDisplay(() => this._flags.ShowMiscAxis);
			screenSegmentTable.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;
			// Bar for D, built exactly like the A bar but bound to DScale, with keys prefixed
			// Bar_D.
			screenSegmentTable.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.DScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), this._focus, M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.DScale, _locFile.Get("Bar_D_Positive", "D positive", true), _locFile.Get("Bar_D_Negative", "D negative", true), "D")), delegate(IRespondingModule I, float f)
			{
				// Writes to DScale.Us without clamping, while the getter reads the float cast of
				// DScale.
				I.DScale.Us = f;
			}, (IRespondingModule I, float f) => _locFile.Format("Bar_D_Negative_Desc", "Set the D response from {0} to {1}", new object[]
			{
				this._focus.DScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Bar_D_Negative_Tip", "Sets the response of the component to the D command of the vehicle.", true), 200f)), new string[]
			{
				"D"
			})
			{
				// Fades only when DScale is exactly zero.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.DScale == 0f)
			});
			// Bar for E, the same pattern bound to EScale.
			screenSegmentTable.AddInterpretter<SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>>(new SubjectiveFloatClampedWithBarFromMiddle<IRespondingModule>(M.m<IRespondingModule>(-1f), M.m<IRespondingModule>(1f), M.m<IRespondingModule>((IRespondingModule I) => (float)I.EScale), M.m<IRespondingModule>(0.05f), M.m<IRespondingModule>(0f), this._focus, M.m<IRespondingModule>((IRespondingModule I) => RespondingModuleTab.Parse((float)I.EScale, _locFile.Get("Bar_E_Positive", "E positive", true), _locFile.Get("Bar_E_Negative", "E negative", true), "E")), delegate(IRespondingModule I, float f)
			{
				I.EScale.Us = f;
			}, (IRespondingModule I, float f) => _locFile.Format("Bar_E_Negative_Desc", "Set the E response from {0} to {1}", new object[]
			{
				this._focus.EScale,
				f
			}), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Bar_E_Negative_Tip", "Sets the response of the component to the E command of the vehicle.", true), 200f)), new string[]
			{
				"E"
			})
			{
				// Fades only when EScale is exactly zero.
				FadeOut = M.m<IRespondingModule>((IRespondingModule I) => (float)I.EScale == 0f)
			});
			// Same guard as for the first table: without adv, the D and E rows contain only their
			// bars.
			if (this.adv != null)
			{
				// Instant toggle for D. Its state is HasFlag(ResponseType.Instant) on
				// DResponseType.Us, and b chooses the swap wording.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantD", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantD_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// Flips only the Instant bit of DResponseType, leaving NonReversable as it
					// was.
					I.DResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantD_IncrementToInstant", "Swap D response from incremental to instant", true) : _locFile.Get("Toggle_InstantD_InstantToIncrement", "Swap D response from instant to incremental", true), (IAdvRespondingModule I) => I.DResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"dresponse"
				})
				{
					// Dims together with the D bar when DScale is exactly 0.
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.DScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Instant toggle for E. It flips the Instant bit of EResponseType and fades with
				// EScale.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_InstantE", "Instantaneous", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_InstantE_Tip", "Respond instantaneously for the duration of the request rather than using the request to incrementally change behaviour", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.EResponseType.Us ^= ResponseType.Instant;
				}, (IAdvRespondingModule I, bool b) => b ? _locFile.Get("Toggle_InstantE_IncrementToInstant", "Swap E response from incremental to instant", true) : _locFile.Get("Toggle_InstantE_InstantToIncrement", "Swap E response from instant to incremental", true), (IAdvRespondingModule I) => I.EResponseType.Us.HasFlag(ResponseType.Instant), new string[]
				{
					"eresponse"
				})
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.EScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for D. It has no description and an empty string array, and
				// uses the same shared label and tip keys as the others.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_Nonreversable", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_Nonreversable_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					// Changes only the NonReversable bit of DResponseType; the Instant bit set by
					// the toggle above is preserved.
					I.DResponseType.Us ^= ResponseType.NonReversable;
				}, null, (IAdvRespondingModule I) => I.DResponseType.Us.HasFlag(ResponseType.NonReversable), new string[0])
				{
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.DScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
				// Nonreversable toggle for E, the last control in the section. It flips that bit
				// of EResponseType and fades with EScale.
				screenSegmentTable.AddInterpretter<SubjectiveToggle<IAdvRespondingModule>>(new SubjectiveToggle<IAdvRespondingModule>(this.adv, M.m<IAdvRespondingModule>(_locFile.Get("Toggle_Nonreversable", "Nonreversable", true)), M.m<IAdvRespondingModule>(new ToolTip(_locFile.Get("Toggle_Nonreversable_Tip", "When non-reversable is toggled a negative request doesn't affect equipment looking for a positive request, and visa versa.", true), 200f)), delegate(IAdvRespondingModule I, bool b)
				{
					I.EResponseType.Us ^= ResponseType.NonReversable;
				}, null, (IAdvRespondingModule I) => I.EResponseType.Us.HasFlag(ResponseType.NonReversable), new string[0])
				{
					// Fades with the E bar, and is shown only while both ShowMiscAxis and
					// ShowAdvSettings are set.
					FadeOut = M.m<IAdvRespondingModule>((IAdvRespondingModule I) => (float)I.EScale == 0f)
				}).SetConditionalDisplayFunction(() => this._flags.ShowAdvSettings);
			}
		}
	}
}
