namespace SeltaVel.Core.Serialisation.Parameters.Prototypes
{
	/// <summary>
	/// What the savers need of a Var or VarList: its bytes, and a reset to its default.
	/// </summary>
	internal interface ISavedVar
	{
		byte[] ToBytes();

		void FromBytes(byte[] bytes);

		void ResetToDefault();
	}
}
