namespace SeltaVel.Core.Threading.Pools
{
	/// <summary>
	/// Lets one run in at a time.
	/// </summary>
	public class JoinedLatch
	{
		private bool _joined;

		/// <summary>
		/// Joins and returns true, unless a run has already joined.
		/// </summary>
		public bool NotJoinedThenJoin()
		{
			if (_joined) return false;
			_joined = true;
			return true;
		}

		public void Finished()
		{
			_joined = false;
		}
	}
}
