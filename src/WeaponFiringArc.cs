/*
 * Holds a weapon's allowed azimuth and elevation limits in degrees, tests directions against them,
 * and builds the console table that edits them. CheckArc converts a world direction into
 * roll-pitch-yaw in a reference frame. When limitations are enabled and the direction is inside
 * the limits, it remembers that direction in local form so GetLastGoodWorldDirection can rebuild
 * it later in a rotated frame. The UI setters call RationaliseParameters after every edit, so a
 * minimum never stays above its maximum. SetExtraInfo restores the four limits and two flags from
 * serialised data.
 */
using SeltaVel.Common.Overlaps;
using SeltaVel.Core;
using SeltaVel.Core.Help;
using SeltaVel.Core.Serialisation.AsDouble;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Localisation.Widgets;
using SeltaVel.Ui.Consoles.Getters;
using SeltaVel.Ui.Consoles.Interpretters;
using SeltaVel.Ui.Consoles.Interpretters.Simple;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Choices;
using SeltaVel.Ui.Consoles.Interpretters.Subjective.Numbers;
using SeltaVel.Ui.Consoles.Segments;
using SeltaVel.Ui.Consoles.Styles;
using SeltaVel.Ui.Tips;
using UnityEngine;

public class WeaponFiringArc : PrototypeSystem, IWeaponFiringArc
{
	/// <summary>
	/// Loaded once by the static constructor and shared by all instances for the console labels and
	/// tooltips.
	/// </summary>
	public static ILocFile _locFile;

	static WeaponFiringArc()
	{
		_locFile = Loc.GetFile("Common_Overlaps_WeaponFiringArc");
	}

