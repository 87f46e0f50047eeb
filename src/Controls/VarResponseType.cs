/*
 * Holds a ResponseType value; HasFlag is true when any requested bit is set.
 */
using SeltaVel.Core.Serialisation.Parameters.Prototypes;

namespace SeltaVel.Common.Controls
{
	public class VarResponseType : Var<ResponseType>
	{
		public VarResponseType(ResponseType initial) : base(initial)
		{
		}

		public bool HasFlag(ResponseType flags)
		{
			return (this.Us & flags) != 0;
		}
	}
}
