namespace SeltaVel.Profiling
{
	/// <summary>
	/// A set of profiles, one instance per type.
	/// </summary>
	public abstract class AbstractModule<T> where T : AbstractModule<T>, new()
	{
		public static T Instance { get; } = new T();

		public virtual void OnAdd(IProfileCollection collection)
		{
		}
	}
}
