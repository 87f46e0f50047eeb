namespace SeltaVel.Localisation.Runtime.FileManagers.Files
{
	public interface ILocFile
	{
		/// <summary>
		/// The text for the key; here always the default text. The flag is taken for the callers'
		/// signature.
		/// </summary>
		string Get(string key, string defaultText, bool scraped = false);

		/// <summary>
		/// The text for the key formatted with the arguments, as string.Format does.
		/// </summary>
		string Format(string key, string defaultText, params object[] args);
	}
}
