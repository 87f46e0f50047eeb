namespace SeltaVel.Core.ObjectPooling.Concurrency.Simple
{
	/// <summary>
	/// An object that can be handed back for reuse when it is finished with.
	/// </summary>
	public abstract class Recyclable
	{
		/// <summary>
		/// Objects made with new belong to no pool, so nothing takes them back.
		/// </summary>
		public ObjectUsage TryRelease()
		{
			return ObjectUsage.NotPooled;
		}
	}
}
