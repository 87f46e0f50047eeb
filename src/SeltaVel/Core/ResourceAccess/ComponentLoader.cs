// Stand-in for the game's asset loading: the prefab at a path is the engine stand-in's placeholder for it.
using UnityEngine;

namespace SeltaVel.Core.ResourceAccess
{
	/// <summary>
	/// A prefab found by its path, with the component T on it.
	/// </summary>
	public class ComponentLoader<T> where T : Component
	{
		private readonly string _path;

		public ComponentLoader(string path)
		{
			_path = path;
		}

		public GameObject Get()
		{
			return Resources.Load<T>(_path).gameObject;
		}

		public T InstantiateACopy(Vector3 position, Quaternion rotation)
		{
			return Object.Instantiate(Resources.Load<T>(_path), position, rotation);
		}
	}
}
