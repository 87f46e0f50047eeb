namespace SeltaVel.Core.Help
{
	/// <summary>
	/// A walk over a sample of a list's indices; Step is how many list entries each sample
	/// stands for.
	/// </summary>
	public interface ISampling
	{
		float Step { get; }

		/// <summary>
		/// Puts the next sampled index in index and returns true, or returns false when done.
		/// </summary>
		bool While(ref int index);
	}
}
