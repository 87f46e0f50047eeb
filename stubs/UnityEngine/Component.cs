// Stand-in for the Unity engine: Component, a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject?.transform;

		/// <summary>A component shares its GameObject's name.</summary>
		public override string name
		{
			get => gameObject is null ? base.name : gameObject.name;
			set
			{
				if (gameObject is null)
					base.name = value;
				else
					gameObject.name = value;
			}
		}

		public T GetComponent<T>() => gameObject is null ? default : gameObject.GetComponent<T>();

		/// <summary>A field-by-field copy, not yet on a GameObject.</summary>
		internal virtual Component Clone()
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = null;
			return copy;
		}

		internal override void OnDestroyed()
		{
			gameObject?.Detach(this);
		}
	}
}
