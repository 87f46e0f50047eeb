using UnityEngine;

namespace SeltaVel.Core.Unity
{
	public static class GameObjects
	{
		/// <summary>
		/// The object's component of type T, added first if it has none.
		/// </summary>
		public static T EnsureComponent<T>(this GameObject gameObject) where T : Component
		{
			T component = gameObject.GetComponent<T>();
			return component != null ? component : gameObject.AddComponent<T>();
		}

		public static void SetLayer(this GameObject gameObject, Layers layer)
		{
			gameObject.layer = (int) layer;
		}
	}
}
