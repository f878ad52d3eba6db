using System;
using System.Collections;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NListBoxItemCollection
	/// <summary>
	/// The items of an NListBox: every item is an NListBoxItem that knows its list; any other
	/// object added is wrapped in one (a string becomes its text).
	/// </summary>
	public class NListBoxItemCollection : ListBox.ObjectCollection
	{
		public NListBoxItemCollection(NListBox owner)
			: base(owner)
		{
			m_Owner = owner;
		}

		public new NListBoxItem this[int index]
		{
			get { return (NListBoxItem)base[index]; }
			set { base[index] = Attach(value); }
		}

		public new int Add(object item)
		{
			return base.Add(Attach(item));
		}

		public new void AddRange(object[] items)
		{
			NListBoxItem[] attached = new NListBoxItem[items.Length];
			for (int i = 0; i < items.Length; i++)
				attached[i] = Attach(items[i]);
			base.AddRange(attached);
		}

		public new void Insert(int index, object item)
		{
			base.Insert(index, Attach(item));
		}

		public new void Clear()
		{
			for (int i = 0; i < Count; i++)
				this[i].m_List = null;
			base.Clear();
		}

		/// <summary>
		/// The checked items, in list order.
		/// </summary>
		public NListBoxItem[] CheckedItems
		{
			get
			{
				ArrayList list = new ArrayList();
				for (int i = 0; i < Count; i++)
				{
					if (this[i].CheckedValue)
						list.Add(this[i]);
				}
				return (NListBoxItem[])list.ToArray(typeof(NListBoxItem));
			}
		}

		private NListBoxItem Attach(object o)
		{
			NListBoxItem item = o as NListBoxItem;
			if (item == null)
				item = new NListBoxItem(o);
			item.m_List = m_Owner;
			return item;
		}

		internal readonly NListBox m_Owner;
	}
	#endregion

	#region NListBoxData
	/// <summary>
	/// The serialization data of a list box.
	/// </summary>
	[Serializable]
	public class NListBoxData : NSerializationData
	{
	}
	#endregion

	#region NComboBoxData
	/// <summary>
	/// The saved state of a combo box: its items, selected index, text, editability and drop-down
	/// width; SaveData reads them from ComboBox and LoadData writes them back.
	/// </summary>
	[Serializable]
	public class NComboBoxData : NSerializationData
	{
		public override void SaveData()
		{
			if (ComboBox == null)
				return;

			NListBoxItemCollection items = ComboBox.m_List.Items;
			m_Items = new NListBoxItem[items.Count];
			for (int i = 0; i < items.Count; i++)
				m_Items[i] = (NListBoxItem)items[i].Clone();

			m_SelectedIndex = ComboBox.m_List.SelectedIndex;
			m_Text = ComboBox.Text;
			m_Editable = ComboBox.EditableFlag;
			m_DropWidth = ComboBox.PreferredDropWidth;
		}

		public override void LoadData()
		{
			if (ComboBox == null || m_Items == null)
				return;

			ComboBox.Editable = m_Editable;
			ComboBox.PreferredDropWidth = m_DropWidth;

			NListBoxItemCollection items = ComboBox.m_List.Items;
			items.Clear();
			for (int i = 0; i < m_Items.Length; i++)
				items.Add(m_Items[i].Clone());

			if (m_SelectedIndex >= 0 && m_SelectedIndex < items.Count)
				ComboBox.m_List.SelectedIndex = m_SelectedIndex;
			if (m_Editable)
				ComboBox.Text = m_Text;
		}

		[NonSerialized]
		internal NComboBox ComboBox;

		internal NListBoxItem[] m_Items;
		internal int m_SelectedIndex;
		internal string m_Text;
		internal bool m_Editable;
		internal int m_DropWidth;
	}
	#endregion
}
