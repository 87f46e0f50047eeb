using System;

namespace SeltaVel.Core.ResourceAccess
{
	/// <summary>
	/// An asset, loaded the first time it is asked for.
	/// </summary>
	public class AssetLoader<T>
	{
		private readonly Func<T> _load;

		private T _asset;

		private bool _loaded;

		public AssetLoader(Func<T> load)
		{
			_load = load;
		}

		public T Get()
		{
			if (!_loaded)
			{
				_asset = _load();
				_loaded = true;
			}

			return _asset;
		}
	}
}
