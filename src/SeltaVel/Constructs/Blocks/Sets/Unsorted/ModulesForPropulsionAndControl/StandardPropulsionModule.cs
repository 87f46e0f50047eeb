/*
 * Adds force data to a governed control module: a nominal maximum force, scaling by block
 * placement and PowerScale, and whether the module needs engine power. ConfigurePropulsion sets up
 * the base module with the owning block, whose forward direction and offset from the centre of
 * mass feed LocalMaxForceVector and ToThruster. ToThruster takes a snapshot of the module for
 * thrust balancing. GetInteractionMessage adds tooltip bars when placement or power scaling lowers
 * output.
 */
using SeltaVel.Common.Controls;
using SeltaVel.Common.Controls.AdvStimulii;
using SeltaVel.Common.Controls.Thrusters;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SeltaVel.Localisation;
using SeltaVel.Localisation.Runtime.FileManagers.Files;
using SeltaVel.Ui.Tips;
using UnityEngine;

namespace SeltaVel.Constructs.Blocks.Sets.Unsorted.ModulesForPropulsionAndControl
{
	public class StandardPropulsionModule : AdvRespondingModuleVariableGoverner, IPropulsionModule
	{
		public static ILocFile _locFile;

		static StandardPropulsionModule()
		{
			// The localisation file is loaded once per type, on first use of the class.
			_locFile = Loc.GetFile("Common_Controls_StandardPropulsionModule");
		}

		public AdvStimuliiModule OptionalControlModule { get; set; }

		public PropulsionBlockType Type { get; private set; }

		/// <summary>
		/// Forward direction times nominal force. Neither PlacementForceFraction nor PowerScale is
		/// applied here.
		/// </summary>
		public Vector3 LocalMaxForceVector => User.LocalPropulsionForwards * NominalMaxForce;

		public float NominalMaxForce { get; set; }

		public string Name { get; set; } = "Propulsion Unit";

		public float PlacementForceFraction { get; set; } = 1f;

		public bool NeedsPower { get; set; } = true;

		public bool AllowNegative { get; set; } = false;

		public bool AllowBalancingOfThrust { get; set; } = true;

		public float DirectForceFraction { get; set; } = 1f;

		public bool IsPidAllowed { get; set; }

		public float RequestScaled => Request.LastDrive * (float)PowerScale;

		public StandardPropulsionModule(uint uniqueId) : base(uniqueId)
		{
		}

		public void ConfigurePropulsion(IControlUser B, PropulsionBlockType type, System.Action<ISectorTimeStep, float> fnRun,
			float nominalMaxForce, float initial, float min, float max, float maxChangePerSecond)
		{
			// The base configuration runs first, then type and force are stored.
			ConfigureAdvanced(B, fnRun, initial, min, max, maxChangePerSecond);
			Type = type;
			NominalMaxForce = nominalMaxForce;
		}

		public float GetValueForNoiseLevel(float enginePowerFraction)
		{
			// A module that needs power has its control value scaled by the engine power fraction,
			// for example 0.8 × 0.5 = 0.4. Otherwise the fraction is ignored.
			var controlValueNow = ControlValueNow;
			if (NeedsPower)
			{
				return controlValueNow * enginePowerFraction;
			}

			return controlValueNow;
		}

		public float GetForceToApplyAssumingFullPower()
		{
			// For example, 1000 × 0.5 placement × 0.8 power scale gives 400.
			return NominalMaxForce * PlacementForceFraction * (float)PowerScale;
		}

		public Thruster ToThruster()
		{
			// The thruster's force includes the placement fraction but not PowerScale.
			return new Thruster(User.GetPositionRelativeToCentreOfMass(), LocalMaxForceVector * PlacementForceFraction,
				this)
			{
				AllowNegative = AllowNegative
			};
		}

		public void GetInteractionMessage(ProTip tip)
		{
			// Each bar is added only when its factor is below 1.
			if (PlacementForceFraction < 1f)
			{
				tip.Add(Position.Right,
					ProTipSegment_BarWithTextOnIt.FormatToPercent(500,
						_locFile.Get("Tip_ForceOutputIsScaled",
							"Due to placement of the block the force output is scaled to {0}%"),
						PlacementForceFraction));
			}

			if ((float)PowerScale < 1f)
			{
				tip.Add(Position.Right,
					ProTipSegment_BarWithTextOnIt.FormatToPercent(400,
						_locFile.Get("Tip_OutputScaled", "Output scaled to {0}%"), (float)PowerScale));
			}
		}
	}
}
