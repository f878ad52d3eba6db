using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A page of an NTabControl: a panel that fills the control while its tab is selected. Its Text
	/// and ImageIndex are shown on the tab.
	/// </summary>
	[ToolboxItem(false)]
	public class NTabPage : Panel, INUpdateable
	{
		public NTabPage()
		{
			imageIndex = -1;
		}

		/// <summary>
		/// The index of the tab's image in the tab control's image list; -1 for none.
		/// </summary>
		[DefaultValue(-1)]
		[Editor(typeof(NImageIndexEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Nevron.TabControl")]
		public int ImageIndex
		{
			get
			{
				return imageIndex;
			}
			set
			{
				if (imageIndex == value)
					return;

				imageIndex = value;
				UpdateOwner();
			}
		}

		/// <summary>
		/// Takes over the text, image index and colours of another page.
		/// </summary>
		public void UpdateFrom(object from)
		{
			NTabPage page = (NTabPage)from;
			Text = page.Text;
			ImageIndex = page.ImageIndex;
			BackColor = page.BackColor;
			ForeColor = page.ForeColor;
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			UpdateOwner();
		}

		/// <summary>
		/// Places the page in the tab control: it fills the padded area and stays hidden until its
		/// tab is selected.
		/// </summary>
		internal void InitIndent()
		{
			Dock = DockStyle.Fill;
			Visible = false;
		}

		/// <summary>
		/// The tab's text or image changed: the tab control lays its tabs out again.
		/// </summary>
		void UpdateOwner()
		{
			NTabControl owner = Parent as NTabControl;
			if (m_Tab != null && owner != null)
				owner.Init();
		}

		internal NTab m_Tab;
		internal int imageIndex;
	}

	/// <summary>
	/// The pages of an NTabControl, in the order they were added.
	/// </summary>
	public class NTabPageCollection
	{
		internal NTabPageCollection(NTabControl owner)
		{
			m_Owner = owner;
			m_Pages = new List<NTabPage>();
		}

		public int Count
		{
			get { return m_Pages.Count; }
		}

		public NTabPage this[int index]
		{
			get { return m_Pages[index]; }
		}

		/// <summary>
		/// Adds a page to the tab control; it gets its tab at the end of the strip.
		/// </summary>
		public void Add(NTabPage page)
		{
			m_Owner.Controls.Add(page);
		}

		internal void InsertPage(NTabPage page)
		{
			m_Pages.Add(page);
		}

		internal void RemovePage(NTabPage page)
		{
			m_Pages.Remove(page);
		}

		/// <summary>
		/// Hides every page but the given one.
		/// </summary>
		internal void HideAll(NTabPage except)
		{
			foreach (NTabPage page in m_Pages)
			{
				if (page != except)
					page.Visible = false;
			}
		}

		/// <summary>
		/// The tab of a page of this collection; null for any other page.
		/// </summary>
		internal NTab GetTab(NTabPage page)
		{
			return page != null && m_Pages.Contains(page) ? page.m_Tab : null;
		}

		readonly NTabControl m_Owner;
		readonly List<NTabPage> m_Pages;
	}

	/// <summary>
	/// The tab of a page in the tab strip: its owner page and its place in the strip.
	/// </summary>
	public class NTab
	{
		internal NTab(Control owner)
		{
			m_Owner = owner;
		}

		public string Text
		{
			get { return m_Owner == null ? string.Empty : m_Owner.Text; }
		}

		/// <summary>
		/// Detaches the tab from its page.
		/// </summary>
		public void Dispose()
		{
			m_Owner = null;
		}

		internal Control m_Owner;
		internal System.Drawing.Rectangle m_Bounds;
	}
}
