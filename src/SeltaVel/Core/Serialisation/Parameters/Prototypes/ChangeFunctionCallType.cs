namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// Why a change action runs: at once when it is set, or after a change of the value.
	/// </summary>
	public enum ChangeFunctionCallType
	{
		Immediate,
		Changed
	}
}
