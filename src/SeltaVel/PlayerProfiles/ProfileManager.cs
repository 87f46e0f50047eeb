using System;
using System.Collections.Generic;

namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// The player's profile: one settings module of each type, made when first asked for.
	/// </summary>
	public class ProfileManager
	{
		public static ProfileManager Instance { get; } = new ProfileManager();

		private readonly Dictionary<Type, object> _modules = new Dictionary<Type, object>();

		public T GetModule<T>() where T : new()
		{
			if (!_modules.TryGetValue(typeof(T), out object module))
				_modules[typeof(T)] = module = new T();
			return (T) module;
		}
	}
}
