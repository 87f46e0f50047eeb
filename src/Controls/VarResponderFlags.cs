/*
 * Holds a ResponderFlags value, with bit toggling by XOR and an any-bit-overlap test.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Common.Controls
{
	public class VarResponderFlags : Var<ResponderFlags>
	{
		public VarResponderFlags(ResponderFlags initial) : base(initial)
		{
		}

		public void Toggle(ResponderFlags toToggle)
		{
			this.Us ^= toToggle;
		}

		public bool CheckFlag(ResponderFlags flags)
		{
			return (this.Us & flags) != 0;
		}
	}
}
