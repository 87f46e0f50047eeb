using System;

namespace SeltaVel.Core.Help
{
	/// <summary>
	/// Samples evenly spaced indices from a start offset that is drawn afresh each time, so
	/// repeated samplings together cover the whole list.
	/// </summary>
	public class StepAndOffset : ISampling
	{
		private readonly int _count;
		private readonly int _samples;
		private readonly double _step;
		private readonly double _offset;
		private int _taken;

		private StepAndOffset(int count, int samples)
		{
			_count = count;
			_samples = Math.Min(samples, count);
			_step = (double)count / _samples;
			_offset = Aux.Rnd.NextDouble() * _step;
		}

		public float Step => (float)_step;

		/// <summary>
		/// `samples` indices spread evenly over 0..count-1 (every index when count is smaller).
		/// </summary>
		public static ISampling Generate(int count, int samples) => new StepAndOffset(count, samples);

		public bool While(ref int index)
		{
			if (_taken >= _samples)
			{
				return false;
			}
			index = Math.Min(_count - 1, (int)(_offset + _taken * _step));
			_taken++;
			return true;
		}
	}
}
