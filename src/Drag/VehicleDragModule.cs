/*
 * Computes linear and angular drag on a vehicle from cached velocities and per-axis cross-section
 * data held in _calcs. SetLocalVelocities stores sanitised velocities first. FixedUpdateDrag then,
 * while holding _calcs.LOCK, sets the angular drag coefficient, combines the underwater and
 * above-water drag forces with their application points into LastDrag, and returns it. The water
 * and air coefficients come from the densities given to the constructor times configurable drag
 * factors, with skin friction at 1% of each. The static LimitDrag helpers clamp a drag vector
 * against a maximum force.
 */
using SeltaVel.Core.Help;
using SeltaVel.Core.Logger;
using SeltaVel.Core.SeaSurface;
using SeltaVel.Core.Types;
using SeltaVel.Core.UniverseRepresentation;
using SeltaVel.PlayerProfiles;
using UnityEngine;

namespace SeltaVel.Common.Drag
{
	public class VehicleDragModule
	{
		public void CleanUpOnDestroy()
		{
		}

		public void DoADragCalc(ILocalWaterLevelFinder wlArray, IThreadedGameObject gameObject)
		{
			// Uses whatever local velocity SetLocalVelocities last stored, together with the
			// current water and air coefficients.
			_calcs.DoADragCalc(wlArray, gameObject, _localVelocityVector, this.WaterDrag, this.AirDrag);
		}

		public VehicleDragModule(float waterDensity, float airDensity)
		{
			this._waterDensity = waterDensity;
			this._airDensity = airDensity;
			this._airDragFactor = ConfigurableConstantsNow.Instance.FinalConstants.GetAttribute<AirDragFactorAttribute>();
			this._waterDragFactor = ConfigurableConstantsNow.Instance.FinalConstants.GetAttribute<WaterDragFactorAttribute>();
		}

		public void SetLocalVelocities(Vector3 localVelocityVector, Vector3 localAngularVelocityVector, Vector3 globalVelocityVector)
		{
			// A NaN in any input vector resets that whole vector to zero, so later drag products
			// stay finite.
			if (localVelocityVector.HasNan())
			{
				localVelocityVector = Vector3.zero;
			}
			if (localAngularVelocityVector.HasNan())
			{
				localAngularVelocityVector = Vector3.zero;
			}
			if (globalVelocityVector.HasNan())
			{
				globalVelocityVector = Vector3.zero;
			}
			// Local velocity is capped to magnitude 300, and the stored scalar speed to 300 as
			// well. A global speed of 450 is therefore treated as 300, both in magnitude-based
			// drag and in the vertical water damping.
			float maxSpeed = 300f;
			localVelocityVector = localVelocityVector.LimitMagnitude(maxSpeed);
			this._localVelocityVector = localVelocityVector;
			this._localAngularVelocityVector = localAngularVelocityVector;
			this._velocityMagnitude = Mathf.Min(maxSpeed, globalVelocityVector.magnitude);
		}

		public Drags FixedUpdateDrag(IThreadedGameObject gameObject, Vector3 lcom, float airDensityAtCom)
		{
			this.SetDragAtFrameRate(gameObject, lcom, airDensityAtCom);
			return this.LastDrag;
		}

		private void SetDragAtFrameRate(IThreadedGameObject gameObject, Vector3 lcom, float airDensityAtCom)
		{
			lock (this._calcs.LOCK)
			{
				// The angular step must run first, because Separable3Axis copies
				// _currentAngularDrag into LastDrag. Swapping the two would publish the previous
				// frame's coefficient.
				this.DoAngularDragWithDistanceFromCom();
				this.Separable3Axis(gameObject, lcom, airDensityAtCom);
			}
		}

