/*
 * Shows a borderless topmost popup holding a title item and a body item near the mouse pointer,
 * painted with colors from the target control's palette when it provides one, else from
 * NUIManager. SetTooltip records the target and arms a 500 ms one-shot timer whose tick shows the
 * popup unless a mouse button is down. Show then checks the pointer is still inside the target,
 * sizes and places the window, clips it to a rounded region, lays out the items, shows it without
 * activation and hooks the mouse. RemoveTooltip hides it, unhooks and stops both timers, at once
 * or after the 150 ms HideTimer, and after Dispose every entry point returns early.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Nevron.Utility;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
	#region TooltipControl

	internal class TooltipControl : Control
	{
		#region Fields

		internal NTooltip Tooltip;

		internal NUIItem TitleItem, BodyItem;

		/// <summary>
		/// WinForms timers, so both ticks run on the UI thread; each is used one-shot, stopped in
		/// or right after its handler.
		/// </summary>
		internal Timer m_Timer, HideTimer;

		internal bool IsShown, WasDisposed;

		internal TooltipMouseHook MouseHook;

		internal Control m_Parent;

		/// <summary>
		/// Selects what OnTimer does when it fires; SetTooltip sets it to Show.
		/// </summary>
		internal TooltipState State;

		/// <summary>
		/// Static, so every tooltip instance shares it: Show sets it while placing the window, and
		/// the next background paint or RemoveTooltip clears it.
		/// </summary>
		internal static bool IsPositioning;

		#endregion

		#region Constructors

		internal TooltipControl(NTooltip tooltip)
		{
			Tooltip				= tooltip;

			m_Timer				= new Timer();

			m_Timer.Interval	= 500;
			m_Timer.Tick		+= new EventHandler(OnTimer);

			HideTimer = new Timer();
			HideTimer.Interval	= 150;
			HideTimer.Tick		+= new EventHandler(OnHideTimer);

			MouseHook			= new TooltipMouseHook(this);

			IsShown			= false;

			State		= TooltipState.None;

			TitleItem = new NUIItem();
			TitleItem.AutoSizeMask = AutoSizeMask.Width | AutoSizeMask.Height;
			TitleItem.TextRenderMode = TextRenderMode.Auto;
			TitleItem.TreatAsOneEntity = false;
			TitleItem.TextAlign = ContentAlignment.TopLeft;
			TitleItem.ImageAlign = ContentAlignment.TopLeft;

			BodyItem = new NUIItem();
			BodyItem.AutoSizeMask = AutoSizeMask.Width | AutoSizeMask.Height;
			BodyItem.TextRenderMode = TextRenderMode.Auto;
			BodyItem.TreatAsOneEntity = false;
			BodyItem.TextAlign = ContentAlignment.TopLeft;
			BodyItem.ImageAlign = ContentAlignment.TopLeft;

			// A single Font object is shared by both items.
			TitleItem.Font = BodyItem.Font = new System.Drawing.Font("Tahoma", 8.25f);
		}
		#endregion

		#region Overridden Methods

		/// <summary>
		/// Overridden.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// WasDisposed makes this release run once; RemoveTooltip runs first because it still
			// uses the hook, timers and handle that are torn down after it.
			if (disposing)
			{
				if (!WasDisposed)
				{
					RemoveTooltip();
					
					IsShown = false;
					m_Parent = null;

					MouseHook.Tooltip = null;

					m_Timer.Dispose();
					HideTimer.Dispose();

					if (BodyItem != null)
						BodyItem.Dispose();


					if (TitleItem != null)
						TitleItem.Dispose();

					Tooltip = null;
				}
			}

			// Set even when disposing is false, so later calls to Show, Hide or RemoveTooltip
			// return early in every case.
			WasDisposed = true;

			base.Dispose (disposing);
		}

		#region Overriden properties

		protected override CreateParams CreateParams
		{
			get
			{
				// Built fresh instead of taken from base.CreateParams, so no default Control style
				// is kept: Parent zero makes a top-level popup, the tool-window style keeps it off
				// the taskbar, and topmost keeps it above other windows.
				CreateParams cp = new CreateParams();
				
				cp.Parent = IntPtr.Zero;
				cp.Caption = this.Text;
				cp.Style |= NU32.WS_POPUP;
				cp.ExStyle |= NU32.WS_EX_TOOLWINDOW | NU32.WS_EX_TOPMOST;

				if(NUISystem.IsWinXpOrLater)
					cp.ClassStyle |= NU32.CS_DROPSHADOW;

				return cp;
			}
		}

		#endregion

		/// <summary>
		/// Does not call the base, so no background erase happens; OnPaint covers the whole client
		/// area with the gradient anyway. Its only job is clearing IsPositioning once the shown
		/// window paints.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			IsPositioning = false;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			INPaletteProvider provider = m_Parent as INPaletteProvider;

			// Falls back to the global palette when the parent is not a provider or its palette is
			// null.
			NPalette palette = provider == null ? NUIManager.m_Palette : provider.Palette;
			if (palette == null)
				palette = NUIManager.m_Palette;

			Graphics g		= e.Graphics;
			Color BeginC	= palette.m_ColorTable.DockTabs_LowerTabCapFirstBackColor.Color;
			Color EndC		= palette.m_ColorTable.DockTabs_LowerTabCapSecondBackColor.Color;

			Rectangle rect = base.ClientRectangle;
			Rectangle pathRect = rect;
			// Shrinks the outline by one pixel so the border's right and bottom edges fall inside
			// the client area.
			pathRect.Width -= 1;
			pathRect.Height -= 1;

			LinearGradientBrush gradientBrush = new LinearGradientBrush (rect, BeginC, EndC, 90);
			Pen borderPen						= new Pen(palette.m_ColorTable.ViewTab_SelectedBorder.Color);

			int radius		= 3;

			GraphicsPath path = NPathHelper.CreateRoundedPath(pathRect, ref radius, RoundingEdges.All);

			g.FillRectangle	(gradientBrush, rect);
			g.DrawPath		(borderPen, path);

			// Draw the title and body items
			NPaintContext context = NPaintContext.Default;
			context.Initialize(g);

			Color foreColor = palette.m_ColorTable.DocumentTab_SelectedForeColor.Color;

			TitleItem.ForeColor = BodyItem.ForeColor = foreColor;

			TitleItem.Paint(context);			
			BodyItem.Paint(context);

			borderPen.Dispose		();
			gradientBrush.Dispose	();
			path.Dispose			();
		}

		/// <summary>
		/// Reports the palette's selected document tab fore color, the same one OnPaint gives the
		/// items, and falls back to base.ForeColor only when no palette exists; the setter stores
		/// into base, which the getter ignores while a palette exists.
		/// </summary>
		public override Color ForeColor
		{
			get
			{
				INPaletteProvider provider = m_Parent as INPaletteProvider;

				NPalette palette = provider == null ? NUIManager.m_Palette : provider.Palette;
				if (palette == null)
					palette = NUIManager.m_Palette;

				if (palette == null)
					return base.ForeColor;
				return palette.m_ColorTable.DocumentTab_SelectedForeColor.Color;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		#endregion

		#region TooltipControl Methods

		/// <summary>
		/// Pads the larger preferred width and the sum of the heights by 10: a 80x14 title and a
		/// 120x30 body give 130x54. Returns Size.Empty only when both items are empty, which
		/// callers treat as nothing to show.
		/// </summary>
		internal Size Measure()
		{
			Size textElementSize = TitleItem.PrefferedSize;
			Size docElementSize = BodyItem.PrefferedSize;

			if (textElementSize.IsEmpty && docElementSize.IsEmpty)
				return Size.Empty;
			
			int width = Math.Max(textElementSize.Width, docElementSize.Width);

			return new Size(width + 10, textElementSize.Height + docElementSize.Height + 10);
		}

		/// <summary>
		/// Places the popup three quarters of a cursor height below the pointer (24 px for a 32 px
		/// cursor). It clamps x so the right edge stays a pixel inside the screen area without
		/// going left of it: pointer x 1900 and width 130 on a 0 to 1920 area give x 1789. When the
		/// popup would overrun the bottom it moves above the pointer.
		/// </summary>
		internal Rectangle ComputeLocation(Size sz)
		{
			Rectangle screenRect = NUIManager.ScreenArea;

			Size cursorSize = Cursor.Current.Size;
			Point pt = Control.MousePosition;

			int yOffset		= 3 * (cursorSize.Height / 4);

			int x			= pt.X;
			int y			= pt.Y	+ yOffset;

			x = Math.Min(screenRect.Right - sz.Width - 1, x);
			x = Math.Max(screenRect.Left, x);

			if(y + sz.Height > screenRect.Bottom)
				y = pt.Y - sz.Height - 2;

			return new Rectangle(new Point(x, y), sz);
		}

		/// <summary>
		/// Stops a pending delayed hide first so it cannot close the new tooltip. With nothing to
		/// show it only stops the show timer and keeps the old target; if already visible it
		/// reshows at once for the new target, otherwise it restarts the 500 ms countdown.
		/// </summary>
		internal void SetTooltip(Control c)
		{
			HideTimer.Stop();
			if (Measure().IsEmpty)
			{
				m_Timer.Stop();

				IsShown = false;
				return;
			}

			m_Parent = c;

			if (IsShown)
			{
				Hide();
				Show();
			}
			else
			{
				State = TooltipState.Show;
				
				m_Timer.Stop();
				m_Timer.Start();
			}
		}

		/// <summary>
		/// Unlike Hide, this also forgets the target and stops both timers, so a later Show fails
		/// IsPointerInsideTarget until SetTooltip supplies a target again.
		/// </summary>
		internal void RemoveTooltip()
		{
			if (WasDisposed)
				return;

			IsPositioning = false;

			MouseHook.MouseUnhook();

			m_Parent = null;

			NUser32.ShowWindow(Handle, 0);

			IsShown = false;

			m_Timer.Stop();
			HideTimer.Stop();


		}

		/// <summary>
		/// With delay the hide waits for the next HideTimer tick, which SetTooltip can cancel
		/// before it fires.
		/// </summary>
		internal void RemoveTooltip(bool delay)
		{
			if (delay)
				HideTimer.Start();
			else
				RemoveTooltip();
		}

		/// <summary>
		/// Determines whether the mouse cursor is within the client area of the parent control
		/// </summary>
		/// <returns></returns>
		internal bool IsPointerInsideTarget()
		{
			if(m_Parent == null || m_Parent.IsDisposed)
				return false;

			Control parent = m_Parent;
			// Compares in the target's client coordinates, so a pointer over its border or caption
			// counts as outside.
			Point pt = parent.PointToClient(Control.MousePosition);

			if(parent.ClientRectangle.Contains(pt))
				return true;

			return false;
		}

		public void Show()
		{
			if (WasDisposed)
				return;

			if (!IsPointerInsideTarget())
			{
				RemoveTooltip();
				return;
			}

			Size sz = Measure();
			if (sz == Size.Empty)
			{
				RemoveTooltip();
				return;
			}


			// Creates the handle without letting WinForms show the window; visibility is then
			// driven only through ShowWindow.
			if (!IsHandleCreated)
			{
				CreateControl();
				Visible = false;
			}

			IsPositioning = true;

			// Bounds must be set before LayoutItems, which reads Size.
			Bounds = ComputeLocation (sz);

			// Set tooltip region
			UpdateRegion(sz);
			LayoutItems();

			// Show it - no activate
			IntPtr hWndTooltip = this.Handle;
			NUser32.ShowWindow(hWndTooltip, 4);

			// Make topmost - no activate
			NUser32.SetTopMost(hWndTooltip);
			NUser32.BringToFront(hWndTooltip, false);

			// The hook is installed only while the popup is shown; Hide and RemoveTooltip remove
			// it.
			MouseHook.MouseHook();

			IsShown = true;
		}

		/// <summary>
		/// Keeps the target and timers, which SetTooltip relies on when it calls Hide and then Show
		/// to reposition.
		/// </summary>
		public void Hide()
		{
			if (WasDisposed)
				return;

			MouseHook.MouseUnhook();

			IsShown = false;
			
			// Hide
			NUser32.ShowWindow(Handle, 0);
		}

		internal void CreateWindowHandle()
		{
			CreateHandle();
		}

		internal void DestroyWindowHandle()
		{
			DestroyHandle();
		}

		/// <summary>
		/// Builds a closed path with small arcs of radius 2 at the four corners and makes it the
		/// window region, so pixels outside it are clipped; sz is the size just assigned to Bounds.
		/// </summary>
		internal void UpdateRegion (Size sz)
		{
			int radius = 2;

            Rectangle rect;
			int width	= sz.Width;
			int height	= sz.Height;

			GraphicsPath path = new GraphicsPath();
			
			rect = new Rectangle (0, 0, 2 * radius, 2 * radius);
			path.AddArc (rect, 180, 90);
			path.AddLine (radius, 0, width - radius, 0);

			rect = new Rectangle (width - 2 * radius, 0, radius * 2, radius * 2 + 10);
			path.AddArc (rect, 270, 90);
			path.AddLine (width, radius, width, height - radius);

			rect = new Rectangle (width - 2 * radius, height - 2 * radius -1, radius * 2 - 1, radius * 2);
			path.AddArc (rect, 0, 90);
			path.AddLine (width - radius, height, 0, height);

			rect = new Rectangle (2 * radius - 4, height - 2 * radius -1, radius * 2, radius * 2);
			path.AddArc (rect, 90, 90);
			path.AddLine (0, height - radius * 2, 0, radius);

			path.CloseAllFigures ();

			Region = new Region (path);

			path.Dispose ();
		}

		internal void LayoutItems()
		{
			Size sz = Size;
			Size textSize = TitleItem.PrefferedSize;
			Size docSize = BodyItem.PrefferedSize;

			// The title starts 5 px from the left and 6 px from the top, and the body starts at
			// the title's bottom: a title 14 high puts the body at y 20.
			TitleItem.Bounds = new Rectangle(5, 6, sz.Width - 5, textSize.Height);
			BodyItem.Bounds = new Rectangle(5, TitleItem.Bottom, sz.Width - 5, docSize.Height);
		}

		#region Event Handlers

		private void OnTimer(object sender, EventArgs e)
		{
			if (WasDisposed)
			{
				m_Timer.Stop();
				return;
			}

			// The Hide state only clears IsShown and leaves the window as it is.
			switch (State)
			{
				case TooltipState.Show:
					// Don't show if a mouse button is pressed
					if(Control.MouseButtons != MouseButtons.None)
						RemoveTooltip();
					else
						Show();

					break;

				case TooltipState.Hide:
					IsShown = false;
					break;
			}

			// Stopping after every tick makes the timer one-shot; SetTooltip restarts it.
			m_Timer.Stop();
		}

		private void OnHideTimer(object sender, EventArgs e)
		{
			// RemoveTooltip stops HideTimer, so this fires once per Start.
			RemoveTooltip();
		}

		#endregion

		#endregion

	}

	#endregion
}
