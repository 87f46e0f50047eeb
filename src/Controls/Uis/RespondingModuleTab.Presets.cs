/*
 * Builds the "Presets and filters" section of the responding module screen: a header with a
 * tooltip, then one table of buttons. Reset, Copy and Paste act on the focused module `_focus`.
 * The other buttons act on `adv` and are added only when `adv` is non-null, chosen by its
 * `Presets` flags. Each preset button calls its preset method three ways, with only the
 * `DoneLatch` arguments changing. Left click passes (true, true) and right click passes (true,
 * false), which the tooltips describe as adding the preset while keeping other settings. The fade
 * and text-colour getters pass (false, true) and read `Doable` and `GetDoneFractionColor` from the
 * result.
 */
using SeltaVel.Localisation.Runtime.FileManagers;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Modding;
using SeltaVel.Ui.Consoles;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters.Simple;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Buttons;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Displayer.Types;
using SeltaVel.Ui.Tips;
using SeltaVel.Common.Controls.Presets;
using SeltaVel.Core.Widgets;
using SeltaVel.Core.Types;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Common.Controls.Uis
{
	public partial class RespondingModuleTab : SuperScreen<IRespondingModule>
	{
		/// <summary>
		/// Adds the header first and then one table segment. Every button after that goes into the
		/// same table in the order of its `AddInterpretter` call, so reordering those calls moves
		/// the buttons.
		/// </summary>
		void DisplayPresets()
		{
			// The header uses `InsertPosition.LastList` and gets `HeaderSpacing` above it. Its
			// text and tooltip come from `_locFile` by key, with the English string as the
			// fallback.
			CreateHeader(_locFile.Get("Header_PresetsAndFilters", "Presets and filters", true), new ToolTip(_locFile.Get("Header_PresetsAndFilters_Tip", "Presets make it easy to get to grips with the system.", true), 200f), InsertPosition.LastList).SpaceAbove = HeaderSpacing;

			// Shares the optional bright background style with the turret message segment created
			// further down. `SqueezeTable` is turned off for this table.
			ScreenSegmentTable screenSegmentTableAbstract = CreateTableSegment(4, 6);
			screenSegmentTableAbstract.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentBrightBackground.Style;
			screenSegmentTableAbstract.SqueezeTable = false;
            // Reset works on `_focus`, so it is offered even when `adv` is null.
            screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<IRespondingModule>(_focus, M.m<IRespondingModule>(_locFile.Get("Button_Reset", "<<Reset>>", true)), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Button_Reset_Tip", "Reset all values to 0", true), 200f)), M.m<IRespondingModule>(_locFile.Get("Button_Reset_Tip_Desc", "Reset all values to 0", true)), i =>
            {
                // `ResetToDefault` runs first, and then the power scale is set to `MaxPowerScale`.
                // Despite the "Reset all values to 0" tooltip, the module ends with full power
                // scale. Swapping these two lines would let the reset overwrite that value.
                i.ResetToDefault();

                i.PowerScale.Us = i.MaxPowerScale;
            }, "Reset"));
            // The focused module is cast with `as`, so a focus that is not a `RespondingModule`
            // reaches `Copy` as null. Copy and Paste are both typed on `RespondingModule`.
            screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<IRespondingModule>(_focus, M.m<IRespondingModule>(_locFile.Get("Button_Copy", "<<Copy>>", true)), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Button_Copy_Tip", "Copy to clipboard", true), 200f)), M.m<IRespondingModule>(_locFile.Get("Button_Copy_Tip_Desc", "Copy to clipboard", true)), i => CopyPaster.Copy<RespondingModule>(i as RespondingModule), "Copy"));
			screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<IRespondingModule>(_focus, M.m<IRespondingModule>(_locFile.Get("Button_Paste", "<<Paste>>", true)), M.m<IRespondingModule>(new ToolTip(_locFile.Get("Button_Paste_Tip", "paste from clipboard", true), 200f)), M.m<IRespondingModule>(_locFile.Get("Button_Paste_Tip_Desc", "Paste from clipboard", true)), i => CopyPaster.Paste<RespondingModule>(i as RespondingModule), "Paste")
			{
				// The colour is a getter evaluated against the module, not a fixed value. The
				// Paste label shows white when `ReadyToPaste` reports something to paste for this
				// type, and grey otherwise.
				Color = M.m<IRespondingModule>(i => CopyPaster.ReadyToPaste<RespondingModule>(i as RespondingModule) ? UnityEngine.Color.white : UnityEngine.Color.grey)
			});

            // `adv` is checked twice so that the Spread button is added before any preset button.
            // It therefore sits ahead of them in the table.
            if (adv != null)
            {
                screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_SpreadToNeighbours", "<<Spread>> to neighbours", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_SpreadToNeighbours_Tip", "Spread to neighbouring items of the same kind", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_SpreadToNeighbours_Tip_Desc", "Spread to neighbours", true)), i => ResponderSpread.Spread(i), "Spread"));
            }

            if (adv != null)
            {
                // Presets are considered only when `adv` has the `Propulsion` or `Helicopter`
                // flag. The `Wheel` flag is handled separately below.
                if (adv.Presets.HasFlag(AvailablePresets.Propulsion) || adv.Presets.HasFlag(AvailablePresets.Helicopter))
                {
                    // A `Helicopter` flag always gets the four buttons, even on a
                    // sub-constructable. `Propulsion` alone gets them only when
                    // `User.IsOnSubConstructable` is false. For example, `Propulsion` on a
                    // sub-constructable gets the message branch instead, and `Propulsion` plus
                    // `Helicopter` on a sub-constructable still gets the buttons.
                    if (adv.Presets.HasFlag(AvailablePresets.Helicopter) || !adv.User.IsOnSubConstructable)
                    {
                        screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_TurnerPreset", "Turner Preset", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_TurnerPreset_Tip", "Sets presets for a turning (yaw) thruster. <<Right click to ADD>> these presets, keeping your other settings.", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_TurnerPreset_Tip_Desc", "Add controls for a turning thruster", true)), i => i.AdvSetAsTurningThruster(new DoneLatch(true, true)), "Turner")
                        {
                            // The probe builds `new DoneLatch(false, true)` each time it runs. The
                            // button fades when the result is not `Doable`. The pitcher, roller
                            // and pusher buttons below repeat this pattern with their own methods.
                            FadeOut = M.m<AdvRespondingModule>(i => !i.AdvSetAsTurningThruster(new DoneLatch(false, true)).Doable),
                            TextColor = M.m<AdvRespondingModule>(i => { return i.AdvSetAsTurningThruster(new DoneLatch(false, true)).GetDoneFractionColor(); }),
                            fnEffectRightClick = i =>
                            {
                                // Right click differs from left click only in the latch's second
                                // argument, (true, false) instead of (true, true).
                                i.AdvSetAsTurningThruster(new DoneLatch(true, false));
                            }
                        });

                        screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_PitcherPreset", "Pitcher Preset", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_PitcherPreset_Tip", "Sets presets for a pitching thruster. <<Right click to ADD>> these presets, keeping your other settings.", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_PitcherPreset_Tip_Desc", "Add controls for a pitching thruster", true)), i => i.AdvSetAsPitchingThruster(new DoneLatch(true, true)), "Pitcher")
                        {
                            TextColor = M.m<AdvRespondingModule>(i => { return i.AdvSetAsPitchingThruster(new DoneLatch(false, true)).GetDoneFractionColor(); }),
                            FadeOut = M.m<AdvRespondingModule>(i => !i.AdvSetAsPitchingThruster(new DoneLatch(false, true)).Doable),
                            fnEffectRightClick = i =>
                            {
                                i.AdvSetAsPitchingThruster(new DoneLatch(true, false));
                            }
                        });

                        screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_RollerPreset", "Roller Preset", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_RollerPreset_Tip", "Sets presets for a rolling thruster. <<Right click to ADD>> these presets, keeping your other settings.", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_RollerPreset_Tip_Desc", "Add controls for a rolling thruster", true)), i => i.AdvSetAsRollingThruster(new DoneLatch(true, true)), "Roller")
                        {
                            TextColor = M.m<AdvRespondingModule>(i => { return i.AdvSetAsRollingThruster(new DoneLatch(false, true)).GetDoneFractionColor(); }),
                            FadeOut = M.m<AdvRespondingModule>(i => !i.AdvSetAsRollingThruster(new DoneLatch(false, true)).Doable),
                            fnEffectRightClick = i =>
                            {
                                i.AdvSetAsRollingThruster(new DoneLatch(true, false));
                            }
                        });

                        screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_PusherPreset", "Pusher Preset", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_PusherPreset_Tip", "Sets presets for a pushing (up down, left right, forward back) thruster. <<Right click to ADD>> these presets, keeping your other settings.", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_PusherPreset_Tip_Desc", "Add controls for a pushing thruster", true)), i =>
                        {
                            // The preset is applied first, and then `FindActiveSettings` runs on
                            // this screen.
                            i.AdvSetAsPushingThruster(new DoneLatch(true, true));
                            // Only the pusher's left click calls `FindActiveSettings`. Its right
                            // click and all the other preset buttons do not.
                            FindActiveSettings();
                        }, "Pusher")
                        {
                            TextColor = M.m<AdvRespondingModule>(i => { return i.AdvSetAsPushingThruster(new DoneLatch(false, true)).GetDoneFractionColor(); }),
                            FadeOut = M.m<AdvRespondingModule>(i => !i.AdvSetAsPushingThruster(new DoneLatch(false, true)).Doable),
                            fnEffectRightClick = i =>
                            {
                                i.AdvSetAsPushingThruster(new DoneLatch(true, false));
                            },
                            ToolTipCode = "Pusher Preset"
                        }
                                                                     );
                    }
                    else
                    {
                        // Replaces the four preset buttons with a separate horizontal segment. The
                        // message goes outside the table, while the Reset, Copy, Paste and Spread
                        // buttons still stay in the table.
                        var header = CreateStandardHorizontalSegment();
                        header.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentBrightBackground.Style;
                        // `StringDisplay.Quick` takes the message text and its tooltip. Both are
                        // localised with English fallbacks.
                        header.AddInterpretter(StringDisplay.Quick(_locFile.Get("Display_PropulsionOnTurret", "Propulsion on turret or spinner- presets disabled- use manual control.", true), _locFile.Get("Display_PropulsionOnTurret_Tip", "Propulsion is on a turret or spinner- presets disabled but you can still manually hook up to drives", true)));
                    }
                }

                // This check is separate from the propulsion block, so a module with both flags
                // gets the thruster buttons and the wheel buttons in the same table.
                if (adv.Presets.HasFlag(AvailablePresets.Wheel))
                {
                    // The drive wheel preset calls `AdvSetAsPushingThruster`, the same method as
                    // the Pusher button. Unlike the pusher, it does not call `FindActiveSettings`
                    // afterwards. Its fade and colour probes use the same method too, so both
                    // buttons report the same progress.
                    screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_DriveWheelPreset", "Drive wheel Preset", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_DriveWheelPreset_Tip", "Adds presets for normal wheel. <<Right click to ADD>> these presets, keeping your other settings.", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_DriveWheelPreset_Tip_Desc", "Add controls for a normal wheel", true)), i => i.AdvSetAsPushingThruster(new DoneLatch(true, true)), "NormalWheel")
                    {
                        TextColor = M.m<AdvRespondingModule>(i => { return i.AdvSetAsPushingThruster(new DoneLatch(false, true)).GetDoneFractionColor(); }),
                        FadeOut = M.m<AdvRespondingModule>(i => !i.AdvSetAsPushingThruster(new DoneLatch(false, true)).Doable),
                        fnEffectRightClick = i =>
                        {
                            i.AdvSetAsPushingThruster(new DoneLatch(true, false));
                        }
                    });

                    // The tank wheel uses `AdvSetAsTankTrack`. It passes the same `NormalWheel`
                    // identifier and the same `_Tip_Desc` fallback text as the drive wheel button.
                    screenSegmentTableAbstract.AddInterpretter(new SubjectiveButton<AdvRespondingModule>(adv, M.m<AdvRespondingModule>(_locFile.Get("Button_TankWheelPreset", "Tank wheel Preset", true)), M.m<AdvRespondingModule>(new ToolTip(_locFile.Get("Button_TankWheelPreset_Tip", "Adds presets for tank wheel. These wheels push in the direction they are facing but they can also help turn the vehicle. <<Right click to ADD>> these presets, keeping your other settings.", true), 200f)), M.m<AdvRespondingModule>(_locFile.Get("Button_TankWheelPreset_Tip_Desc", "Add controls for a normal wheel", true)), i =>
                            {
                                i.AdvSetAsTankTrack(new DoneLatch(true, true));
                            }, "NormalWheel")
                    {
                        // The colour and fade probes call `AdvSetAsTankTrack` with the probe
                        // latch, so this button tracks the tank track settings rather than the
                        // pushing ones.
                        TextColor = M.m<AdvRespondingModule>(i => { return i.AdvSetAsTankTrack(new DoneLatch(false, true)).GetDoneFractionColor(); }),
                        FadeOut = M.m<AdvRespondingModule>(i => !i.AdvSetAsTankTrack(new DoneLatch(false, true)).Doable),
                        fnEffectRightClick = i =>
                        {
                            // Right click applies the tank track preset with (true, false), which
                            // the tooltip describes as adding to the existing settings.
                            i.AdvSetAsTankTrack(new DoneLatch(true, false));
                        }
                    });


                }
            }
        }
	}
}
