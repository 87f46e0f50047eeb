/*
 * Builds and draws a grid of key-hint icons for the current vehicle control set. GetTips picks a
 * layout by ControlSetChoice and adds each ContextualControlTip with its icon, a grid column and
 * row, and the input or pair of inputs it stands for; some groups are added only when
 * IVisibilityFlags allows. DrawTips takes such a collection and turns each tip's column and row
 * into a screen rectangle anchored to one corner, enlarging and tinting tips marked Used. DrawTips
 * calls Unity's GUI functions, so it belongs inside an OnGUI pass, and does its drawing between
 * UiMatrix.Unscale and UiMatrix.RevertChange.
 */
using AssetLoading;
using SeltaVel.Common.Controls.Uis;
using SeltaVel.Core.Enumerations;
using SeltaVel.PlayerProfiles;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Displayer;
using UnityEngine;

namespace SeltaVel.Common.Controls.Hud
{
	public static class HudDisplay
	{
		/// <summary>
		/// shiftRight anchors the grid to the right screen edge instead of the left, and shiftDown
		/// anchors it to the bottom instead of the top. The grid width and height come from
		/// tips.Columns and tips.Rows.
		/// </summary>
		public static void DrawTips(ContextualControlTips tips, bool shiftDown, bool shiftRight)
		{
			// Paired with UiMatrix.RevertChange at the end of the method; dropping either call
			// leaves the GUI matrix changed for later drawing.
			UiMatrix.Unscale();
			// Scale is fixed at 1, so the button size is just the style dimension minus 2.
			float scale = 1f;
			int borderPixels = ConsoleStyles.Instance.Styles.Hud.BorderPixels;
			// The 2 pixels taken off each button become the gap between cells: with a dimension of
			// 32, buttonSize is 30 and spacing is 32.
			float buttonSize = ConsoleStyles.Instance.Styles.HudKeyButtonDimension * scale - 2f;
			float spacing = buttonSize + 2f;
			// Right-anchored example: width 1920, border 10, 6 columns, spacing 32 gives 1920 - 10
			// - 192 = 1718, so the last column ends at the border.
			float left = shiftRight ? ((float)Screen.width - (float)borderPixels - (float)tips.Columns * spacing) : ((float)borderPixels);
			// Same rule for rows: height 1080, border 10, 5 rows, spacing 32 gives 1080 - 10 - 160
			// = 910.
			float top = shiftDown ? ((float)Screen.height - (float)borderPixels - (float)tips.Rows * spacing) : ((float)borderPixels);
			// A used tip is drawn this many pixels larger; half of it is taken off the position so
			// the enlarged rect stays centred on its cell.
			int highlightGrowth = 2;
			int x = 0;
			int y = 0;
			bool used = false;
			GUIStyle style = ConsoleStyles.Instance.Styles.Hud.VehicleControls.Style;
			// Tips are drawn in list order, so when two tips share a cell the later one is painted
			// on top.
			for (int i = 0; i < tips.Tips.Count; i++)
			{
				Texture2D texture = tips.Tips[i].Texture;
				x = tips.Tips[i].X;
				y = tips.Tips[i].Y;
				used = tips.Tips[i].Used;
				KeyCode key = tips.Tips[i].Key;
				string keyString = tips.Tips[i].KeyString;
				if (x > 1)
				{
					x = (int)((float)x + 0.3f);
				}
				if (y > 1)
				{
					y = (int)((float)y + 0.3f);
				}
				Rect position;
				// An unused tip fills its cell at column x and row y, offset from the anchored
				// corner.
				if (!used)
				{
					position = new Rect(left + (float)x * spacing, top + (float)y * spacing, buttonSize, buttonSize);
				}
				else
				{
					// highlightGrowth / 2 is integer division, giving 1. Example: left 10, x 2,
					// spacing 32, buttonSize 30 gives a rect at 10 + 64 - 1 = 73 that is 32 wide,
					// one pixel larger on each side.
					position = new Rect(left + (float)((float)x * spacing) - (float)(highlightGrowth / 2), top + (float)((float)y * spacing) - (float)(highlightGrowth / 2), buttonSize + (float)highlightGrowth, buttonSize + (float)highlightGrowth);
				}
				// KeyCode value 0 is KeyCode.None, and && short-circuits, so only tips with a key
				// get a repeat button labelled with KeyString under the icon.
				if (key != 0 && GUI.RepeatButton(position, keyString, style))
				{
				}
				// GUI.color is global GUI state: used tips are tinted cyan, others drawn untinted,
				// and the next line resets it so later GUI drawing is not tinted.
				GUI.color = (used ? Color.cyan : Color.white);
				// ScaleToFit keeps the texture's aspect ratio inside the rect, which can leave
				// empty margins.
				GUI.DrawTexture(position, texture, ScaleMode.ScaleToFit);
				GUI.color = Color.white;
			}
			// Restores the matrix changed by UiMatrix.Unscale at the top.
			UiMatrix.RevertChange();
		}

