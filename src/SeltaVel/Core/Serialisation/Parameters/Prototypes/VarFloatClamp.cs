using SeltaVel.Core.Help;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A float Var whose setter clamps to Min..Max while ClampMode is Clamp. Locked is a flag for
	/// its users; the setter does not look at it. The NoLimitMode argument is taken for the
	/// callers' signature and not used.
	/// </summary>
	public class VarFloatClamp : Var<float>
	{
		public float Min { get; set; }

		public float Max { get; set; }

		public ClampMode ClampMode { get; set; } = ClampMode.Clamp;

		public bool Locked { get; set; }

		public VarFloatClamp(float initial, float min, float max, NoLimitMode noLimitMode = NoLimitMode.None)
			: base(initial < min ? min : initial > max ? max : initial)
		{
			Min = min;
			Max = max;
		}

		public override float Us
		{
			get { return base.Us; }
			set
			{
				if (ClampMode == ClampMode.Clamp)
					value = value < Min ? Min : value > Max ? Max : value;
				base.Us = value;
			}
		}
	}
}
