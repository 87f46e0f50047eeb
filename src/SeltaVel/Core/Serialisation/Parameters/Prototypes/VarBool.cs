/*
 * A bool Var, saved as one byte, whose default is its initial value.
 */
namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	public class VarBool : Var<bool>
	{
		public VarBool(bool initial) : base(initial)
		{
		}
	}
}
