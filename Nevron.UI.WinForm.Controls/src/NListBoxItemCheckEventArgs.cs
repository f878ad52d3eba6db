using System;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Arguments of NListBox.CheckedChanged: the item and its new check state, which the handler
	/// may change.
	/// </summary>
	public class NListBoxItemCheckEventArgs : EventArgs
	{
		public NListBoxItemCheckEventArgs(NListBoxItem item, bool check)
		{
			m_Item = item;
			m_Checked = check;
		}

		public NListBoxItem Item
		{
			get { return m_Item; }
		}

		public bool Checked
		{
			get { return m_Checked; }
			set { m_Checked = value; }
		}

		internal NListBoxItem m_Item;
		internal bool m_Checked;
	}

	public delegate void NListBoxItemCheckedEventHandler(object sender, NListBoxItemCheckEventArgs e);
}