		private void DoAngularDragWithDistanceFromCom()
		{
			Vector3 angularVelocity = this._localAngularVelocityVector;
			// Each angular velocity component is squared and weighted by that axis's above-water
			// and underwater friction terms: z with roll, y with yaw and x with pitch.
			float angularDrag = angularVelocity.z * angularVelocity.z * (this._calcs.ZFriction.OverRollAdjusted * this.AirDragAngular + this._calcs.ZFriction.UnderRollAdjusted * this.WaterDragAngular) + angularVelocity.y * angularVelocity.y * (this._calcs.YFriction.OverYawAdjusted * this.AirDragAngular + this._calcs.YFriction.UnderYawAdjusted * this.WaterDragAngular) + angularVelocity.x * angularVelocity.x * (this._calcs.XFriction.OverPitchAdjusted * this.AirDragAngular + this._calcs.XFriction.UnderPitchAdjusted * this.WaterDragAngular);
			angularDrag *= this.AngularDragMomentCalculationCompensation;
			if (float.IsNaN(angularDrag))
			{
				AdvLogger.LogError(string.Format("Angular drag is nan, setting it to 0.5.|\nVELOCITY:{0}\nX:{1}\nY:{2}\nZ:{3}.", new object[]
				{
					angularVelocity,
					this._calcs.XFriction.DescribeForErrorLog(),
					this._calcs.YFriction.DescribeForErrorLog(),
					this._calcs.ZFriction.DescribeForErrorLog()
				}), LogOptions.LogToFiles);
				angularDrag = 0.5f;
			}
			// The compensated value is floored at 0.2. A raw sum of 0.5 becomes 0.1 after the 0.2
			// factor and is then raised to 0.2, while a sum of 5 gives 1.0. The NaN fallback of
			// 0.5 passes through unchanged.
			this._currentAngularDrag = Mathf.Max(this.AngularDragMomentCalculationCompensation, angularDrag);
		}

		private void Separable3Axis(IThreadedGameObject gameObject, Vector3 lcom, float airDensityAtCom)
		{
			Vector3 globalWaterDrag = this.GetUnderWaterComponentOfDrag(gameObject);
			Vector3 globalAirDrag = this.GetOverWaterComponentOfDrag(gameObject, airDensityAtCom);
			// Only the underwater part gets the vertical damping, and it is applied before the two
			// parts are summed and converted to local axes.
			globalWaterDrag = this.ModifyWaterGlobalDrag(globalWaterDrag);
			Vector3 globalDrag = globalWaterDrag + globalAirDrag;
			Vector3 localDragForces = gameObject.SafeGlobalDirectionToLocalDirection(globalDrag);
			Vector3 localAirDragForces = gameObject.SafeGlobalDirectionToLocalDirection(globalAirDrag);
			Vector3 xSkinFrictionCentre = this._calcs.XDrag.LocalPositionofCoDForSkinFriction;
			Vector3 ySkinFrictionCentre = this._calcs.YDrag.LocalPositionofCoDForSkinFriction;
			Vector3 zSkinFrictionCentre = this._calcs.ZDrag.LocalPositionofCoDForSkinFriction;
			// Each axis's skin-friction centre takes its own coordinate from the centre of mass,
			// keeping the other two from _calcs.
			xSkinFrictionCentre.x = lcom.x;
			ySkinFrictionCentre.y = lcom.y;
			zSkinFrictionCentre.z = lcom.z;
			float xFrictionWeighting = this._calcs.XDrag.CodSkinFrictionWeighting * this.FrictionFactor;
			float yFrictionWeighting = this._calcs.YDrag.CodSkinFrictionWeighting * this.FrictionFactor;
			float zFrictionWeighting = this._calcs.ZDrag.CodSkinFrictionWeighting * this.FrictionFactor;
			// Each axis's application point is a weighted average of its own centre of drag and
			// the skin-friction centres of the other two axes. The friction weights are scaled by
			// FrictionFactor 0.01, so they pull the point only slightly.
			Vector3 localPositionOfZDragApplication = this._calcs.ZDrag.LocalPositionOfCoD * this._calcs.ZDrag.CoDWeighting + xSkinFrictionCentre * xFrictionWeighting + ySkinFrictionCentre * yFrictionWeighting;
			Vector3 localPositionOfYDragApplication = this._calcs.YDrag.LocalPositionOfCoD * this._calcs.YDrag.CoDWeighting + xSkinFrictionCentre * xFrictionWeighting + zSkinFrictionCentre * zFrictionWeighting;
			Vector3 localPositionOfXDragApplication = this._calcs.XDrag.LocalPositionOfCoD * this._calcs.XDrag.CoDWeighting + ySkinFrictionCentre * yFrictionWeighting + zSkinFrictionCentre * zFrictionWeighting;
			// The 0.0001 floor avoids division by zero. When all weights are zero the numerator is
			// zero too, so the point becomes the local origin.
			localPositionOfZDragApplication /= Mathf.Max(0.0001f, this._calcs.ZDrag.CoDWeighting + xFrictionWeighting + yFrictionWeighting);
			localPositionOfYDragApplication /= Mathf.Max(0.0001f, this._calcs.YDrag.CoDWeighting + xFrictionWeighting + zFrictionWeighting);
			localPositionOfXDragApplication /= Mathf.Max(0.0001f, this._calcs.XDrag.CoDWeighting + yFrictionWeighting + zFrictionWeighting);
			this.LastDrag.LocalDragForces = localDragForces;
			this.LastDrag.LocalAirDragForces = localAirDragForces;
			this.LastDrag.GlobalDragForces = globalDrag;
			this.LastDrag.RigidbodyAngularDragCoefficient = this._currentAngularDrag;
			this.LastDrag.DragCrossSections = Vector3.zero;
			this.LastDrag.GlobalPositionOfZDragApplication = gameObject.SafeLocalToGlobal(localPositionOfZDragApplication);
			this.LastDrag.GlobalPositionOfYDragApplication = gameObject.SafeLocalToGlobal(localPositionOfYDragApplication);
			this.LastDrag.GlobalPositionOfXDragApplication = gameObject.SafeLocalToGlobal(localPositionOfXDragApplication);
			this.LastDrag.LocalPositionOfZDragApplication = localPositionOfZDragApplication;
			this.LastDrag.LocalPositionOfYDragApplication = localPositionOfYDragApplication;
			this.LastDrag.LocalPositionOfXDragApplication = localPositionOfXDragApplication;
		}

