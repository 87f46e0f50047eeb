// Stand-in for the Unity engine: GameObject, a named holder of components with an active flag.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> Components = new List<Component>();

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
			Awake(component);
			return component;
		}

		internal static void Awake(Component component)
		{
			MethodInfo awake = component.GetType().GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			awake?.Invoke(component, null);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in Components)
				if (component is T found)
					return found;
			return default;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			Components.Add(component);
		}

		internal void Detach(Component component)
		{
			Components.Remove(component);
		}

		/// <summary>A copy with copies of the components (then woken with Awake) and of the children, under the given parent.</summary>
		internal GameObject Clone(Transform parent, string cloneName)
		{
			GameObject copy = new GameObject(cloneName) { layer = layer, activeSelf = activeSelf };
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in Components)
				if (!(component is Transform))
					copy.Attach(component.Clone());
			foreach (Transform child in transform.Children)
				child.gameObject.Clone(copy.transform, child.gameObject.name);
			foreach (Component component in copy.Components)
				Awake(component);
			return copy;
		}

		/// <summary>Destroys the children and components too, and leaves the parent.</summary>
		internal override void OnDestroyed()
		{
			foreach (Transform child in new List<Transform>(transform.Children))
				DestroyImmediate(child.gameObject);
			transform.parent = null;
			foreach (Component component in new List<Component>(Components))
				DestroyImmediate(component);
		}
	}
}
