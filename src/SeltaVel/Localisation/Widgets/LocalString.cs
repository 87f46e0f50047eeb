namespace SeltaVel.Localisation.Widgets
{
	/// <summary>
	/// A text known by its key; with no translations it reads as its default text.
	/// </summary>
	public class LocalString
	{
		private readonly string _defaultText;

		public LocalString(string key, string defaultText)
		{
			_defaultText = defaultText;
		}

		public override string ToString()
		{
			return _defaultText;
		}
	}
}
