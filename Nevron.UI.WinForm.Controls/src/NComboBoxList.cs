/*
 * The drop-down list of an NComboBox. Moving the pointer moves the selection. A left-button
 * release on an item, outside its check box, ends the parent's loop and then tells the parent the
 * selection changed. Native left-button down and double-click messages are dropped, so only the
 * hover and release logic drives selection. The list is shown without activation through
 * ShowWindow with SW_SHOWNA, and refreshing it also repaints the parent combo. NComboBoxPopupList
 * differs only in its renderer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	//////////////////////////////////////////////////////////////////////
	/// NComboBoxList
	/// Owner-draw list used by the NComboBox
	//////////////////////////////////////////////////////////////////////
	[ToolboxItem(false),
	]
	public class NComboBoxList : NListBox
	{
		#region Constructors
		public NComboBoxList(NComboBox parent)
		{
			this.Dock			= DockStyle.Fill;
			this.Border.Style	= BorderStyle3D.Flat;

			// The owning combo is used by mouse-up handling, Refresh and ResetParentCurrentItem.
			m_Parent			= parent;

			this.TabStop		= false;
		}

		#endregion Constructors

		#region Protected
		/// <summary>
		/// Only the hovered item gets the item highlight rectangle.
		/// </summary>
		protected internal override bool ShouldDrawItemRect(NListBoxItem item) 
		{
			return item.Hovered;
		}

		protected override ListBox.ObjectCollection CreateItemCollection()
		{
			return base.CreateItemCollection() as NListBoxItemCollection;
		}
		#endregion

		#region Event Handlers
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			int mouseIndex = IndexFromPoint(e.X, e.Y);
            
			// A pointer over no item gives -1, and the current selection is kept.
			if(mouseIndex != -1)
				this.SelectedIndex = mouseIndex;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
            
			if(e.Button != MouseButtons.Left)
				return;
            
			Point point			= new Point(e.X, e.Y);
			int indexAtPoint	= this.IndexFromPoint( point );
			if(indexAtPoint == -1)
				return;

			// A release inside the item's check rectangle returns early, so the list stays open
			// and the parent is not notified.
			if(this.checkBoxesEnabled)
			{
				NListBoxItem item = (NListBoxItem)this.Items[indexAtPoint];
				if(this.GetCheckRect(item).Contains(point))
					return;
			}
                
			// Skips notifying a combo that is being disposed.
			if(m_Parent.IsDisposing)
				return;

			m_Parent.ExitLoop();
			m_Parent.OnSelectedIndexChanged();
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// Down and double-click messages are swallowed; the up message is passed on so
				// OnMouseUp runs.
				case 0x201:	//WM_LBUTTONDOWN
					break;
				case 0x202: //WM_LBUTTONUP
					base.WndProc(ref m);
					break;
				case 0x203: //WM_LBUTTONDBLCLK
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NComboBoxRenderer(this);
		}
		#endregion Events

		#region Public
		public override void Refresh()
		{
			// Also invalidates the parent combo and its children so the combo's display matches
			// the list.
			base.Refresh();
			if(m_Parent != null && !m_Parent.IsDisposing)
				m_Parent.Invalidate(true);
		}
		#endregion Public

		#region Methods
		/// <summary>
		/// Shows the list down on the given point
		/// </summary>
		internal void Show(Point pt)
		{
			this.Location = pt;
			// SW_SHOWNA shows the window without activating it, so the active window stays as it
			// is.
			NUser32.ShowWindow(this.Handle, 8); //SW_SHOWNA
		}

		/// <summary>
		/// Makes the list visible
		/// </summary>
		internal void Show(Rectangle r)
		{
			this.Bounds = r;
			NUser32.ShowWindow(this.Handle, 8); //SW_SHOWNA
		}
		#endregion Methods

		#region Helper methods
		/// <summary>
		/// Clears the parent's current item and repaints the parent.
		/// </summary>
		private void ResetParentCurrentItem(object sender, System.EventArgs e)
		{
			m_Parent.CurrentItem = null;
			m_Parent.Refresh();
		}
		#endregion

		#region private
		/// <summary>
		/// Exposes the protected CreateHandle and DestroyHandle to assembly code such as the combo
		/// box.
		/// </summary>
		internal void EnsureHandle( )
		{
			this.CreateHandle();
		}

		internal void ReleaseHandle( )
		{
			this.DestroyHandle();
		}
		#endregion

		#region Properties
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new NListBoxItemCollection Items
		{
			get
			{
				// Casts the base collection to the NListBoxItemCollection that
				// CreateItemCollection supplies.
				return (NListBoxItemCollection)base.Items;
			}
		}
		#endregion Properties

		#region Fields
		[NonSerialized]
		internal NComboBox m_Parent;
		#endregion Fields
	}

	//////////////////////////////////////////////////////////////////////
	/// NComboBoxPopupList
	/// NComboBoxList drawn by the NComboBoxPopupRenderer
	//////////////////////////////////////////////////////////////////////
	internal class NComboBoxPopupList : NComboBoxList
	{
		#region Constructors
		/// <summary>
		/// Popup variant that only replaces the renderer.
		/// </summary>
		internal NComboBoxPopupList(NComboBox combo) : base(combo)
		{
			
		}
		#endregion

		#region Functionality
		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NComboBoxPopupRenderer(this);
		}
		#endregion
	}
}
