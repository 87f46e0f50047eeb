using SeltaVel.Core.Timing;

namespace SeltaVel.Core.Widgets
{
	/// <summary>
	/// A moment on the real-time clock (GameTimer.RealTimeSinceStartUpCache). Until Now is first
	/// called, Since is infinite.
	/// </summary>
	public class RealTime
	{
		private float _time = float.NegativeInfinity;

		public void Now()
		{
			_time = (float)GameTimer.Instance.RealTimeSinceStartUpCache;
		}

		public float Since => (float)GameTimer.Instance.RealTimeSinceStartUpCache - _time;
	}
}