		/// <summary>
		/// Returns a new collection on every call. Each tip is given an icon, a column and a row,
		/// and one input, or two for Stop tips. A choice that matches no branch returns an empty
		/// collection. The Jump branch never reads flags; every other branch does, so a null flags
		/// throws for those choices.
		/// </summary>
		public static ContextualControlTips GetTips(ControlSetChoice C, IVisibilityFlags flags)
		{
			ContextualControlTips result = new ContextualControlTips();
			// Airship layout: misc keys along row 0 in columns 1 to 5, main thrust in column 1,
			// pitch in column 3, yaw and roll split between columns 2 and 4.
			if (C == ControlSetChoice.InFlightAirShip)
			{
				if (flags.ShowMiscAxis)
				{
					result.Add(new ContextualControlTip(IconFinder.A_Key.Get(), 1, 0, KeyInputsForVehicles.MiscA));
					result.Add(new ContextualControlTip(IconFinder.B_Key.Get(), 2, 0, KeyInputsForVehicles.MiscB));
					result.Add(new ContextualControlTip(IconFinder.C_Key.Get(), 3, 0, KeyInputsForVehicles.MiscC));
					result.Add(new ContextualControlTip(IconFinder.D_Key.Get(), 4, 0, KeyInputsForVehicles.MiscD));
					result.Add(new ContextualControlTip(IconFinder.E_Key.Get(), 5, 0, KeyInputsForVehicles.MiscE));
				}
				result.Add(new ContextualControlTip(IconFinder.AirNoseDown_Key.Get(), 3, 1, KeyInputsForVehicles.PitchLess));
				result.Add(new ContextualControlTip(IconFinder.AirNoseUp_Key.Get(), 3, 2, KeyInputsForVehicles.PitchMore));
				result.Add(new ContextualControlTip(IconFinder.AirYawLeft_Key.Get(), 2, 1, KeyInputsForVehicles.YawLeft));
				result.Add(new ContextualControlTip(IconFinder.AirYawRight_Key.Get(), 4, 1, KeyInputsForVehicles.YawRight));
				result.Add(new ContextualControlTip(IconFinder.AirRollLeft_Key.Get(), 2, 2, KeyInputsForVehicles.RollLeft));
				result.Add(new ContextualControlTip(IconFinder.AirRollRight_Key.Get(), 4, 2, KeyInputsForVehicles.RollRight));
				result.Add(new ContextualControlTip(IconFinder.AirMainPropulsionUp_Key.Get(), 1, 1, KeyInputsForVehicles.MainThrustMore));
				result.Add(new ContextualControlTip(IconFinder.AirMainPropulsionDown_Key.Get(), 1, 2, KeyInputsForVehicles.MainThrustLess));
				// A Stop tip carries both the more and less input of one drive and sits in row 3,
				// under that drive's up and down tips.
				result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 1, 3, KeyInputsForVehicles.MainThrustMore, KeyInputsForVehicles.MainThrustLess));
				// Extra drives take the outer columns, secondary at 5 and tertiary at 0, each with
				// its own Stop tip in row 3.
				if (flags.ShowExtraDrives)
				{
					result.Add(new ContextualControlTip(IconFinder.SecondaryPlus_Key.Get(), 5, 1, KeyInputsForVehicles.SecondaryThrustMore));
					result.Add(new ContextualControlTip(IconFinder.SecondaryMinus_Key.Get(), 5, 2, KeyInputsForVehicles.SecondaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.TertiaryPlus_Key.Get(), 0, 1, KeyInputsForVehicles.TertiaryThrustMore));
					result.Add(new ContextualControlTip(IconFinder.TertiaryMinus_Key.Get(), 0, 2, KeyInputsForVehicles.TertiaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 5, 3, KeyInputsForVehicles.SecondaryThrustMore, KeyInputsForVehicles.SecondaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 0, 3, KeyInputsForVehicles.TertiaryThrustMore, KeyInputsForVehicles.TertiaryThrustLess));
				}
				// Translation keys form a cross in rows 3 and 4, centred on column 4. They fit
				// beside the Stop tips at (1,3) and (5,3) without sharing a cell.
				if (flags.ShowStrafeAndHover)
				{
					result.Add(new ContextualControlTip(IconFinder.Up_Key.Get(), 4, 3, KeyInputsForVehicles.TranslationResetForward));
					result.Add(new ContextualControlTip(IconFinder.Down_Key.Get(), 4, 4, KeyInputsForVehicles.TranslationResetBackwards));
					result.Add(new ContextualControlTip(IconFinder.Left_Key.Get(), 3, 4, KeyInputsForVehicles.TranslationResetLeft));
					result.Add(new ContextualControlTip(IconFinder.Right_Key.Get(), 5, 4, KeyInputsForVehicles.TranslationResetRight));
				}
			}
			else if (C == ControlSetChoice.InFlightBoat)
			{
				if (flags.ShowMiscAxis)
				{
					result.Add(new ContextualControlTip(IconFinder.A_Key.Get(), 1, 0, KeyInputsForVehicles.MiscA2));
					result.Add(new ContextualControlTip(IconFinder.B_Key.Get(), 2, 0, KeyInputsForVehicles.MiscB2));
					result.Add(new ContextualControlTip(IconFinder.C_Key.Get(), 3, 0, KeyInputsForVehicles.MiscC2));
					result.Add(new ContextualControlTip(IconFinder.D_Key.Get(), 4, 0, KeyInputsForVehicles.MiscD2));
					result.Add(new ContextualControlTip(IconFinder.E_Key.Get(), 5, 0, KeyInputsForVehicles.MiscE2));
				}
				// Depth takes column 5 here and propulsion takes column 3, so the secondary drive
				// moves to column 1.
				result.Add(new ContextualControlTip(IconFinder.WaterHydrofoilDown_Key.Get(), 5, 1, KeyInputsForVehicles.DepthDecrease));
				result.Add(new ContextualControlTip(IconFinder.WaterHydrofoilUp_Key.Get(), 5, 2, KeyInputsForVehicles.DepthIncrease));
				result.Add(new ContextualControlTip(IconFinder.WaterMastLeft_Key.Get(), 2, 1, KeyInputsForVehicles.HydroSlideLeft));
				result.Add(new ContextualControlTip(IconFinder.WaterMastRight_Key.Get(), 4, 1, KeyInputsForVehicles.HydroSlideRight));
				result.Add(new ContextualControlTip(IconFinder.WaterYawLeft_Key.Get(), 2, 2, KeyInputsForVehicles.HydroYawLeft));
				result.Add(new ContextualControlTip(IconFinder.WaterYawRight_Key.Get(), 4, 2, KeyInputsForVehicles.HydroYawRight));
				result.Add(new ContextualControlTip(IconFinder.WaterMainPropulsionUp_Key.Get(), 3, 1, KeyInputsForVehicles.HydroPropulsionMore));
				result.Add(new ContextualControlTip(IconFinder.WaterMainPropulsionDown_Key.Get(), 3, 2, KeyInputsForVehicles.HydroPropulsionLess));
				// Main propulsion Stop sits at (3,3), so the strafe cross at (4,3), (4,4), (3,4),
				// (5,4) still fits beside it.
				result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 3, 3, KeyInputsForVehicles.HydroPropulsionMore, KeyInputsForVehicles.HydroPropulsionLess));
				if (flags.ShowExtraDrives)
				{
					result.Add(new ContextualControlTip(IconFinder.SecondaryPlus_Key.Get(), 1, 1, KeyInputsForVehicles.SecondaryThrustMore2));
					result.Add(new ContextualControlTip(IconFinder.SecondaryMinus_Key.Get(), 1, 2, KeyInputsForVehicles.SecondaryThrustLess2));
					result.Add(new ContextualControlTip(IconFinder.TertiaryPlus_Key.Get(), 0, 1, KeyInputsForVehicles.TertiaryThrustMore2));
					result.Add(new ContextualControlTip(IconFinder.TertiaryMinus_Key.Get(), 0, 2, KeyInputsForVehicles.TertiaryThrustLess2));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 1, 3, KeyInputsForVehicles.SecondaryThrustMore2, KeyInputsForVehicles.SecondaryThrustLess2));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 0, 3, KeyInputsForVehicles.TertiaryThrustMore2, KeyInputsForVehicles.TertiaryThrustLess2));
				}
				if (flags.ShowStrafeAndHover)
				{
					result.Add(new ContextualControlTip(IconFinder.Up_Key.Get(), 4, 3, KeyInputsForVehicles.TranslationResetForward));
					result.Add(new ContextualControlTip(IconFinder.Down_Key.Get(), 4, 4, KeyInputsForVehicles.TranslationResetBackwards));
					result.Add(new ContextualControlTip(IconFinder.Left_Key.Get(), 3, 4, KeyInputsForVehicles.TranslationResetLeft));
					result.Add(new ContextualControlTip(IconFinder.Right_Key.Get(), 5, 4, KeyInputsForVehicles.TranslationResetRight));
				}
			}
			else if (C == ControlSetChoice.InFlightFortress)
			{
				if (flags.ShowMiscAxis)
				{
					result.Add(new ContextualControlTip(IconFinder.A_Key.Get(), 1, 0, KeyInputsForVehicles.MiscA2));
					result.Add(new ContextualControlTip(IconFinder.B_Key.Get(), 2, 0, KeyInputsForVehicles.MiscB2));
					result.Add(new ContextualControlTip(IconFinder.C_Key.Get(), 3, 0, KeyInputsForVehicles.MiscC2));
					result.Add(new ContextualControlTip(IconFinder.D_Key.Get(), 4, 0, KeyInputsForVehicles.MiscD2));
					result.Add(new ContextualControlTip(IconFinder.E_Key.Get(), 5, 0, KeyInputsForVehicles.MiscE2));
				}
				result.Add(new ContextualControlTip(IconFinder.FortressUp_Key.Get(), 5, 1, KeyInputsForVehicles.DepthDecrease));
				result.Add(new ContextualControlTip(IconFinder.FortressDown_Key.Get(), 5, 2, KeyInputsForVehicles.DepthIncrease));
				result.Add(new ContextualControlTip(IconFinder.FortressStrafeLeft_Key.Get(), 2, 1, KeyInputsForVehicles.HydroSlideLeft));
				result.Add(new ContextualControlTip(IconFinder.FortressStrafeRight_Key.Get(), 4, 1, KeyInputsForVehicles.HydroSlideRight));
				result.Add(new ContextualControlTip(IconFinder.FortressYawLeft_Key.Get(), 2, 2, KeyInputsForVehicles.HydroYawLeft));
				result.Add(new ContextualControlTip(IconFinder.FortressYawRight_Key.Get(), 4, 2, KeyInputsForVehicles.HydroYawRight));
				result.Add(new ContextualControlTip(IconFinder.FortressForward_Key.Get(), 3, 1, KeyInputsForVehicles.HydroPropulsionMore));
				result.Add(new ContextualControlTip(IconFinder.FortressBackwards_Key.Get(), 3, 2, KeyInputsForVehicles.HydroPropulsionLess));
				if (flags.ShowExtraDrives)
				{
					result.Add(new ContextualControlTip(IconFinder.SecondaryPlus_Key.Get(), 1, 1, KeyInputsForVehicles.SecondaryThrustMore2));
					result.Add(new ContextualControlTip(IconFinder.SecondaryMinus_Key.Get(), 1, 2, KeyInputsForVehicles.SecondaryThrustLess2));
					result.Add(new ContextualControlTip(IconFinder.TertiaryPlus_Key.Get(), 0, 1, KeyInputsForVehicles.TertiaryThrustMore2));
					result.Add(new ContextualControlTip(IconFinder.TertiaryMinus_Key.Get(), 0, 2, KeyInputsForVehicles.TertiaryThrustLess2));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 1, 3, KeyInputsForVehicles.SecondaryThrustMore2, KeyInputsForVehicles.SecondaryThrustLess2));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 0, 3, KeyInputsForVehicles.TertiaryThrustMore2, KeyInputsForVehicles.TertiaryThrustLess2));
				}
			}
			else if (C == ControlSetChoice.Jump)
			{
				result.Add(new ContextualControlTip(IconFinder.T_Key.Get(), 0, 0, KeyInputsForVehicles.SetJump));
				result.Add(new ContextualControlTip(IconFinder.G_Key.Get(), 0, 1, KeyInputsForVehicles.JumpTo));
				result.Add(new ContextualControlTip(IconFinder.Y_Key.Get(), 1, 0, KeyInputsForVehicles.SetJumpX));
				result.Add(new ContextualControlTip(IconFinder.H_Key.Get(), 1, 1, KeyInputsForVehicles.JumpX));
				result.Add(new ContextualControlTip(IconFinder.U_Key.Get(), 2, 0, KeyInputsForVehicles.SetJumpY));
				result.Add(new ContextualControlTip(IconFinder.J_Key.Get(), 2, 1, KeyInputsForVehicles.JumpY));
				result.Add(new ContextualControlTip(IconFinder.I_Key.Get(), 3, 0, KeyInputsForVehicles.SetJumpZ));
				result.Add(new ContextualControlTip(IconFinder.K_Key.Get(), 3, 1, KeyInputsForVehicles.JumpZ));
				result.Add(new ContextualControlTip(IconFinder.O_Key.Get(), 4, 0, KeyInputsForVehicles.SetJumpFacing));
				result.Add(new ContextualControlTip(IconFinder.L_Key.Get(), 4, 1, KeyInputsForVehicles.AlignToJumpFacing));
				// The translation cross here sits one row higher than in the flight layouts, rows
				// 2 and 3 centred on column 4, just below the facing pair in column 4.
				result.Add(new ContextualControlTip(IconFinder.Up_Key.Get(), 4, 2, KeyInputsForVehicles.TranslationResetForward));
				result.Add(new ContextualControlTip(IconFinder.Down_Key.Get(), 4, 3, KeyInputsForVehicles.TranslationResetBackwards));
				result.Add(new ContextualControlTip(IconFinder.Left_Key.Get(), 3, 3, KeyInputsForVehicles.TranslationResetLeft));
				result.Add(new ContextualControlTip(IconFinder.Right_Key.Get(), 5, 3, KeyInputsForVehicles.TranslationResetRight));
			}
			else if (C == ControlSetChoice.InFlightSpaceship)
			{
				if (flags.ShowMiscAxis)
				{
					result.Add(new ContextualControlTip(IconFinder.A_Key.Get(), 1, 0, KeyInputsForVehicles.MiscA));
					result.Add(new ContextualControlTip(IconFinder.B_Key.Get(), 2, 0, KeyInputsForVehicles.MiscB));
					result.Add(new ContextualControlTip(IconFinder.C_Key.Get(), 3, 0, KeyInputsForVehicles.MiscC));
					result.Add(new ContextualControlTip(IconFinder.D_Key.Get(), 4, 0, KeyInputsForVehicles.MiscD));
					result.Add(new ContextualControlTip(IconFinder.E_Key.Get(), 5, 0, KeyInputsForVehicles.MiscE));
				}
				result.Add(new ContextualControlTip(IconFinder.AirNoseDown_Key.Get(), 3, 1, KeyInputsForVehicles.PitchLess));
				result.Add(new ContextualControlTip(IconFinder.AirNoseUp_Key.Get(), 3, 2, KeyInputsForVehicles.PitchMore));
				result.Add(new ContextualControlTip(IconFinder.AirYawLeft_Key.Get(), 2, 1, KeyInputsForVehicles.YawLeft));
				result.Add(new ContextualControlTip(IconFinder.AirYawRight_Key.Get(), 4, 1, KeyInputsForVehicles.YawRight));
				result.Add(new ContextualControlTip(IconFinder.AirRollLeft_Key.Get(), 2, 2, KeyInputsForVehicles.RollLeft));
				result.Add(new ContextualControlTip(IconFinder.AirRollRight_Key.Get(), 4, 2, KeyInputsForVehicles.RollRight));
				result.Add(new ContextualControlTip(IconFinder.AirMainPropulsionUp_Key.Get(), 1, 1, KeyInputsForVehicles.MainThrustMore));
				result.Add(new ContextualControlTip(IconFinder.AirMainPropulsionDown_Key.Get(), 1, 2, KeyInputsForVehicles.MainThrustLess));
				result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 1, 3, KeyInputsForVehicles.MainThrustMore, KeyInputsForVehicles.MainThrustLess));
				if (flags.ShowExtraDrives)
				{
					result.Add(new ContextualControlTip(IconFinder.SecondaryPlus_Key.Get(), 5, 1, KeyInputsForVehicles.SecondaryThrustMore));
					result.Add(new ContextualControlTip(IconFinder.SecondaryMinus_Key.Get(), 5, 2, KeyInputsForVehicles.SecondaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.TertiaryPlus_Key.Get(), 0, 1, KeyInputsForVehicles.TertiaryThrustMore));
					result.Add(new ContextualControlTip(IconFinder.TertiaryMinus_Key.Get(), 0, 2, KeyInputsForVehicles.TertiaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 5, 3, KeyInputsForVehicles.SecondaryThrustMore, KeyInputsForVehicles.SecondaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.Stop_Key.Get(), 0, 3, KeyInputsForVehicles.TertiaryThrustMore, KeyInputsForVehicles.TertiaryThrustLess));
				}
				if (flags.ShowStrafeAndHover)
				{
					result.Add(new ContextualControlTip(IconFinder.Up_Key.Get(), 4, 3, KeyInputsForVehicles.TranslationResetForward));
					result.Add(new ContextualControlTip(IconFinder.Down_Key.Get(), 4, 4, KeyInputsForVehicles.TranslationResetBackwards));
					result.Add(new ContextualControlTip(IconFinder.Left_Key.Get(), 3, 4, KeyInputsForVehicles.TranslationResetLeft));
					result.Add(new ContextualControlTip(IconFinder.Right_Key.Get(), 5, 4, KeyInputsForVehicles.TranslationResetRight));
				}
			}
			else if (C == ControlSetChoice.InFlightSubmarine)
			{
				if (flags.ShowMiscAxis)
				{
					result.Add(new ContextualControlTip(IconFinder.A_Key.Get(), 1, 0, KeyInputsForVehicles.MiscA));
					result.Add(new ContextualControlTip(IconFinder.B_Key.Get(), 2, 0, KeyInputsForVehicles.MiscB));
					result.Add(new ContextualControlTip(IconFinder.C_Key.Get(), 3, 0, KeyInputsForVehicles.MiscC));
					result.Add(new ContextualControlTip(IconFinder.D_Key.Get(), 4, 0, KeyInputsForVehicles.MiscD));
					result.Add(new ContextualControlTip(IconFinder.E_Key.Get(), 5, 0, KeyInputsForVehicles.MiscE));
				}
				result.Add(new ContextualControlTip(IconFinder.SpinDown_Key.Get(), 3, 1, KeyInputsForVehicles.PitchLess));
				result.Add(new ContextualControlTip(IconFinder.SpinUp_Key.Get(), 3, 2, KeyInputsForVehicles.PitchMore));
				result.Add(new ContextualControlTip(IconFinder.SpinYawLeft_Key.Get(), 2, 1, KeyInputsForVehicles.YawLeft));
				result.Add(new ContextualControlTip(IconFinder.SpinYawRight_Key.Get(), 4, 1, KeyInputsForVehicles.YawRight));
				result.Add(new ContextualControlTip(IconFinder.AirRollLeft_Key.Get(), 2, 2, KeyInputsForVehicles.RollLeft));
				result.Add(new ContextualControlTip(IconFinder.AirRollRight_Key.Get(), 4, 2, KeyInputsForVehicles.RollRight));
				result.Add(new ContextualControlTip(IconFinder.SpinForwards_Key.Get(), 1, 1, KeyInputsForVehicles.MainThrustMore));
				result.Add(new ContextualControlTip(IconFinder.SpinBackwards_Key.Get(), 1, 2, KeyInputsForVehicles.MainThrustLess));
				// Unlike the airship and spaceship, this branch adds no Stop tips for any drive
				// and never reads ShowStrafeAndHover.
				if (flags.ShowExtraDrives)
				{
					result.Add(new ContextualControlTip(IconFinder.SecondaryPlus_Key.Get(), 5, 1, KeyInputsForVehicles.SecondaryThrustMore));
					result.Add(new ContextualControlTip(IconFinder.SecondaryMinus_Key.Get(), 5, 2, KeyInputsForVehicles.SecondaryThrustLess));
					result.Add(new ContextualControlTip(IconFinder.TertiaryPlus_Key.Get(), 0, 1, KeyInputsForVehicles.TertiaryThrustMore));
					result.Add(new ContextualControlTip(IconFinder.TertiaryMinus_Key.Get(), 0, 2, KeyInputsForVehicles.TertiaryThrustLess));
				}
			}
			// The caller draws the result with DrawTips, whose corner anchoring relies on
			// tips.Columns and tips.Rows.
			return result;
		}
	}
}
