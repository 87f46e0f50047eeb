/*
 * Declares how a module scales its response: a clamped power scale with min and max bounds, a
 * float scale for each axis, drive and lettered control, and runs in an orientation or to a tag.
 * It also offers checks for which kinds of input it has.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Common.Controls
{
	public interface IRespondingModule : IModule
	{
		float MinPowerScale { get; }

		float MaxPowerScale { get; }

		/// <summary>
		/// MinPowerScale and MaxPowerScale are read-only, while PowerScale is a settable
		/// VarFloatClamp.
		/// </summary>
		VarFloatClamp PowerScale { get; set; }

		Var<float> YawScale { get; set; }

		Var<float> RollScale { get; set; }

		Var<float> PitchScale { get; set; }

		Var<float> ForwardScale { get; set; }

		Var<float> RightScale { get; set; }

		Var<float> UpScale { get; set; }

		Var<float> MainScale { get; set; }

		Var<float> SecondaryScale { get; set; }

		Var<float> TertiaryScale { get; set; }

		Var<float> AScale { get; set; }

		Var<float> BScale { get; set; }

		Var<float> CScale { get; set; }

		Var<float> DScale { get; set; }

		Var<float> EScale { get; set; }

		void ResetToDefault();

		/// <summary>
		/// The orientation is an OrientationsAndAxes value, covering the same axes and drives as
		/// the scales plus all and error.
		/// </summary>
		void RunInOrientation(float f, OrientationsAndAxes orientation);

		void RunToTag(float f, string tag);

		bool HasMisc();

		bool HasExtraDrive();

		bool HasAnything();

		bool HasStrafeOrHover();
	}
}
