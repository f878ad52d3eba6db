/*
 * A list box of NCommandContext objects. Pressing the left button on an item and then moving more
 * than about five pixels starts a copy drag-and-drop of that item's context. Mouse down records
 * the pressed index and point and arms DragPending, mouse up clears them, and mouse move checks
 * the distance before calling DoDragDrop. Item height is kept at 22 or more, and check boxes are
 * refused. The paired renderer paints a combo-box context's hosted NComboBox to the right of the
 * text. For simple and list-box contexts it may draw an east arrow with a separator, and it
 * narrows the text rectangle to leave room for it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Utility;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Shell;
using Nevron.Dom;

namespace Nevron.UI.WinForm.Controls
{
	//////////////////////////////////////////////////////////////////////
	/// NCommandContextListBox
	/// Lists NCommandContext items that can be dragged and dropped
	//////////////////////////////////////////////////////////////////////
	internal class NCommandContextListBox : NListBox
	{
		#region Constructors
		internal NCommandContextListBox()
		{
			// Goes through the new ItemHeight property, whose minimum is 22.
			this.ItemHeight = 22;
			this.DragEnabled = true;
		}
		#endregion

		#region Functionality
		/// <summary>
		/// Returns null when l1Illl1II is null or when l1llI1lIIl lies outside 0 to Images.Count -
		/// 1; with 4 images, an index of -1 or 4 gives null.
		/// </summary>
		protected internal override Image GetImage(NListBoxItem item) 
		{
			NCommandContext context = item.TagObject as NCommandContext;

			if( context.m_Properties.l1Illl1II == null )
				return null;

			if(context.m_Properties.l1llI1lIIl < 0 ||
				context.m_Properties.l1llI1lIIl > context.m_Properties.l1Illl1II.Images.Count - 1)
				return null;

			return context.m_Properties.l1Illl1II.Images[context.m_Properties.l1llI1lIIl];
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left || !this.DragEnabled)
			{
				base.OnMouseDown (e);
				return;
			}
			Point point = new Point(e.X, e.Y);
			int index = this.IndexFromPoint(point);
			// A press on no item does not arm a drag.
			if(index == -1)
			{
				base.OnMouseDown (e);
				return;
			}

			// Records what the later mouse move needs to start the drag.
			this.PressedIndex = index;
			this.DragPending = true;
			this.PressPoint = point;

			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Releasing the button cancels a pending drag.
			this.PressedIndex = -1;
			this.DragPending = false;

			base.OnMouseUp (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if(!this.DragPending || !this.DragEnabled)
				return;

			Point point = new Point(e.X, e.Y);
			// A press at (40,30) gives the box X 35 to 44 and Y 25 to 34, because Contains
			// excludes the right and bottom edges. A move to (45,30) starts the drag.
			Rectangle drag = new Rectangle(this.PressPoint.X - 5, this.PressPoint.Y - 5, 10, 10);
			// The drag starts only once the pointer leaves that box.
			if(drag.Contains(point) )
				return;
			NCommandContext context = this.Items[this.PressedIndex].TagObject as NCommandContext;
			// DoDragDrop runs a modal loop until the drop ends, so clearing the flag first keeps
			// later moves from starting a second drag.
			this.DragPending = false;
			this.DoDragDrop(context, DragDropEffects.Copy);
		}

		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NCommandContextRenderer(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the height of an item in the NCommandContextListBox.
		/// </summary>
		/// <value>An <see cref="System.Int32"/> specifying the item's height.</value>
		[DefaultValue(22), 
        Description("Gets or sets the height of an item in the NCommandContextListBox."), 
        Category("Nevron.ListBoxes")
		]
		public new int ItemHeight
		{
			get
			{
				return base.ItemHeight;
			}
			set
			{
				// Values below 22 throw ArgumentException.
				if(value < 22)
					throw new ArgumentException("The minimum ItemHeight is 22!");
				base.ItemHeight = value;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never), BrowsableAttribute(false)]
		public new bool CheckBoxes
		{
			// Always reports false; setting any value throws.
			get
			{
				return false;
			}
			set
			{
				throw new ArgumentException("Cannot set checkboxes to a NCommandContextListBox!");
			}
		}
		#endregion Properties

		#region Fields
		/// <summary>
		/// Drag state shared by the three mouse handlers. PressedIndex and PressPoint matter only
		/// while DragPending is true.
		/// </summary>
		internal bool DragPending;
		internal bool DragEnabled;
		internal int PressedIndex;
		internal Point PressPoint;
		#endregion Fields
	}

	//////////////////////////////////////////////////////////////////////
	/// NCommandContextRenderer
	/// Renderer that draws the hosted combo boxes and the arrows of the contexts
	//////////////////////////////////////////////////////////////////////
	internal class NCommandContextRenderer : NListBoxRenderer
	{
		#region Constructors
		internal NCommandContextRenderer(NListBox list) : base(list)
		{

		}
		#endregion

		#region Overrides
		/// <summary>
		/// Draws the base item first, then adds the extras that depend on the context type.
		/// </summary>
		public override void DrawItem(Graphics g, NListBoxItem item)
		{
			base.DrawItem (g, item);

			NCommandContext context = item.TagObject as NCommandContext;

			if(context == null)
				return;

			Rectangle rect = item.ItemRect;
			switch(context.l1ll1I1I1l)
			{
				case ContextType.ComboBox:
				{
					NComboBox combo			= ((NComboBoxCommandContext)context).lI1llI1Il;
					// Copies this list's palette into the combo's list renderer so the embedded
					// combo matches the list colors.
					combo.m_List.m_Renderer.m_Palette.Copy(this.m_Palette);
					combo.m_List.m_Renderer.Update();

					combo.InteractiveBorderFlag	= true;

					NListBox list			= this.m_Parent as NListBox;
					// With ItemHeight 22, text width 60 and item width 200: 60 + 28 + 8 = 96,
					// min(96, 150) = 96. The combo then starts at Left + 97 and is 102 px wide.
					int itemHeight			= list.ItemHeight + 6;
					Size size				= NUIRenderer.MeasureText(g, context.m_Properties.m_sText, m_Parent.Font, l1II1llI1);
					size.Width				+= itemHeight + 8;
					size.Width				= Math.Min(size.Width, rect.Width - 50);
					Rectangle comboRect		= new Rectangle(rect.Left + size.Width + 1, rect.Top, rect.Width-size.Width - 2, rect.Height-1);
					// The combo's own state is saved and replaced for this paint. It shows as
					// hovered only when the item is hovered and the list contains focus.
					InteractiveState state	= combo.m_State;

					combo.m_State			= item.Hovered && this.m_Parent.ContainsFocus ? 
													InteractiveState.Hovered : 
													InteractiveState.Default;

					NPalette comboPalette	= combo.Palette;
					// The scheme is forced to Standard under the classic theme, then restored
					// together with the state after painting, so the shared combo is left as it
					// was.
					ColorScheme savedScheme = comboPalette.l1llll1I;
					if(comboPalette.IsWindowsClassicThemeEnabled)
						comboPalette.l1llll1I = ColorScheme.Standard;

					combo.PaintControl(g, comboRect, this.m_Parent.Enabled);

					comboPalette.l1llll1I	= savedScheme;
					combo.m_State			= state;
					return;
				}
				case ContextType.Simple:
				case ContextType.ListBox:
				{
					if(!this.ShouldShowArrow(context))
						return;
					// A 6 by 12 arrow is placed 12 px from the right edge and centered vertically;
					// with a 22 px item its top is Top + 5.
					Rectangle arrowRect	= new Rectangle(rect.Right-12,rect.Top+(rect.Height-12)/2, 6, 12);
					this.DrawArrow( g, arrowRect, Direction.East );

					m_Pen.Color = item.Hovered ? 
									this.m_Palette.m_ColorTable.l11Ill1II.Color : 
									this.m_Palette.m_ColorTable.l1IIl1II1.Color;
					if(!this.m_Parent.Enabled)
						m_Pen.Color = SystemColors.GrayText;
					// Separator 7 px left of the arrow, running from one pixel below the top to
					// two above the bottom.
					g.DrawLine(m_Pen, arrowRect.Left - 7, rect.Top+1, arrowRect.Left - 7, rect.Bottom - 2);
					return;
				}
			}
		}

		protected internal override void UpdateRects(Graphics g, NListBoxItem item)
		{
			base.UpdateRects (g, item);

			NCommandContext context = item.TagObject as NCommandContext;

			if(context == null)
				return;

			switch(context.l1ll1I1I1l)
			{
				case ContextType.Simple:
					// Simple contexts with no child contexts keep their full text width. Simple
					// contexts with children and all list-box contexts lose 15 px for the arrow.
					if( context.l1ll1I1I1l == ContextType.Simple && context.m_arrContexts.Count == 0 )
						return;
					this.m_TextRect.Width -= 15;
					break;
				case ContextType.ComboBox:
					break;
				case ContextType.ListBox:
					this.m_TextRect.Width -= 15;
					break;
			}
		}
		#endregion Overrides

		#region Helpers
		/// <summary>
		/// Default shows the arrow only when there are child contexts, Always shows it, and any
		/// other style hides it.
		/// </summary>
		internal bool ShouldShowArrow( NCommandContext context)
		{
			switch(context.m_Properties.l11IlIIl)
			{
				case ShowArrowStyle.Default:
					return context.m_arrContexts.Count > 0;
				case ShowArrowStyle.Always:
					return true;
				default:
					return false;
			}
		}
		#endregion Helpers
	}
}
