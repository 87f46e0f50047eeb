namespace SeltaVel.Localisation.Runtime.FileManagers.Files
{
	/// <summary>
	/// A localisation file without translations: the default text is the text.
	/// </summary>
	internal class DefaultTextLocFile : ILocFile
	{
		public string Get(string key, string defaultText, bool scraped = false)
		{
			return defaultText;
		}

		public string Format(string key, string defaultText, params object[] args)
		{
			return string.Format(defaultText, args);
		}
	}
}
