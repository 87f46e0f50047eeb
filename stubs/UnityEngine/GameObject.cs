// Stand-in for the Unity engine: GameObject, a named holder of components with an active flag.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private readonly List<Component> _components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public int layer { get; set; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>Adds a new component and, as the engine does, calls its Awake method if it has one.</summary>
		public T AddComponent<T>() where T : Component
		{
			T component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			awake?.Invoke(component, null);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in _components)
				if (component is T found)
					return found;
			return default;
		}

		private void Attach(Component component)
		{
			component.gameObject = this;
			_components.Add(component);
		}

		internal void Detach(Component component)
		{
			_components.Remove(component);
		}

		/// <summary>Destroys the children and components too, and leaves the parent.</summary>
		internal override void OnDestroyed()
		{
			foreach (Transform child in new List<Transform>(transform.Children))
				DestroyImmediate(child.gameObject);
			transform.parent = null;
			foreach (Component component in new List<Component>(_components))
				DestroyImmediate(component);
		}
	}
}