		public Vector3 GetUnderWaterComponentOfDrag(IThreadedGameObject gameObject)
		{
			// Per-axis coefficient is WaterDrag times the submerged cross-section plus the full
			// underwater friction area times the friction coefficient.
			float zCrossSection = this.WaterDrag * this._calcs.ZDrag.Under;
			float yCrossSection = this.WaterDrag * this._calcs.YDrag.Under;
			float xCrossSection = this.WaterDrag * this._calcs.XDrag.Under;
			zCrossSection += this._calcs.ZFriction.UnderFull * this.WaterFrictionDrag;
			yCrossSection += this._calcs.YFriction.UnderFull * this.WaterFrictionDrag;
			xCrossSection += this._calcs.XFriction.UnderFull * this.WaterFrictionDrag;
			Vector3 dragCrossSection = new Vector3(xCrossSection, yCrossSection, zCrossSection);
			return this.CrossSectionToGlobalDrag(gameObject, dragCrossSection);
		}

		private Vector3 CrossSectionToGlobalDrag(IThreadedGameObject gameObject, Vector3 dragCrossSection)
		{
			Vector3 localDrag;
			// Component mode gives each axis -v·|v|·cs, so it depends only on that axis's own
			// speed. The other mode multiplies by the capped global speed instead. With v=(3,0,4),
			// cs=(1,1,1) and speed 5, these give (-9,0,-16) and (-15,0,-20).
			if (this.UseComponentBasedVelocitySquaredEq)
			{
				localDrag = -Vector3.Scale(Vector3.Scale(this._localVelocityVector, dragCrossSection), this._localVelocityVector.Abs());
			}
			else
			{
				localDrag = -Vector3.Scale(this._localVelocityVector, dragCrossSection) * this._velocityMagnitude;
			}
			return gameObject.SafeLocalDirectionToGlobalDirection(localDrag);
		}

		public Vector3 GetOverWaterComponentOfDrag(IThreadedGameObject gameObject, float airDensityAtCom)
		{
			float zCrossSection = this.AirDrag * this._calcs.ZDrag.Over;
			float yCrossSection = this.AirDrag * this._calcs.YDrag.Over;
			float xCrossSection = this.AirDrag * this._calcs.XDrag.Over;
			zCrossSection += this._calcs.ZFriction.OverFull * this.AirFrictionDrag;
			yCrossSection += this._calcs.YFriction.OverFull * this.AirFrictionDrag;
			xCrossSection += this._calcs.XFriction.OverFull * this.AirFrictionDrag;
			float airDensityFactor = airDensityAtCom;
			// Density outside 0.1 to 1 is clamped: 1.2 acts as 1, and 0.05 as 0.1.
			airDensityFactor = Mathf.Clamp(airDensityFactor, 0.1f, 1f);
			Vector3 dragCrossSection = new Vector3(xCrossSection, yCrossSection, zCrossSection) * airDensityFactor;
			return this.CrossSectionToGlobalDrag(gameObject, dragCrossSection);
		}

