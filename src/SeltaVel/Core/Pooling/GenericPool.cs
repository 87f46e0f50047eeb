using UnityEngine;

namespace SeltaVel.Core.Pooling
{
	/// <summary>
	/// Copies of a prefab, made in advance and kept waiting under the pool's transform at its
	/// position.
	/// </summary>
	public abstract class GenericPool<T> : MonoBehaviour, IPool where T : Component
	{
		public T[] PoolArray = new T[0];

		public readonly Indexer Indexor = new Indexer();

		public int PoolSize => PoolArray.Length;

		/// <summary>
		/// The slot the indexer last gave.
		/// </summary>
		public int Index => Indexor.Index;

		public Vector3 PoolLocation => transform.position;

		public Transform PoolTransform => transform;

		public virtual void Awake()
		{
		}

		public abstract void Reset();

		public void Spawn(int count, GameObject prefab)
		{
			PoolArray = new T[count];
			Indexor.Size = count;
			for (int i = 0; i < count; i++)
				PoolArray[i] = MakeOne(prefab, i);
		}

		public T MakeOne(GameObject prefab, int index)
		{
			return Instantiate(prefab, PoolLocation, Quaternion.identity, PoolTransform).GetComponent<T>();
		}

		/// <summary>
		/// Steps through the slots of the pool in turn.
		/// </summary>
		public class Indexer
		{
			public int Index { get; private set; } = -1;

			public int Size;

			public int CycleIndex()
			{
				Index = (Index + 1) % Size;
				return Index;
			}
		}
	}
}
