/*
 * A command strip hosted in a PaneHost. It learns the host from its parent and uses the host's
 * stylizer to decide design mode and to draw its background and each visible command.
 * LayoutCommands places commands leftward from the right edge and hides any that would cross the
 * left edge; it runs on resize and from UpdateCommands. Clicking the customize command goes to
 * ToolbarCustomizer. Clicking any other command checks the BandButton behind it.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System;
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	internal class CommandToolbar : NToolbar
	{
		#region Constructors

		internal CommandToolbar()
			: base()
		{
			// Size, gripper and border are switched off, so LayoutCommands alone positions
			// commands inside whatever client area the control gets.
			AutoSizeEnabled = false;
			ShowGripper = false;
			BorderEnabled = false;

			this.Cursor = Cursors.Default;
		}

		#endregion

		#region Initialization
		protected override void InitDefault()
		{
			base.InitDefault();

			// The customize command is kept in a field so OnCommandClick can tell it apart from
			// the others and ClearCommands can spare it.
			CustomizeItem = new ConfigureButtonsCommand();
			CommandItems.Add(CustomizeItem);
		}

		#endregion

		#region Layout

		protected override void UpdateAfterReset()
		{
		}

		protected internal override void UpdateAfterResize()
		{
			LayoutCommands();
		}

		#endregion

		protected override void UpdateChildControl(System.Windows.Forms.Control c)
		{
		}
		protected override void UpdateControlHosts()
		{
		}

		#region Design

		public override void Reset(bool showConfirm)
		{
		}

		internal override bool IsDesignMode
		{
			get 
			{
				if(m_Container == null || m_Container.m_Stylizer == null)
					return false;

				ISite site = m_Container.m_Stylizer.Site;
				if(site == null)
					return false;

				return site.DesignMode;
			}
		}

		#endregion

		#region Event Handling

		protected internal override void OnCommandClick(CommandEventArgs args)
		{
			NCommand c = args.m_Command;
			// A command that is already checked ignores the click, so clicking the current button
			// again does nothing.
			if(c.isChecked)
				return;

			if(c == CustomizeItem)
			{
				ToolbarCustomizer.Default.DisableCaptiosUIForControl(m_Container.m_Stylizer);
			}
			else
			{
				// Commands not backed by a BandButton are left alone.
				BandButton item = c.m_Properties.Item as BandButton;
				if(item == null)
					return;

				item.SetChecked();
			}
		}

		
		
		#endregion
		
		#region Paint
		
		// perform layout
		public override void UpdateCommands(bool measure, bool refresh)
		{
			if(IsDisposing || SuspendCount != 0)
				return;

			if(measure)
				MeasureCommands();

			LayoutCommands();
 
			if(refresh)
				this.Invalidate(true);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);

			// Null when the parent is not a PaneHost; painting and IsDesignMode then return early.
			m_Container = this.Parent as PaneHost;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if(m_Container == null || m_Container.m_Stylizer == null)
				return;

			m_Container.m_Stylizer.m_Renderer.DrawToolbarBackground(e.Graphics, this.ClientRectangle);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(m_Container == null || m_Container.m_Stylizer == null)
				return;

			Rectangle clipRectangle = e.ClipRectangle, commandRectangle;
			Graphics g = e.Graphics;
			
			int i, count = CommandItems.Count;
			NCommand c;

			for(i = 0; i < count;i++)
			{
				c = CommandItems[i];
				if(c.m_State.Visible)
				{
					commandRectangle = c.m_State.m_rCommandRect;
					// Inflated by one pixel so a command lying within a pixel of the invalidated
					// area is redrawn too.
					commandRectangle.Inflate(1, 1);
					if(commandRectangle.IntersectsWith(clipRectangle))
						m_Container.m_Stylizer.m_Renderer.DrawToolbarCommand(g, c);
				}
			}
		}

		#endregion
		
		#region Over-riden Virtual Methods
		
		internal override void CreateLayoutManager()
		{
		}
		
		internal override void InitializeControls()
		{
		}
		internal override void CreateDragDropHandler()
		{
		}
		internal override void CreateDragDropTool()
		{
		}
		
		protected override NCommandRenderer CreateRendererCore()
		{ 
			return null;
		}
		#endregion
		
		#region Private Methods
		internal void LayoutCommands()
		{
			int i, count = CommandItems.Count;
			NCommand c;

			Rectangle clientArea = this.ClientRectangle;
			Size size;
			int nRight = clientArea.Right, nTop = clientArea.Top, nLeft;

			// Commands go right to left in collection order. With a 100-pixel client and widths
			// 40, 40 and 40, the first two land at x 60 and 20; the third would start at -20, so
			// it is hidden.
			for(i = 0; i < count; i++)
			{
				c = CommandItems[i]; 
				size = c.m_State.m_rCommandRect.Size;
				nLeft = nRight - size.Width;

				if(nLeft < 0)
				{
					c.m_State.m_bHidden = true;
				}
				else
				{
					c.m_State.m_bHidden = false;
					c.m_Properties.m_bVisible = true;
					c.SetLocation(new Point(nRight - size.Width, nTop));
				}

				// The cursor moves left even past a hidden command, so once one is hidden every
				// later one is too.
				nRight -= size.Width;
			}
		}
		internal void ClearCommands()
		{
			// Removing the customize command first keeps DisposeChildren from disposing it; it is
			// then added back.
			CommandItems.Remove(CustomizeItem);
			CommandItems.DisposeChildren();
			CommandItems.Add(CustomizeItem);
		}
		#endregion

		#region Fields
		internal ConfigureButtonsCommand CustomizeItem;
		internal PaneHost m_Container;
		#endregion

		
	}
}
