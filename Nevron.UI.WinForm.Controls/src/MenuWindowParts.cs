using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A borderless top-level window that shows at a screen rectangle without taking the focus
	/// (the drop-down of a combo box is put in one).
	/// </summary>
	[ToolboxItem(false)]
	internal class NPopupWindowBase : Control
	{
		internal NPopupWindowBase()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			// The window is made at once: Mono puts a child's window into its parent's only when
			// the parent has one (the combo box adds its list before showing the popup).
			CreateHandle();
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = new CreateParams();
				cp.Caption = Text;
				cp.Parent = IntPtr.Zero;
				cp.Style |= NU32.WS_POPUP;
				cp.ExStyle |= NU32.WS_EX_TOOLWINDOW | NU32.WS_EX_TOPMOST;
				return cp;
			}
		}

		/// <summary>
		/// Shows the window at a rectangle of the screen.
		/// </summary>
		internal void Show(Rectangle bounds)
		{
			Bounds = bounds;
			NUser32.ShowWindow(Handle, NUser32.SW_SHOWNOACTIVATE);
		}
	}

	/// <summary>
	/// The drop shadow of a menu window: a dark band along its right and bottom edges, offset by
	/// the shadow's depth.
	/// </summary>
	[ToolboxItem(false)]
	internal class MenuShadowWindow : NPopupWindowBase
	{
		internal MenuShadowWindow(NMenuWindow menu)
		{
			m_Menu = menu;
			BackColor = Color.FromArgb(128, 128, 128);
		}

		/// <summary>
		/// Shows the shadow next to the menu (the menu itself stays uncovered).
		/// </summary>
		internal void ShowWindow()
		{
			Rectangle bounds = m_Menu.Bounds;
			if(m_Menu.HostControl != null && m_Menu.Parent != null)
				bounds = m_Menu.Parent.RectangleToScreen(bounds);
			bounds.Offset(Depth, Depth);

			Region region = new Region(new Rectangle(0, 0, bounds.Width, bounds.Height));
			region.Exclude(new Rectangle(0, 0, bounds.Width - Depth, bounds.Height - Depth));
			Region = region;
			Show(bounds);
			// Windows Forms here does not cut a window to its region: the menu goes above its
			// shadow so the uncut part stays under it.
			m_Menu.BringToFront();
		}

		internal static int Depth
		{
			get { return NUIManager.MenuSettings.shadowDepth; }
		}
		internal NMenuWindow m_Menu;
	}

	/// <summary>
	/// The button at the top or bottom of a menu too tall for the screen: while the mouse is over
	/// it, the menu's commands scroll towards it.
	/// </summary>
	[ToolboxItem(false)]
	internal class MenuScrollButton : Control
	{
		internal MenuScrollButton(NMenuWindow menu, Direction direction)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			m_Menu = menu;
			m_Direction = direction;
			m_Timer = new Timer();
			m_Timer.Interval = 50;
			m_Timer.Tick += new EventHandler(OnTick);
		}

		internal void SetVisibility(bool visible)
		{
			Visible = visible;
			if(!visible)
				m_Timer.Stop();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			m_Timer.Start();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_Timer.Stop();
		}

		private void OnTick(object sender, EventArgs e)
		{
			if(m_Menu.IsDisposing)
			{
				m_Timer.Stop();
				return;
			}
			// Scrolling up moves the commands down, and the other way round.
			m_Menu.ScrollCommands(m_Direction == Direction.Up ? Step : -Step);
			m_Menu.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			using(SolidBrush brush = new SolidBrush(m_Menu.BackColor))
				e.Graphics.FillRectangle(brush, r);
			Rectangle arrow = new Rectangle(r.X + (r.Width - 8) / 2, r.Y + (r.Height - 4) / 2, 8, 4);
			using(SolidBrush brush = new SolidBrush(m_Menu.ForeColor))
				NUIRenderer.DrawArrow(e.Graphics, brush, arrow, m_Direction);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
				m_Timer.Dispose();
			base.Dispose(disposing);
		}

		internal const int Step = 8;
		internal NMenuWindow m_Menu;
		internal Direction m_Direction;
		internal Timer m_Timer;
	}
}
