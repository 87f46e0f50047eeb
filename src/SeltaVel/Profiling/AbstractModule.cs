namespace SeltaVel.Profiling
{
	/// <summary>
	/// A set of profiles, one instance per type.
	/// </summary>
	public abstract class AbstractModule<T> where T : AbstractModule<T>, new()
	{
		public static T Instance { get; } = Added(new T());

		/// <summary>
		/// Each set registers its profiles as it is made; there is no collection to hold them.
		/// </summary>
		private static T Added(T module)
		{
			module.OnAdd(null);
			return module;
		}

		public virtual void OnAdd(IProfileCollection collection)
		{
		}
	}
}
