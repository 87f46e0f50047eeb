using System;
using System.Collections.Generic;
using UnityEngine;

namespace SeltaVel.Core.Pooling
{
	/// <summary>
	/// One pool of each type, made on its own game object when first asked for.
	/// </summary>
	public static class Pooler
	{
		private static readonly Dictionary<Type, Component> _pools = new Dictionary<Type, Component>();

		public static T GetPool<T>() where T : Component
		{
			if (_pools.TryGetValue(typeof(T), out Component pool) && pool)
				return (T) pool;
			T made = new GameObject(typeof(T).Name).AddComponent<T>();
			_pools[typeof(T)] = made;
			return made;
		}
	}
}
