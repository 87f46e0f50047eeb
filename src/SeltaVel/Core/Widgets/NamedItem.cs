/*
 * Pairs an item with a name, both fixed once constructed.
 */
namespace SeltaVel.Core.Widgets
{
	public class NamedItem<T>
	{
		public string Name { get; }

		public T Item { get; }

		public NamedItem(string name, T item)
		{
			Name = name;
			Item = item;
		}
	}
}
