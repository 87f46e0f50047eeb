using UnityEngine;

namespace SeltaVel.Ui.Layouts.DropDowns
{
	/// <summary>
	/// The entries of a drop-down menu, in menu order.
	/// </summary>
	public class DropDownMenuAlt<T>
	{
		public DropDownMenuAlt(TextAnchor alignment)
		{
			Alignment = alignment;
		}

		public TextAnchor Alignment { get; }

		public DropDownMenuAltItem<T>[] Items { get; private set; } = new DropDownMenuAltItem<T>[0];

		public void SetItems(DropDownMenuAltItem<T>[] items)
		{
			Items = items;
		}
	}
}
