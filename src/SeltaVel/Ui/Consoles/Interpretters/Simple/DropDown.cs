using System;
using System.Collections.Generic;
using SeltaVel.Ui.Layouts.DropDowns;

namespace SeltaVel.Ui.Consoles.Interpretters.Simple
{
	/// <summary>
	/// A drop-down menu showing the entry the focus holds; choosing an entry hands its value to
	/// the setter.
	/// </summary>
	public class DropDown<T, V> : Interpretter
	{
		private readonly T _focus;
		private readonly DropDownMenuAlt<V> _menu;
		private readonly Func<T, V, bool> _isSelected;
		private readonly Action<T, V> _set;

		public DropDown(T focus, DropDownMenuAlt<V> menu, Func<T, V, bool> isSelected, Action<T, V> set)
		{
			_focus = focus;
			_menu = menu;
			_isSelected = isSelected;
			_set = set;
		}

		public override void Write(TextFrame frame)
		{
			string chosen = "";
			List<string> names = new List<string>();
			foreach (DropDownMenuAltItem<V> item in _menu.Items)
			{
				names.Add(item.Name);
				if (chosen.Length == 0 && _isSelected(_focus, item.ObjectForAction))
					chosen = item.Name;
			}
			frame.Element(this, "choice", chosen, " (" + string.Join(" / ", names) + ")");
		}

		/// <summary>
		/// Chooses the entry with this name, or whose value has this name.
		/// </summary>
		public override bool Set(string value)
		{
			List<string> names = new List<string>();
			foreach (DropDownMenuAltItem<V> item in _menu.Items)
				names.Add(item.Name);
			int index = TextFrame.Match(names, value);
			if (index < 0)
			{
				names.Clear();
				foreach (DropDownMenuAltItem<V> item in _menu.Items)
					names.Add(item.ObjectForAction?.ToString());
				index = TextFrame.Match(names, value);
			}
			if (index < 0)
				return false;
			_set(_focus, _menu.Items[index].ObjectForAction);
			return true;
		}
	}
}
