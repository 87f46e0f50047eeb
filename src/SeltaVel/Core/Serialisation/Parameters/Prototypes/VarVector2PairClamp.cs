using UnityEngine;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A lower and upper pair whose setter clamps both to Min..Max. The NoLimitMode argument is
	/// taken for the callers' signature and not used.
	/// </summary>
	public class VarVector2PairClamp : VarVector2Pair
	{
		public float Min { get; set; }

		public float Max { get; set; }

		public VarVector2PairClamp(Vector2 initial, float spacing, float min, float max, NoLimitMode noLimitMode = NoLimitMode.None)
			: base(initial, spacing)
		{
			Min = min;
			Max = max;
		}

		public override Vector2 Us
		{
			get { return base.Us; }
			set { base.Us = new Vector2(Mathf.Clamp(value.x, Min, Max), Mathf.Clamp(value.y, Min, Max)); }
		}

		/// <summary>
		/// A random value between Lower and Upper, from the seedable engine random.
		/// </summary>
		public float RndBetween
		{
			get { return Random.Range(Lower, Upper); }
		}
	}
}
