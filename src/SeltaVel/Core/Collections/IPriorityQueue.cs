/*
 * Queue contract: Peek and Pop hand the item out and report whether they succeeded.
 */
namespace SeltaVel.Core.Collections
{
	public interface IPriorityQueue<T>
	{
		void Insert(T item);

		bool Peek(out T item);

		bool Pop(out T item);

		void Clear();
	}
}
