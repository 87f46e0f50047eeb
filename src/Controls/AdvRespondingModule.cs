/*
 * Turns control input into propulsion requests for named axes and for tagged custom inputs,
 * shaping each value by that axis's response-type setting. RunInOrientation picks the response
 * type and scale that belong to the orientation, filters the value through ReversalLogic, and then
 * adds it either to InstantRequest or to the inherited Request counter, depending on the Instant
 * flag. RunToTag routes the same way, but takes its type and scale from CustomInputListener.
 * SetLastDrive forwards to both counters, and ResetToDefault also resets the listener, so the
 * extra state stays in step with the base module.
 */
using System;
using SeltaVel.Common.Controls.CustomInputs;
using SeltaVel.Core.Serialisation.Parameters.Prototypes;
using SeltaVel.Core.Timing;
using SeltaVel.Core.Widgets;

namespace SeltaVel.Common.Controls
{
	public class AdvRespondingModule : RespondingModule, IAdvRespondingModule, IRespondingModule, IModule
	{
		public int Identifier { get; set; } = 0;

		public AvailablePresets Presets = AvailablePresets.None;

		/// <summary>
		/// Every axis setting starts as ResponseType.Instant. RunInOrientation tests that flag on
		/// each call to choose InstantRequest over Request, so changing a setting takes effect on
		/// the next input.
		/// </summary>
		[Variable(50U, "Yaw response type", "")]
		public VarResponseType YawResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(51U, "Roll response type", "")]
		public VarResponseType RollResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(52U, "Pitch response type", "")]
		public VarResponseType PitchResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(53U, "Forward response type", "")]
		public VarResponseType ForwardResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(54U, "Right response type", "")]
		public VarResponseType RightResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(55U, "Up response type", "")]
		public VarResponseType UpResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(56U, "Main response type", "")]
		public VarResponseType MainResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(57U, "Secondary response type", "")]
		public VarResponseType SecondaryResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(58U, "Tertiary response type", "")]
		public VarResponseType TertiaryResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(59U, "A response type", "")]
		public VarResponseType AResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(60U, "B response type", "")]
		public VarResponseType BResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(61U, "C response type", "")]
		public VarResponseType CResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(62U, "D response type", "")]
		public VarResponseType DResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(63U, "E response type", "")]
		public VarResponseType EResponseType { get; set; } = new VarResponseType(ResponseType.Instant);

		[Variable(64U, "Responder settings", "")]
		public VarResponderFlags ResponderSettings { get; set; } = new VarResponderFlags(ResponderFlags.None);

		public int spreadID;

		public Type spreadType;

		/// <summary>
		/// Kept beside the inherited Request counter. Inputs whose response type has the Instant
		/// flag are added here instead of there, and SetLastDrive advances both together.
		/// </summary>
		public PropulsionRequestCounter InstantRequest { get; } = new PropulsionRequestCounter();

		/// <summary>
		/// The base state is reset first and the listener afterwards, so the custom tag mappings
		/// that RunToTag relies on are cleared as part of the same reset.
		/// </summary>
		public override void ResetToDefault()
		{
			base.ResetToDefault();
			this.CustomInputListener.Reset();
		}

		/// <summary>
		/// Supplies the per-tag response type and scale that RunToTag uses in place of the axis
		/// settings.
		/// </summary>
		[SubPack(0U)]
		public CustomInputListenerManager CustomInputListener { get; set; } = new CustomInputListenerManager();

		public AdvRespondingModule(uint uniqueId) : base(uniqueId)
		{
		}

		public override void Configure(IControlUser B, Action<ISectorTimeStep> fnAssess)
		{
			// RunIfApplicable calls the fnAssess handler on every step, whether or not a drive
			// was latched.
			base.Configure(B, fnAssess);
		}

		public override void RunIfApplicable(ISectorTimeStep dt)
		{
			this.fnAsses(dt);
		}

		/// <summary>
		/// Any takes precedence over NonReversable and yields a non-negative magnitude times scale,
		/// e.g. val -0.5, scale 2 gives 1. With neither flag the value is just val times scale.
		/// With NonReversable only, the product passes through only when val and scale share a
		/// sign, so the result is never negative. For example, val -0.5 with scale -2 gives 1, but
		/// val -0.5 with scale 2 gives 0. A zero val always gives 0.
		/// </summary>
		private float ReversalLogic(bool nonreversable, bool any, float val, float scale)
		{
			if (any)
			{
				return Math.Abs(val) * scale;
			}
			if (!nonreversable)
			{
				return val * scale;
			}
			if (val < 0f)
			{
				return (scale < 0f) ? (val * scale) : 0f;
			}
			if (val > 0f)
			{
				return (scale > 0f) ? (val * scale) : 0f;
			}
			return 0f;
		}

		/// <summary>
		/// Each opposite direction (backwards, left, down, leftroll, leftyaw, nosedown) negates val
		/// and reuses its partner's response type and scale. One setting therefore governs both
		/// senses of an axis.
		/// </summary>
		public override void RunInOrientation(float val, OrientationsAndAxes orientation)
		{
			// The all orientation skips every scale, flag and ReversalLogic step and always lands
			// in Request, never in InstantRequest.
			if (orientation == OrientationsAndAxes.all)
			{
				this.Request.AddRequest(val, PropulsionRequestType.Standard);
				return;
			}
			if (orientation == OrientationsAndAxes.primary)
			{
				// Primary, secondary and tertiary use the Main, Secondary and Tertiary settings
				// and scales, filtered exactly like the movement axes.
				float value = this.ReversalLogic(this.MainResponseType.HasFlag(ResponseType.NonReversable), this.MainResponseType.HasFlag(ResponseType.Any), val, (float)this.MainScale);
				if (this.MainResponseType.HasFlag(ResponseType.Instant))
				{
					this.InstantRequest.AddRequest(value, PropulsionRequestType.Standard);
					return;
				}
				this.Request.AddRequest(value, PropulsionRequestType.Standard);
				return;
			}
			else
			{
				if (orientation == OrientationsAndAxes.secondary)
				{
					float value2 = this.ReversalLogic(this.SecondaryResponseType.HasFlag(ResponseType.NonReversable), this.SecondaryResponseType.HasFlag(ResponseType.Any), val, (float)this.SecondaryScale);
					if (this.SecondaryResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value2, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value2, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.tertiary)
				{
					float value3 = this.ReversalLogic(this.TertiaryResponseType.HasFlag(ResponseType.NonReversable), this.TertiaryResponseType.HasFlag(ResponseType.Any), val, (float)this.TertiaryScale);
					if (this.TertiaryResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value3, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value3, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.forwards)
				{
					float value4 = this.ReversalLogic(this.ForwardResponseType.HasFlag(ResponseType.NonReversable), this.ForwardResponseType.HasFlag(ResponseType.Any), val, (float)this.ForwardScale);
					if (this.ForwardResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value4, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value4, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.backwards)
				{
					// Negating before ReversalLogic means a NonReversable forward axis with
					// positive ForwardScale turns a backwards input of 0.8 into -0.8 and then into
					// 0. Only forward thrust survives.
					float value5 = this.ReversalLogic(this.ForwardResponseType.HasFlag(ResponseType.NonReversable), this.ForwardResponseType.HasFlag(ResponseType.Any), -val, (float)this.ForwardScale);
					if (this.ForwardResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value5, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value5, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.right)
				{
					float value6 = this.ReversalLogic(this.RightResponseType.HasFlag(ResponseType.NonReversable), this.RightResponseType.HasFlag(ResponseType.Any), val, (float)this.RightScale);
					if (this.RightResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value6, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value6, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.left)
				{
					float value7 = this.ReversalLogic(this.RightResponseType.HasFlag(ResponseType.NonReversable), this.RightResponseType.HasFlag(ResponseType.Any), -val, (float)this.RightScale);
					if (this.RightResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value7, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value7, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.up)
				{
					float value8 = this.ReversalLogic(this.UpResponseType.HasFlag(ResponseType.NonReversable), this.UpResponseType.HasFlag(ResponseType.Any), val, (float)this.UpScale);
					if (this.UpResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value8, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value8, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.down)
				{
					float value9 = this.ReversalLogic(this.UpResponseType.HasFlag(ResponseType.NonReversable), this.UpResponseType.HasFlag(ResponseType.Any), -val, (float)this.UpScale);
					if (this.UpResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value9, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value9, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.rightroll)
				{
					float value10 = this.ReversalLogic(this.RollResponseType.HasFlag(ResponseType.NonReversable), this.RollResponseType.HasFlag(ResponseType.Any), val, (float)this.RollScale);
					if (this.RollResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value10, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value10, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.leftroll)
				{
					float value11 = this.ReversalLogic(this.RollResponseType.HasFlag(ResponseType.NonReversable), this.RollResponseType.HasFlag(ResponseType.Any), -val, (float)this.RollScale);
					if (this.RollResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value11, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value11, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.rightyaw)
				{
					float value12 = this.ReversalLogic(this.YawResponseType.HasFlag(ResponseType.NonReversable), this.YawResponseType.HasFlag(ResponseType.Any), val, (float)this.YawScale);
					if (this.YawResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value12, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value12, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.leftyaw)
				{
					float value13 = this.ReversalLogic(this.YawResponseType.HasFlag(ResponseType.NonReversable), this.YawResponseType.HasFlag(ResponseType.Any), -val, (float)this.YawScale);
					if (this.YawResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value13, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value13, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.noseup)
				{
					float value14 = this.ReversalLogic(this.PitchResponseType.HasFlag(ResponseType.NonReversable), this.PitchResponseType.HasFlag(ResponseType.Any), val, (float)this.PitchScale);
					if (this.PitchResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value14, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value14, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.nosedown)
				{
					float value15 = this.ReversalLogic(this.PitchResponseType.HasFlag(ResponseType.NonReversable), this.PitchResponseType.HasFlag(ResponseType.Any), -val, (float)this.PitchScale);
					if (this.PitchResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(value15, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(value15, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.a)
				{
					// These branches skip ReversalLogic, so NonReversable and Any have no effect
					// here. The value is only multiplied by the matching scale and routed by the
					// Instant flag.
					if (this.AResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(val * (float)this.AScale, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(val * (float)this.AScale, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.b)
				{
					if (this.BResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(val * (float)this.BScale, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(val * (float)this.BScale, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.c)
				{
					if (this.CResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(val * (float)this.CScale, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(val * (float)this.CScale, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.d)
				{
					if (this.DResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(val * (float)this.DScale, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(val * (float)this.DScale, PropulsionRequestType.Standard);
					return;
				}
				else if (orientation == OrientationsAndAxes.e)
				{
					if (this.EResponseType.HasFlag(ResponseType.Instant))
					{
						this.InstantRequest.AddRequest(val * (float)this.EScale, PropulsionRequestType.Standard);
						return;
					}
					this.Request.AddRequest(val * (float)this.EScale, PropulsionRequestType.Standard);
				}
				// An orientation that matches none of the branches adds nothing to either counter.
				return;
			}
		}

		/// <summary>
		/// Unlike RunInOrientation, no ReversalLogic is applied: the value is only multiplied by
		/// the scale the listener returns for the tag.
		/// </summary>
		public override void RunToTag(float val, string tag)
		{
			ResponseType responseType;
			float scale;
			// When RunToKey returns false for the tag, the input is dropped and neither counter
			// changes.
			if (this.CustomInputListener.RunToKey(tag, out responseType, out scale))
			{
				if (responseType.HasFlag(ResponseType.Instant))
				{
					this.InstantRequest.AddRequest(val * scale, PropulsionRequestType.Standard);
					return;
				}
				this.Request.AddRequest(val * scale, PropulsionRequestType.Standard);
			}
		}

		/// <summary>
		/// True when at least one of the fourteen axis settings shares any bit with flag.
		/// ResponderSettings is not part of this check.
		/// </summary>
		public bool HasFlag(ResponseType flag)
		{
			return this.UpResponseType.HasFlag(flag) || this.RightResponseType.HasFlag(flag) || this.ForwardResponseType.HasFlag(flag) || this.YawResponseType.HasFlag(flag) || this.PitchResponseType.HasFlag(flag) || this.RollResponseType.HasFlag(flag) || this.AResponseType.HasFlag(flag) || this.BResponseType.HasFlag(flag) || this.CResponseType.HasFlag(flag) || this.DResponseType.HasFlag(flag) || this.EResponseType.HasFlag(flag) || this.MainResponseType.HasFlag(flag) || this.SecondaryResponseType.HasFlag(flag) || this.TertiaryResponseType.HasFlag(flag);
		}

		/// <summary>
		/// Negates an all-of test, so it returns true as soon as any one of the fourteen settings
		/// lacks flag. For example, thirteen settings carrying Instant and one without still
		/// returns true.
		/// </summary>
		public bool NotHasFlag(ResponseType flag)
		{
			return !(this.UpResponseType.HasFlag(flag) && this.RightResponseType.HasFlag(flag) && this.ForwardResponseType.HasFlag(flag) && this.YawResponseType.HasFlag(flag) && this.PitchResponseType.HasFlag(flag) && this.RollResponseType.HasFlag(flag) && this.AResponseType.HasFlag(flag) && this.BResponseType.HasFlag(flag) && this.CResponseType.HasFlag(flag) && this.DResponseType.HasFlag(flag) && this.EResponseType.HasFlag(flag) && this.MainResponseType.HasFlag(flag) && this.SecondaryResponseType.HasFlag(flag) && this.TertiaryResponseType.HasFlag(flag));
		}

		/// <summary>
		/// InstantRequest keeps its own last-drive record, so it has to be advanced here alongside
		/// the base counter.
		/// </summary>
		public override void SetLastDrive()
		{
			base.SetLastDrive();
			this.InstantRequest.SetLastDrive();
		}
	}
}
