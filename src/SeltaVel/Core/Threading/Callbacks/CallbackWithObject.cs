using SeltaVel.Core.Timing;

namespace SeltaVel.Core.Threading.Callbacks
{
	/// <summary>
	/// Applies a value to an object on the main thread; Enqueued until it has been applied.
	/// </summary>
	public abstract class CallbackWithObject<TObj, TVal>
	{
		private readonly TObj _obj;

		protected CallbackWithObject(TObj obj)
		{
			_obj = obj;
		}

		public bool Enqueued { get; private set; }

		public void Enqueue(TVal toApply)
		{
			Enqueued = true;
			GameEvents.Callbacks.DispatchToMainThread(() =>
			{
				Enqueued = false;
				ApplyTo(_obj, toApply);
			});
		}

		protected abstract void ApplyTo(TObj obj, TVal toApply);
	}
}
