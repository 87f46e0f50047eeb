using UnityEngine;

namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// A lower and upper value held as one Vector2 (x lower, y upper).
	/// </summary>
	public class VarVector2Pair : Var<Vector2>
	{
		/// <summary>
		/// The spacing argument is taken for the callers' signature and not used.
		/// </summary>
		public VarVector2Pair(Vector2 initial, float spacing) : base(initial)
		{
		}

		public float Lower
		{
			get { return Us.x; }
			set { Us = new Vector2(value, Us.y); }
		}

		public float Upper
		{
			get { return Us.y; }
			set { Us = new Vector2(Us.x, value); }
		}
	}
}
