using System;
using System.Collections.Generic;

namespace SeltaVel.PlayerProfiles
{
	/// <summary>
	/// A set of game settings, one of each type, made at its default when first asked for.
	/// </summary>
	public class ConfigurableConstants
	{
		private readonly Dictionary<Type, GameConfigAttribute> _attributes = new Dictionary<Type, GameConfigAttribute>();

		public T GetAttribute<T>() where T : GameConfigAttribute, new()
		{
			if (!_attributes.TryGetValue(typeof(T), out GameConfigAttribute attribute))
				_attributes[typeof(T)] = attribute = new T();
			return (T) attribute;
		}
	}
}
