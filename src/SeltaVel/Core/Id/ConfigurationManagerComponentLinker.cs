namespace SeltaVel.Core.Id
{
	/// <summary>
	/// Links saved component ids to the loaded configuration; the modules here only pass it on.
	/// </summary>
	public class ConfigurationManagerComponentLinker
	{
	}
}
