namespace SeltaVel.Core.JsonPlus
{
	/// <summary>
	/// The serialiser that the host hands to the module persistence hooks; the modules here only
	/// pass it on.
	/// </summary>
	public class MiscDataSerialisation
	{
	}
}
