/*
 * Lays out and paints the commands hosted on toolbars and menu bars. NToolbarRenderer places each
 * command's image and text inside the command's full rectangle according to the parent's current
 * layout, and GetTextRect positions text relative to the rectangle from GetImageRect. It also
 * paints drop-down arrows with hovered and pushed edges, and the parent background and border,
 * handing off to the base renderer when an XP theme is enabled. MenuBarRenderer builds on it: it
 * centers text, paints a see-through background with caption and gripper when docked, and draws no
 * border.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NToolbarRenderer
	/// <summary>
	/// Summary description for NToolbarRenderer.
	/// </summary>
	public class NToolbarRenderer : NCommandRenderer
	{
		#region Constructors and Destructors
		public NToolbarRenderer(NCommandParent parent) : base(parent)
		{
			
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Image-only commands get no text area. Text is centered in the space the image and drop
		/// arrow leave free, across or down the command depending on the layout.
		/// </summary>
		protected internal override Rectangle GetTextRect(NCommand comm)
		{
			if(comm.m_State.m_CurrStyle == CommandStyle.Image)
				return Rectangle.Empty;
			
			Rectangle imgrect = GetImageRect(comm);
			Rectangle firrEctangle = comm.m_State.m_fullRectangle;
			bool hasarrow = comm.HasDropArrow();
			int arw = hasarrow ? m_Parent.m_iArrowWidth : 0;
			// With no image, the empty rectangle is moved to the command's top-left corner with
			// zero size, so its Right and Bottom equal the command's Left and Top and the
			// centering below measures from the command's edge.
			if(imgrect == Rectangle.Empty)
			{
				imgrect.X = comm.m_State.m_fullRectangle.Left;
				imgrect.Y = comm.m_State.m_fullRectangle.Top;
			}
				
			int x = 0;
			int y = 0;
			int width = 0;
			int height = 0;

			Size size = comm.m_State.m_TextSize;

			// A layout not listed here leaves every value at zero and yields a zero-size rectangle
			// at the origin.
			switch(m_Parent.CurrentLayout)
			{
				case CommandLayout.HorizontalSingleRow:
				case CommandLayout.HorizontalWrapping:
				case CommandLayout.VerticalMaxWidth:
					// Example: full rectangle right 100, image right 20, text width 40, arrow 10
					// gives x = 20 + (100 - 40 - 20 - 10) / 2 = 35.
					x = imgrect.Right + (firrEctangle.Right - size.Width - imgrect.Right - arw) / 2;
					y = comm.m_State.m_fullRectangle.Top;
					width = size.Width;
					height = comm.m_State.m_fullRectangle.Height;
					break;
				case CommandLayout.VerticalSingleColumn:
				case CommandLayout.VerticalWrapping:
					// In vertical layouts the measured text width is used as the vertical extent
					// and the height below, and the rectangle starts two pixels left of the
					// command.
					Rectangle fullRect = comm.m_State.m_fullRectangle;
					x = fullRect.Left - 2;
					y = imgrect.Bottom + (firrEctangle.Bottom - size.Width - imgrect.Bottom) / 2;
					width = comm.m_State.m_fullRectangle.Width;
					if(hasarrow)
						width -= m_Parent.m_iArrowWidth;
					height = size.Width;
					break;
			}
			
			
			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// Text-only commands, and commands with no image, get Rectangle.Empty, which GetTextRect
		/// checks for. The returned size is always the parent's ImageSizeValue, whatever the actual
		/// image's size.
		/// </summary>
		protected internal override Rectangle GetImageRect(NCommand comm)
		{
            Image img = comm.GetImage(); 
			if(comm.m_State.m_CurrStyle == CommandStyle.Text || img == null)
				return Rectangle.Empty;
	
			// The cell reserved for the image is the parent's minimum command size, widened to the
			// image size plus a 2-pixel margin on each side.
			Size innsize = m_Parent.MinimumCommandSize;
			Size imgsize = m_Parent.ImageSizeValue;
			innsize.Width = Math.Max(innsize.Width, imgsize.Width + 4);
			innsize.Height = Math.Max(innsize.Height, imgsize.Height + 4);
	
			Rectangle fullrect = comm.m_State.m_fullRectangle;
			
			int offsetX = 0;
			int offsetY = 0;
			bool hasarrow = comm.HasDropArrow();
			int arw = hasarrow ? m_Parent.m_iArrowWidth : 0;
			switch(m_Parent.CurrentLayout)
			{
				case CommandLayout.HorizontalSingleRow:
				case CommandLayout.HorizontalWrapping:
				case CommandLayout.VerticalMaxWidth:
					// Example: a 22x22 minimum with a 16x16 image keeps a 22-wide cell, so offsetX
					// = (22 - 16) / 2 + 1 = 4, and the image is centered vertically over the whole
					// command height.
					offsetX = (innsize.Width - imgsize.Width) / 2 +	1;
					offsetY = (fullrect.Height - imgsize.Height) / 2;
					break;
				case CommandLayout.VerticalSingleColumn:
				case CommandLayout.VerticalWrapping:
					// In vertical layouts the image is centered across the command's width minus
					// any arrow, and placed within the cell vertically.
					offsetX = (fullrect.Width - imgsize.Width - arw) / 2;
					offsetY = (innsize.Height - imgsize.Height) / 2 +	1;
					break;
			}

			int x = comm.m_State.m_fullRectangle.Left + offsetX;
			int y = comm.m_State.m_fullRectangle.Top + offsetY;
			return new Rectangle(new Point(x, y), imgsize);
		}
		
		public override void DrawArrow(NCommand comm, Graphics g)
		{
			// The string format is a shared field that other drawing code can change, so the
			// vertical-direction flag is cleared before the arrow is drawn.
			lStringFormat.FormatFlags &= ~StringFormatFlags.DirectionVertical;

			Rectangle rect1 = m_Parent.GetArrowRect(comm);
			Rectangle innEctangle = rect1;
			innEctangle.Inflate(-1, -1);

			bool fill = false;
			
			// fill marks that a separator edge should be drawn at the end. The push background is
			// painted only for a hovered arrow while the parent's timer runs. BackgroundActivated
			// mode with m_XPFillPushedArrow turns the edge off.
			switch(comm.m_State.m_State)
			{
				case CommandState.Hovered:
					if(m_Parent.m_Timer.Enabled)
						FillPush(g, innEctangle, 0);
					fill = true;
					if((m_Palette.m_ToolbarMode == ToolbarMode.BackgroundActivated) && 
						m_Palette.m_XPFillPushedArrow == true) 
					{
						fill = false;
					}
					break;
				case CommandState.Pushed:
					fill = true;
					if((m_Palette.m_ToolbarMode == ToolbarMode.BackgroundActivated) && 
						m_Palette.m_XPFillPushedArrow == true) 
					{
						fill = false;
					}
					break;
			}

			switch(m_Parent.CurrentLayout)
			{
				// Example: a 14-wide arrow rectangle shrinks to 10, the arrow is 6 wide (3/5),
				// offset 2, kept even, and drawn 6x12 pointing right.
				case CommandLayout.VerticalMaxWidth:
					Rectangle lRectangle = rect1;
					lRectangle.Inflate(-2, 0);
					float lWidth = lRectangle.Width;
					float lHeight = lRectangle.Height;
					float lArrowWidth = 3.0f * lWidth / 5;
					int lX = (int)Math.Round((lWidth - lArrowWidth) / 2);
					int lY = (int)Math.Round((lHeight - 2 * lArrowWidth) / 2);;
					lRectangle.X += lX;
					lRectangle.Y += lY;
					int lArrowSize = (int)Math.Round(lArrowWidth);
					if(lArrowSize % 2 != 0)
						lArrowSize --;
					lRectangle.Width = lArrowSize;
					lRectangle.Height = 2 * lArrowSize;
					NUIRenderer.DrawArrow(g, lRectangle,  Direction.Right, m_Brush.Color, true);
					break;
				default:
					g.DrawString("6", lfDropDown, m_Brush, rect1, lStringFormat);
					break;
			}
			
	
			// The separator edge is skipped for commands that always drop down, since their whole
			// button opens the menu.
			if((!fill) ||(comm.m_Properties.m_DropDownBehaviour == DropDownBehaviour.AlwaysDropDown))
				return;
			
			// In BackgroundActivated mode a two-pixel edge is drawn, light then dark when pushed
			// and dark then light otherwise. Other modes draw one line with the pen's current
			// color.
			if(m_Palette.m_ToolbarMode == ToolbarMode.BackgroundActivated)
			{
				if(comm.m_State.m_State == CommandState.Pushed)
				{
					m_Pen.Color = NColorHelper.LightLight(m_Palette.m_ColorTable.m_Control.Color);
					g.DrawLine(m_Pen, rect1.Left, rect1.Top, rect1.Left, rect1.Bottom - 2);
			
					m_Pen.Color = NColorHelper.Dark(m_Palette.m_ColorTable.m_Control.Color);
					g.DrawLine(m_Pen, rect1.Left + 1, rect1.Top, rect1.Left + 1, rect1.Bottom - 2);
				}
				else
				{
					m_Pen.Color = NColorHelper.Dark(m_Palette.m_ColorTable.m_Control.Color);
					g.DrawLine(m_Pen, rect1.Left, rect1.Top, rect1.Left, rect1.Bottom - 2);
			
					m_Pen.Color = m_Palette.m_ColorTable.m_Control.LightLight;
					g.DrawLine(m_Pen, rect1.Left + 1, rect1.Top, rect1.Left + 1, rect1.Bottom - 2);
				}
				return;
			}
			g.DrawLine(m_Pen, rect1.Left, rect1.Top + 1, rect1.Left, rect1.Bottom - 2);
		}
	
		protected internal override void DrawParentBackground(Graphics g)
		{
            if(m_Palette.IsXPThemeEnabled)
            {
				base.DrawParentBackground(g);
				return;
            }
            // Different for horizontal wrapping toolbars hosted in a floating form (not docked toolbars)
			bool ishwcb = m_Parent.Parent is ToolbarHostForm;
			bool usehwstyle = ((m_Parent.CurrentLayout == CommandLayout.HorizontalWrapping) && ishwcb);
			if((!usehwstyle) || m_Parent.m_Layout.m_cPanel.m_VisualsPool.Count == 0)
			{
				base.DrawParentBackground (g);
				return;
			}
			
			Size lSize = m_Parent.Size;
			for(int i = 0 ;i < m_Parent.m_Layout.m_cPanel.m_VisualsPool.Count; i++)
			{
				MenuLayoutItem row = m_Parent.m_Layout.m_cPanel.m_VisualsPool[i] as MenuLayoutItem;
				Rectangle rowRect = new Rectangle(0, row.m_Location.Y, lSize.Width, row.m_Size.Height);
				// Each row is filled at least 1x1. The gradient brush is one pixel larger on every
				// side, so the gradient runs slightly past the filled row.
				rowRect.Width = Math.Max(rowRect.Width, 1);
				rowRect.Height = Math.Max(rowRect.Height, 1);
				
				Rectangle rectangle = rowRect;
				rectangle.Inflate(1, 1);
				LinearGradientBrush brush = new LinearGradientBrush(rectangle, m_Palette.m_ColorTable.m_ControlLightLight.Color, m_Palette.m_ColorTable.m_ControlDark.Color, LinearGradientMode.Vertical);
				brush.Blend = m_Blend;
				
				g.FillRectangle(brush, rowRect);
				brush.Dispose();
			}
			// Highlight lines go at y = 1 and just below the caption (1 + ContentHeight when a
			// caption is shown), and a dark line at the bottom edge.
			int lWidth = 1;
			if(m_Parent.ShowCaption)
				lWidth += m_Parent.ContentHeight;
			
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlLightLight.Color;
			g.DrawLine(m_Pen, 0, lWidth, m_Parent.Width, lWidth);
			g.DrawLine(m_Pen, 0, 1, m_Parent.Width, 1);

			m_Pen.Color = m_Palette.m_ColorTable.m_ControlDark.Color;
			g.DrawLine(m_Pen, 0, m_Parent.Height - 1, m_Parent.Width, m_Parent.Height - 1);
		}
	
		protected internal override void DrawParentBorder(Graphics g)
		{
            if(m_Palette.IsXPThemeEnabled)
				return;
			// A non-NToolbar parent makes toolbar null, so the check below fails and the base
			// border is drawn. Floating docking toolbars (DockStyle.None) get no border.
			NToolbar toolbar =  m_Parent as NToolbar;
			
			if((toolbar is NDockingToolbar) && ((NDockingToolbar)toolbar).m_DockStyle == DockStyle.None)
				return;
			
			base.DrawParentBorder (g);
		}
		#endregion
	}
	#endregion

	#region MenuBarRenderer
	/// <summary>
	/// Summary description for MenuBarRenderer.
	/// </summary>
	internal class MenuBarRenderer : NToolbarRenderer
	{
		#region Constructors and Destructors
		internal MenuBarRenderer(NCommandParent parent) : base(parent)
		{
			lStringFormat.Alignment = StringAlignment.Center;
		}
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Runs after the base update so that this centering overrides the alignment the base sets.
		/// </summary>
		protected internal override void UpdateStringFormat()
		{
			base.UpdateStringFormat ();
			lStringFormat.LineAlignment = StringAlignment.Center;
			lStringFormat.Alignment = StringAlignment.Center;
		}
		protected internal override void DrawParentBackground(Graphics g)
		{
			NMenuBar menu = m_Parent as NMenuBar;
			Rectangle rect = menu.ClientRectangle;

			// A floating menu bar is painted like a toolbar. A docked one lets its container's
			// background show through and then adds the caption and gripper.
			if(menu.m_DockStyle == DockStyle.None)
			{
				base.DrawParentBackground (g);
				return;
			}

			NUIRenderer.DrawTransparentBackground(g, menu.Parent, menu, rect);
			
			if(m_Parent.ShowCaption)
				DrawCaption(g);

			rect = GetGripperRect();
			
			if(m_Parent.ShowGripper)
				DrawGripper(g, rect); 
		}
	
		protected internal override void DrawParentBorder(Graphics g)
		{
			return;	
		}
		#endregion 
	}
	#endregion	
}
