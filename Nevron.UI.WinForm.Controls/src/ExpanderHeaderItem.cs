/*
 * Acts as the clickable header of an NExpander. Its padding reserves room on the right for the
 * expander's image, and it takes its font from the owning expander. When a property that affects
 * layout changes, it asks the expander to lay out again. Each click flips the expander between
 * expanded and collapsed. It ignores its own layout requests and paints no content of its own.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.GraphicsCore;
using Nevron.Dom;
using Nevron.Utility;
 
namespace Nevron.UI.WinForm.Controls
{
	internal class ExpanderHeaderItem : NUIItem
	{
		#region Constructor
		internal ExpanderHeaderItem()
		{
		}
		#endregion
		#region Initialize
		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			this.AutoSizeMask = AutoSizeMask.None;
			this.Padding.All = 5;
			// Right padding is 5 plus NExpander.s_ImageSize.Width, so text stops before the image
			// space. An image 16 wide gives a right padding of 21.
			this.Padding.Right = 5 + NExpander.s_ImageSize.Width;

			this.ImageTextSpacing = 2;

			this.FocusOnMouseDown = true;
			this.Cursor = Cursors.Hand;
		}
		#endregion

		#region Layout

		
		/// <summary>
		/// Layout is driven by the owning expander through UpdateLayout, so requests raised by this
		/// item are dropped.
		/// </summary>
		public override void RequestLayout()
		{
			// NOP
		}

		#endregion

		#region On Change
		protected override void OnPropertyChanged(NPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			int propId = e.PropId;
			if (propId == 1002)
				return;
			
			// Only properties that IsLayoutProperty accepts reach the expander, and only while
			// Expander is assigned.
			if (!IsLayoutProperty(propId))
				return;
			
			if (Expander != null)
				Expander.UpdateLayout();
		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// The toggle goes from Expanded to Collapsed; any other state, including a collapse in
			// progress, goes to Expanded.
			ExpanderState state = (Expander.m_State == ExpanderState.Expanded ? ExpanderState.Collapsed : ExpanderState.Expanded);
			Expander.ApplyState(state);
		}
		#endregion

		#region Paint
		protected override void PaintContent(NPaintContext context)
		{
			// NOP
		}
		#endregion

		#region Properties
		
		public override Font Font
		{
			get
			{
				// While attached, the font always follows Expander.HeaderFont, and the setter
				// discards assigned values.
				if (Expander != null)
					return Expander.HeaderFont;

				return base.Font;
			}
			set
			{ 
				// NOP 
			}
		}

		
		public override Size MinimumSize
		{
			// The minimum is fixed at 24x24 and cannot be changed.
			get { return new Size(24, 24); }
			set { }
		}
		#endregion

		#region Fields
		internal NExpander Expander;
		#endregion
	}
}