	[LocalSliderScraped(0u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_MinimumAzimuth", "Minimum azimuth {0}°", "", -180f, 180f, 0.5f)]
	public VarFloatClamp MinPlatformAz { get; set; } = new VarFloatClamp(-180f, -180f, 180f);

	[LocalSliderScraped(1u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_MaximumAzimuth", "Maximum azimuth {0}°", "", -180f, 180f, 0.5f)]
	public VarFloatClamp MaxPlatformAz { get; set; } = new VarFloatClamp(180f, -180f, 180f);

	[LocalSliderScraped(2u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_MinimumElevation", "Minimum elevation {0}°", "", -180f, 180f, 0.5f)]
	public VarFloatClamp MinPlatformEl { get; set; } = new VarFloatClamp(-180f, -180f, 180f);

	[LocalSliderScraped(3u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_MaximumElevation", "Maximum elevation {0}°", "", -180f, 180f, 0.5f)]
	public VarFloatClamp MaxPlatformEl { get; set; } = new VarFloatClamp(180f, -180f, 180f);

	/// <summary>
	/// When true, IsInFieldOfFire allows azimuths outside [min, max] instead of inside, and
	/// DisallowedAzimuth switches formula.
	/// </summary>
	[LocalVariableScraped(4u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_FlipAzimuth", "Flip azimuth?", "")]
	public Var<bool> FlipAz { get; set; } = new Var<bool>(false);

	[LocalVariableScraped(5u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_IsRelative", "Is relative to parent?", "")]
	public Var<bool> IsRelativeToParent { get; set; } = new Var<bool>(false);

	/// <summary>
	/// Defaults to false; while false, CheckArc accepts every direction and the four sliders are
	/// hidden.
	/// </summary>
	[LocalVariableScraped(6u, "###Common_Controls_Overlaps_WeaponFiringArc.Attribute_LimitationsEnabled", "Are limitations enabled?", "")]
	public Var<bool> LimitationsEnabled { get; set; } = new Var<bool>(false);

	/// <summary>
	/// Stored relative to the reference frame so it stays meaningful when the frame rotates; it
	/// starts as forward until CheckArc accepts a direction.
	/// </summary>
	public Vector3 LastGoodLocalDirection { get; private set; } = Vector3.forward;

	/// <summary>
	/// Azimuth in degrees at the middle of the blocked sector.
	/// </summary>
	public float DisallowedAzimuth
	{
		get
		{
			if (!FlipAz)
			{
				// Unflipped, the blocked middle is opposite the allowed middle. Example: min -90,
				// max 90 gives 0 - 180 = -180, wrapped to 180.
				float azimuth = ((float)MinPlatformAz + (float)MaxPlatformAz) / 2f - 180f;
				if (azimuth < 0f)
				{
					azimuth += 360f;
				}
				return azimuth;
			}
			// Flipped, the allowed sector runs from max round through ±180 to min; the subtraction
			// is wrapped into [0, 360).
			float allowedSpan = (float)MinPlatformAz - (float)MaxPlatformAz;
			if (allowedSpan < 0f)
			{
				allowedSpan += 360f;
			}
			// blockedSpan is the blocked span; its middle lies half of it back from max. Example: min 90,
			// max 150 gives allowedSpan 300, blockedSpan 60, result 120.
			float blockedSpan = 360f - allowedSpan;
			float blockedMiddle = (float)MaxPlatformAz - blockedSpan / 2f;
			return blockedMiddle;
		}
	}

	public WeaponFiringArc(uint id)
		: base(id)
	{
	}

	public bool CheckArc(Vector3 gameWorldDirection, Quaternion rotationOfReferenceFrame)
	{
		// Computed before the enabled check; with limitations off, the result goes unused and
		// LastGoodLocalDirection is not updated.
		Vector3 rollPitchYaw = Angles.GetRollPitchYaw(gameWorldDirection, rotationOfReferenceFrame);
		if (!LimitationsEnabled)
		{
			return true;
		}
		if (IsInFieldOfFire(rollPitchYaw))
		{
			// Only directions that pass update the remembered direction, so a rejected aim leaves
			// the last accepted one available.
			LastGoodLocalDirection = Transforms.GlobalDirectionToLocalDirection(gameWorldDirection, rotationOfReferenceFrame);
			return true;
		}
		return false;
	}

	public Vector3 GetLastGoodWorldDirection(Quaternion rotationOfReferenceFrame)
	{
		return Transforms.LocalDirectionToGlobalDirection(LastGoodLocalDirection, rotationOfReferenceFrame);
	}

	public bool IsInFieldOfFire(Vector3 rollPitchYaw)
	{
		// The y component is compared with the elevation limits and z with the azimuth limits.
		// Both bounds are inclusive, and the negated form also rejects a NaN elevation.
		if (!(rollPitchYaw.y >= (float)MinPlatformEl) || !(rollPitchYaw.y <= (float)MaxPlatformEl))
		{
			return false;
		}
		if (FlipAz)
		{
			// Flipped, a direction is allowed at or beyond either bound. Example: min 90, max 150
			// accepts 80 and 160 but rejects 120.
			return rollPitchYaw.z <= (float)MinPlatformAz || rollPitchYaw.z >= (float)MaxPlatformAz;
		}
		return rollPitchYaw.z >= (float)MinPlatformAz && rollPitchYaw.z <= (float)MaxPlatformAz;
	}

	/// <summary>
	/// Collapses a crossed pair to its midpoint; for example, min 40 and max 10 both become 25.
	/// Pairs already in order are left alone, and azimuth and elevation are handled independently.
	/// </summary>
	public void RationaliseParameters()
	{
		float midpoint = 0f;
		if ((float)MinPlatformAz > (float)MaxPlatformAz)
		{
			midpoint = ((float)MaxPlatformAz + (float)MinPlatformAz) / 2f;
			MaxPlatformAz.Us = midpoint;
			MinPlatformAz.Us = midpoint;
		}
		if ((float)MinPlatformEl > (float)MaxPlatformEl)
		{
			midpoint = ((float)MaxPlatformEl + (float)MinPlatformEl) / 2f;
			MaxPlatformEl.Us = midpoint;
			MinPlatformEl.Us = midpoint;
		}
	}

	public float DisallowedAzimuthInTurretSpace(Quaternion turretInitialRotation)
	{
		// Builds a yaw-only rotation at DisallowedAzimuth, removes the turret's initial rotation
		// from it, and reads back the yaw, which Unity's eulerAngles reports in [0, 360).
		return (Quaternion.Inverse(turretInitialRotation) * Quaternion.Euler(0f, DisallowedAzimuth, 0f)).eulerAngles.y;
	}

	/// <summary>
	/// True only for the exact full range; FlipAz is not consulted.
	/// </summary>
	public bool AzimuthNotDisallowed => (float)MinPlatformAz == -180f && (float)MaxPlatformAz == 180f;

	public void PopulateUiTable(ScreenSegmentTable constraintsTable)
	{
		// The first index selects one of four groups: 0 holds maximum elevation between blanks, 1
		// holds the two azimuth sliders around a blank, 2 holds minimum elevation between blanks,
		// and 3 holds the two toggles around a blank.
		constraintsTable.eTableOrder = ScreenSegmentTable.TableOrder.TopToBottom;
		constraintsTable.Resize(3, 4);
		constraintsTable.AddInterpretter(new Blank(0f), 0, 0);
		constraintsTable.AddInterpretter(new Blank(0f), 0, 2);
		constraintsTable.AddInterpretter(new Blank(0f), 1, 1);
		constraintsTable.AddInterpretter(new Blank(0f), 2, 0);
		constraintsTable.AddInterpretter(new Blank(0f), 2, 2);
		constraintsTable.BackgroundStyleWhereApplicable = ConsoleStyles.Instance.Styles.Segments.OptionalSegmentDarkBackground.Style;
		// Each slider writes its bound and then calls RationaliseParameters, so dragging one bound
		// past the other moves both to their midpoint. The sliders are shown only while
		// LimitationsEnabled is set.
		constraintsTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<WeaponFiringArc>(M.m<WeaponFiringArc>(-180f), M.m<WeaponFiringArc>(180f), M.m((WeaponFiringArc I) => (float)I.MinPlatformAz), M.m<WeaponFiringArc>(1f), M.m((WeaponFiringArc I) => (float)I.MaxPlatformAz), this, M.m((WeaponFiringArc I) => _locFile.Format("Option_MinimumAzimuth", "<<Min>>imum <<Az>>imuth: {0}", new object[1] { I.MinPlatformAz })), delegate(WeaponFiringArc I, float t)
		{
			I.MinPlatformAz.Us = t;
			I.RationaliseParameters();
		}, (WeaponFiringArc I, float t) => _locFile.Format("Option_MinimumAzimuth_Change", "Change the minimum azimuth {0} to {1}", new object[2] { I.MinPlatformAz, t }), M.m<WeaponFiringArc>(new ToolTip(_locFile.Get("Option_MinimumAzimuth_Change_Tip", "Limit the minimum azimuth firing arc of the weapon."), 200f)), "minaz").SetConditionalDisplayFunction(() => LimitationsEnabled), 1, 0);
		constraintsTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<WeaponFiringArc>(M.m<WeaponFiringArc>(-180f), M.m<WeaponFiringArc>(180f), M.m((WeaponFiringArc I) => (float)I.MaxPlatformAz), M.m<WeaponFiringArc>(1f), M.m((WeaponFiringArc I) => (float)I.MinPlatformAz), this, M.m((WeaponFiringArc I) => _locFile.Format("Option_MaximumAzimuth", "<<Max>>imum <<Az>>imuth: {0}", new object[1] { I.MaxPlatformAz })), delegate(WeaponFiringArc I, float t)
		{
			I.MaxPlatformAz.Us = t;
			I.RationaliseParameters();
		}, (WeaponFiringArc I, float t) => _locFile.Format("Option_MaximumAzimuth_Change", "Change the maximum azimuth {0} to {1}", new object[2] { I.MaxPlatformAz, t }), M.m<WeaponFiringArc>(new ToolTip(_locFile.Get("Option_MaximumAzimuth_Change_Tip", "Limit the maximum azimuth firing arc of the weapon."), 200f)), "maxaz").SetConditionalDisplayFunction(() => LimitationsEnabled), 1, 2);
		// Added without cell coordinates, unlike the sliders, and also hidden while limitations
		// are disabled.
		constraintsTable.AddInterpretter(new StringDisplay(M.m(_locFile.Get("Display_ElevationConstraints", "Elevation Constraints")), M.m(new ToolTip(_locFile.Get("Display_ElevationConstraints_Tip", "Configure elevation constraints"), 200f))).SetConditionalDisplayFunction(() => LimitationsEnabled));
		constraintsTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<WeaponFiringArc>(M.m<WeaponFiringArc>(-180f), M.m<WeaponFiringArc>(180f), M.m((WeaponFiringArc I) => (float)I.MinPlatformEl), M.m<WeaponFiringArc>(1f), M.m((WeaponFiringArc I) => (float)I.MaxPlatformEl), this, M.m((WeaponFiringArc I) => _locFile.Format("Option_MinimumElevation", "<<Min>>imum <<El>>evation: {0}", new object[1] { I.MinPlatformEl })), delegate(WeaponFiringArc I, float t)
		{
			I.MinPlatformEl.Us = t;
			I.RationaliseParameters();
		}, (WeaponFiringArc I, float t) => _locFile.Format("Option_MinimumElevation_Change", "Change the minimum elevation {0} to {1}", new object[2] { I.MinPlatformEl, t }), M.m<WeaponFiringArc>(new ToolTip(_locFile.Get("Option_MinimumElevation_Change_Tip", "Limit the minimum elevation firing arc of the weapon."), 200f)), "minel").SetConditionalDisplayFunction(() => LimitationsEnabled), 2, 1);
		constraintsTable.AddInterpretter(new SubjectiveFloatClampedWithBarFromMiddle<WeaponFiringArc>(M.m<WeaponFiringArc>(-180f), M.m<WeaponFiringArc>(180f), M.m((WeaponFiringArc I) => (float)I.MaxPlatformEl), M.m<WeaponFiringArc>(1f), M.m((WeaponFiringArc I) => (float)I.MinPlatformEl), this, M.m((WeaponFiringArc I) => _locFile.Format("Option_MaximumElevation", "<<Max>>imum <<El>>evation: {0}", new object[1] { I.MaxPlatformEl })), delegate(WeaponFiringArc I, float t)
		{
			I.MaxPlatformEl.Us = t;
			I.RationaliseParameters();
		}, (WeaponFiringArc I, float t) => _locFile.Format("Option_MaximumElevation_Change", "Change the maximum elevation {0} to {1}", new object[2] { I.MaxPlatformEl, t }), M.m<WeaponFiringArc>(new ToolTip(_locFile.Get("Option_MaximumElevation_Change_Tip", "Limit the maximum elevation firing arc of the weapon."), 200f)), "maxel").SetConditionalDisplayFunction(() => LimitationsEnabled), 0, 1);
		// The two toggles are not tied to LimitationsEnabled and stay visible.
		constraintsTable.AddInterpretter(SubjectiveToggle<WeaponFiringArc>.Quick(this, _locFile.Get("Toggle_FlipAzimuthConstraints", "Flip azimuth constraints"), new ToolTip(_locFile.Get("Toggle_FlipAzimuthConstraints_Tip", "Flip the azimuth constraints so that a backwards only field of view is achieved"), 200f), (WeaponFiringArc I, bool b) => I.FlipAz.Us = b, (WeaponFiringArc I) => I.FlipAz.Us), 3, 0);
		constraintsTable.AddInterpretter(new Blank(0f), 3, 1);
		constraintsTable.AddInterpretter(SubjectiveToggle<WeaponFiringArc>.Quick(this, _locFile.Get("Toggle_ParentConstructSpace", "Set the restrictions in the parent construct space"), new ToolTip(_locFile.Get("Toggle_ParentConstructSpace_Tip", "Restrictions are usually relative to the vehicle. If you want them relative to your parent turret/spinner (if you have one) then select this toggle."), 200f), (WeaponFiringArc I, bool b) => I.IsRelativeToParent.Us = b, (WeaponFiringArc I) => I.IsRelativeToParent.Us), 3, 2);
	}

	public void SetExtraInfo(IFromDisk v)
	{
		// Moves the reader to the block marked by delimiter 50 and counts its elements. The limits
		// are read only if at least six are present; otherwise the current values stay.
		v.FindDelimiterAndSpoolToIt(50);
		int elementCount = v.ElementsToDelimiterIfThereIsOneOrEndOfArrayIfNot(50);
		if (elementCount >= 6)
		{
			// Reads indices 0 to 5 within the block, each falling back to its field's default.
			MinPlatformAz.Us = v.GetNextFloat(0, -180f);
			MaxPlatformAz.Us = v.GetNextFloat(1, 180f);
			MinPlatformEl.Us = v.GetNextFloat(2, -180f);
			MaxPlatformEl.Us = v.GetNextFloat(3, 180f);
			FlipAz.Us = v.GetNextBool(4, false);
			LimitationsEnabled.Us = v.GetNextBool(5, false);
		}
	}
}
