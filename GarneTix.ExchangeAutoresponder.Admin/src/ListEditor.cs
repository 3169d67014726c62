using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GarneTix.ExchangeAutoresponder.Admin
{
	/// <summary>
	/// Keeps a list box and a property grid on a list of items: the box names each item, the grid
	/// edits the selected one. The items are copies until the caller takes them back.
	/// </summary>
	public class ListEditor<T>
	{
		public ListEditor(ListBox list, PropertyGrid grid, Func<T, string> describe)
		{
			this.list = list;
			this.describe = describe;
			list.SelectedIndexChanged += delegate { grid.SelectedObject = list.SelectedIndex < 0 ? null : (object)Items[list.SelectedIndex]; };
			grid.PropertyValueChanged += delegate { Refresh(); };
		}

		public List<T> Items { get; private set; } = new List<T>();

		public void Show(IEnumerable<T> items)
		{
			Items = items.Select(Clone).ToList();
			Refresh();
		}

		public void Add(T item)
		{
			Items.Add(item);
			Refresh();
			list.SelectedIndex = Items.Count - 1;
		}

		public void RemoveSelected()
		{
			int index = list.SelectedIndex;
			if (index < 0)
				return;
			Items.RemoveAt(index);
			Refresh();
			list.SelectedIndex = Math.Min(index, Items.Count - 1);
		}

		private void Refresh()
		{
			int index = list.SelectedIndex;
			list.Items.Clear();
			foreach (var item in Items)
				list.Items.Add(describe(item));
			if (index < Items.Count)
				list.SelectedIndex = index;
		}

		/// <summary>
		/// A copy with the same field values; every field of the items is a value or a string.
		/// </summary>
		private static T Clone(T item)
		{
			return (T)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(item, null);
		}

		private ListBox list;
		private Func<T, string> describe;
	}
}
