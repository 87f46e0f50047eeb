// Stand-in for the Unity engine: Object, the base of engine objects; a destroyed object compares equal to null.
namespace UnityEngine
{
	public class Object
	{
		private string _name = "";

		public virtual string name
		{
			get => _name;
			set => _name = value;
		}

		/// <summary>Set once Destroy or DestroyImmediate has run on this object.</summary>
		public bool IsDestroyed { get; private set; }

		/// <summary>The engine destroys at the end of the frame; here it happens at once, and the delay is ignored.</summary>
		public static void Destroy(Object obj, float t)
		{
			DestroyImmediate(obj);
		}

		public static void Destroy(Object obj)
		{
			DestroyImmediate(obj);
		}

		/// <summary>Null and already destroyed objects are ignored.</summary>
		public static void DestroyImmediate(Object obj)
		{
			if (obj is null || obj.IsDestroyed)
				return;
			obj.IsDestroyed = true;
			obj.OnDestroyed();
		}

		/// <summary>
		/// A copy named "(Clone)": a GameObject is copied with its components and children, a component with its whole
		/// GameObject, anything else field by field.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source is null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.IsDestroyed = false;
				copy.name = original.name + "(Clone)";
				return (T)copy;
			}
			GameObject clone = source.Clone(parent, source.name + "(Clone)");
			return original is GameObject ? (T)(Object)clone : (T)(Object)clone.Components[source.Components.IndexOf((Component)(Object)original)];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			T clone = Instantiate(original, parent);
			Transform t = (clone as GameObject)?.transform ?? (clone as Component)?.transform;
			if (!(t is null))
			{
				t.position = position;
				t.rotation = rotation;
			}
			return clone;
		}

		/// <summary>Lets a GameObject or Component undo its links when destroyed.</summary>
		internal virtual void OnDestroyed()
		{
		}

		public static implicit operator bool(Object exists) => !(exists is null) && !exists.IsDestroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !x;
			bool yNull = !y;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) => !(x == y);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name + " (" + GetType().Name + ")";
	}
}
