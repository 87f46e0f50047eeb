using SeltaVel.Localisation.Runtime.FileManagers.Files;

namespace SeltaVel.Localisation
{
	/// <summary>
	/// Hands out localisation files. There are no translations here: every file gives back the
	/// default text it is asked with.
	/// </summary>
	public static class Loc
	{
		public static ILocFile GetFile(string name)
		{
			return new DefaultTextLocFile();
		}
	}
}
