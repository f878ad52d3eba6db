/*
 * A list box that selects every item from the first up to the one under the pointer as the mouse
 * moves, and clears all items after it. It refuses mouse activation and swallows left-button
 * presses, so clicks change neither focus nor selection. Selection changes come from mouse moves
 * only, through the clamped SelectRange and DeselectRange helpers. The two bottom-visible
 * properties probe a point just inside the lower-left corner of the display rectangle.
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
	/// DragSelectListBox
	/// List box that selects all items up to the one under the mouse
	//////////////////////////////////////////////////////////////////////
	[ToolboxItem(false),
    EditorBrowsable(EditorBrowsableState.Never),
     LicenseProvider(typeof(NLicenseProvider)),
	]
	public class DragSelectListBox : NListBox
	{
		#region Constructors
		public DragSelectListBox()
		{
			// MultiSimple lets many items stay selected at once, so the range helpers can set each
			// item on its own.
			this.SelectionMode = SelectionMode.MultiSimple;
			// The control is not selectable, so it does not take focus.
			this.SetStyle(ControlStyles.Selectable, false);
		}

		#endregion Constructors

		#region Event Handlers
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// With 5 items and the pointer on index 2, items 0 to 2 are selected and 3 to 4
			// cleared. On the last item (4), the check 4 <= 3 fails and nothing is cleared. Off
			// any item, IndexFromPoint gives -1, so SelectRange(0, -1) does nothing and every item
			// is cleared.
			int mouseIndex = IndexFromPoint(e.X, e.Y);
			this.SelectRange(0, mouseIndex);
			if(mouseIndex <= this.Items.Count - 2)
				this.DeselectRange(mouseIndex + 1, this.Items.Count - 1);
			base.OnMouseMove(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
		
		}

		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// Answering MA_NOACTIVATEANDEAT keeps the window from being activated and discards
				// the mouse message that caused it.
				case 0x21://WM_MOUSEACTIVATE
				{
					m.Result = (IntPtr)3; //MA_NOACTIVATEANDEAT					
					break;
				}
				// Left-button down never reaches the native list box, so it cannot change the
				// selection or capture the mouse.
				case 0x201://WM_LBUTTONDOWN
				{
					break;
				}
				default:
					base.WndProc(ref m);
					break;
			}
		}
		#endregion Event Handlers

		#region Helper Methods
		internal void SelectRange(int start, int end)
		{
			// Both ends are clamped to the item range, and a start past the end runs no
			// iterations. With 3 items, SelectRange(-2, 10) touches items 0 to 2.
			start = Math.Max(0, start);
			end = Math.Min(end, this.Items.Count - 1);

			// Only items whose state differs are changed, which avoids redundant SetSelected
			// calls.
			for(int i = start ; i <= end ; i++)
				if(!this.GetSelected(i))
					this.SetSelected(i, true);
		}

		internal void DeselectRange(int start, int end)
		{
			start = Math.Max(0, start);
			end = Math.Min(end, this.Items.Count - 1);

			for(int i = start ; i <= end ; i++)
				if( this.GetSelected(i) )
					this.SetSelected(i, false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gives the number of rows from TopIndex to the item at the bottom edge, or -1 when no
		/// item is there. With TopIndex 10 and item 17 at the bottom, it returns 7.
		/// </summary>
		internal int BottomVisibleOffset
		{
			get
			{
				int topIndex		= this.TopIndex;
				Rectangle rect		= this.DisplayRectangle;
				// The point sits 1 px in from the left and 2 px up from the bottom, so it falls
				// inside the last visible row.
				Point point			= new Point(rect.Left + 1, rect.Bottom - 2);
				int indexAtPoint	= this.IndexFromPoint( point );

				if(indexAtPoint == -1)
					return -1;

				int		pageNumItems = indexAtPoint - topIndex;
				return pageNumItems;
			}
		}

		internal int BottomVisibleIndex
		{
			get
			{
				Rectangle rect		= this.DisplayRectangle;
				Point point			= new Point(rect.Left + 1, rect.Bottom - 2);
				return this.IndexFromPoint( point );
			}
		}
		#endregion Properties
	}
}
