using SeltaVel.Core.Timing;

namespace SeltaVel.Core.Widgets
{
	/// <summary>
	/// A moment on the game clock (GameTimer.TimeCache). Until Now is first called, Since is
	/// infinite.
	/// </summary>
	public class GameTime
	{
		private float _time = float.NegativeInfinity;

		public void Now()
		{
			_time = (float)GameTimer.Instance.TimeCache;
		}

		public float Since => (float)GameTimer.Instance.TimeCache - _time;
	}
}
