// Stand-in for the Unity engine: Resources, asset loading; there are no assets, so each path gives a blank placeholder of the asked type.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly Dictionary<(string, Type), Object> _loaded = new Dictionary<(string, Type), Object>();

		/// <summary>
		/// The same placeholder for the same path and type each time: a component comes on a new GameObject, a texture is
		/// 1 by 1, another type is made by its parameterless constructor; a type with none gives null.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (_loaded.TryGetValue((path, typeof(T)), out Object found))
				return (T)found;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object made;
			if (typeof(Component).IsAssignableFrom(typeof(T)))
				made = (Object)typeof(GameObject).GetMethod(nameof(GameObject.AddComponent)).MakeGenericMethod(typeof(T)).Invoke(new GameObject(name), null);
			else if (typeof(T).IsAssignableFrom(typeof(Texture2D)))
				made = new Texture2D(1, 1);
			else if (!typeof(T).IsAbstract && typeof(T).GetConstructor(Type.EmptyTypes) != null)
				made = Activator.CreateInstance<T>();
			else
				return null;
			made.name = name;
			_loaded[(path, typeof(T))] = made;
			return (T)made;
		}
	}
}