		public static Vector3 LimitDrag(Vector3 drag, Vector3 maxForce)
		{
			// Only components that exceed the limit in the same sign are cut back to the limit's
			// magnitude; opposite-sign components pass unchanged. A zero limit component forces
			// that drag component to zero. For example, drag.x -8 with max.x -5 gives -5, while
			// drag.x 8 with max.x -5 stays 8.
			if ((Mathf.Abs(drag.x) > Mathf.Abs(maxForce.x) && Mathf.Sign(drag.x) == Mathf.Sign(maxForce.x)) || maxForce.x == 0f)
			{
				drag.x = Mathf.Sign(drag.x) * Mathf.Abs(maxForce.x);
			}
			if ((Mathf.Abs(drag.y) > Mathf.Abs(maxForce.y) && Mathf.Sign(drag.y) == Mathf.Sign(maxForce.y)) || maxForce.y == 0f)
			{
				drag.y = Mathf.Sign(drag.y) * Mathf.Abs(maxForce.y);
			}
			if ((Mathf.Abs(drag.z) > Mathf.Abs(maxForce.z) && Mathf.Sign(drag.z) == Mathf.Sign(maxForce.z)) || maxForce.z == 0f)
			{
				drag.z = Mathf.Sign(drag.z) * Mathf.Abs(maxForce.z);
			}
			return drag;
		}

		public static Vector3 LimitDragDotProduct(Vector3 drag, Vector3 maxForce)
		{
			float cosine = Vector3.Dot(drag.normalized, maxForce.normalized);

			// Drag that is perpendicular to or opposite the limit, or zero, is returned untouched.
			if (cosine <= 0f) return drag;

			// Dividing by the cosine makes the bound the length at which the drag's projection
			// onto maxForce equals maxForce. With a limit length of 10 and a cosine of 0.5 the
			// bound is 20, so a drag of length 30 is shortened to 20 along its own direction.
			maxForce /= cosine;
			float magnitude = drag.magnitude;
			float maxMagnitude = maxForce.magnitude;
			if (magnitude > maxMagnitude) drag = drag.normalized * maxMagnitude;
			return drag;
		}

		public Vector3 ModifyWaterGlobalDrag(Vector3 drag)
		{
			// Only upward global water drag is rescaled, by a factor Interp.TwoPointsClamped
			// derives from the capped speed; other components pass through.
			if (drag.y > 0f)
			{
				float verticalDamping = Interp.TwoPointsClamped(2f, 6f, 10f, 1f, this._velocityMagnitude);
				drag.y *= verticalDamping;
			}
			return drag;
		}

		public string GetDragString(Vector3i dirVector, bool withFriction = false)
		{
			return this._calcs.GetDragString(dirVector, this.WaterDrag, this.AirDrag, this.WaterFrictionDrag, this.AirFrictionDrag, withFriction);
		}

		public string GetAngularDragString()
		{
			return this._calcs.GetAngularDragString(this.AirDragAngular, this.WaterDragAngular, this.AngularDragMomentCalculationCompensation);
		}

		private float WaterDragAngular => 0.1f * this._waterDragFactor.Value;

		private float AirDragAngular => 0.01f * this._airDragFactor.Value;

		/// <summary>
		/// 0.5 × density × factor is the ½ρ term of the quadratic drag equation. Friction
		/// coefficients below are 1% of these.
		/// </summary>
		private float WaterDrag => 0.5f * this._waterDensity * this._waterDragFactor.Value;

		private float WaterFrictionDrag => this.WaterDrag * this.FrictionFactor;

		private float AirDrag => 0.5f * this._airDensity * this._airDragFactor.Value;

		private float AirFrictionDrag => this.AirDrag * this.FrictionFactor;

		public SkinCalcs _calcs = new SkinCalcs();

		private Vector3 _localVelocityVector;

		private Vector3 _localAngularVelocityVector;

		private float _velocityMagnitude;

		private float _currentAngularDrag;

		private readonly float AngularDragMomentCalculationCompensation = 0.2f;

		private readonly float _waterDensity;

		private readonly float _airDensity;

		private readonly float FrictionFactor = 0.01f;

		private GameConfigAttribute _airDragFactor = new AirDragFactorAttribute();

		private GameConfigAttribute _waterDragFactor = new WaterDragFactorAttribute();

		/// <summary>
		/// Selects the per-component velocity-squared form in CrossSectionToGlobalDrag; false
		/// switches to scaling by the overall speed.
		/// </summary>
		public bool UseComponentBasedVelocitySquaredEq = true;

		/// <summary>
		/// The same Drags instance is overwritten on every FixedUpdateDrag, so a caller that keeps
		/// the returned object sees later frames' values.
		/// </summary>
		public Drags LastDrag { get; private set; } = new Drags();
	}
}
