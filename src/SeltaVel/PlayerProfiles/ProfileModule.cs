namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// A module of the player's profile: its settings are held in Internal, saved under its file
	/// name.
	/// </summary>
	public abstract class ProfileModule<T> where T : new()
	{
		public T Internal { get; } = new T();

		public abstract ModuleType ModuleType { get; }

		protected abstract string FilenameAndExtension { get; }

		/// <summary>
		/// Called once the module's file has been loaded.
		/// </summary>
		public virtual void PostLoad(LoadStatus loadStatus)
		{
		}
	}
}
