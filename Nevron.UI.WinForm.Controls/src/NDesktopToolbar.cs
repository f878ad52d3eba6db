using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using System.Windows.Forms.Design;

using Nevron.Utility;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	#region NDesktopToolbar

	/// <summary>
	/// NDesktopToolbar is a desktop toolbar, that can be docked to the edges of the client area of the desktop.
	/// <para>To dock the toolbar Dock property should be set to any of #member DockStyle.Left, #member DockStyle.Right, 
	/// #member DockStyle.Top or #member DockStyle.Bottom. To undock the window Dock property should be set to #member DockStyle.None.
	/// </para>
	/// <para>DockStyle.Fill is not allowed</para>
	/// </summary>
	public class NDesktopToolbar : NForm
	{
		#region Constructors and Destructor

		/// <summary>
		/// Starts as a floating tool window with no caption image, minimize or maximize box; the
		/// dock edge begins at DefaultDockEdge, so OnLoad docks the window unless Dock is set to
		/// None first.
		/// </summary>
		public NDesktopToolbar()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ToolWindow = true;
			ShowCaptionImage = false;
			MinimizeBox = false;
			MaximizeBox = false;

			m_State = new BitVector32(); 
			m_State[ALWAYS_ON_TOP] = true;
			ProposedDockSizeValue = Size.Empty;
			m_DockStyle = DefaultDockEdge;

			// A fresh GUID-named message is registered per instance, so appbar callbacks from the
			// shell can be told apart from every other message; zero means registration failed and
			// the form could never act as an appbar.
			AppBarMessage = RegisterWindowMessage();

			if (AppBarMessage == 0)
				throw new ArgumentException("Failed to register window message!");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Public Events

		/// <summary>
		/// Occurs before the docking edge changes.
		/// </summary>
		public event DockEdgeChangingEventHandler DockEdgeChanging
		{
			add
			{
				Events.AddHandler(NES_DOCK_EDGE_CHANGING, value);
			}
			remove
			{
				Events.RemoveHandler(NES_DOCK_EDGE_CHANGING, value);
			}
		}

		/// <summary>
		/// Occurs when the docking edge has changed.
		/// </summary>
		public event EventHandler DockEdgeChanged
		{
			add
			{
				Events.AddHandler(NES_DOCK_EDGE_CHANGED, value);
			}
			remove
			{
				Events.RemoveHandler(NES_DOCK_EDGE_CHANGED, value);
			}
		}

		#endregion

		#region Protected Overrides

		/// <summary>
		/// Docking needs a real handle and is skipped in the designer; a floating window only has
		/// its topmost state applied here.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			if(DesignMode)
				return;

			if(m_DockStyle == DockStyle.None)
			{
				if(m_State[ALWAYS_ON_TOP])
					UpdateZOrder(HWND_TOPMOST);
			}
			else
			{
				MakeDocked();
			}
		}

		/// <summary>
		/// While docked the WS_EX_APPWINDOW bit is cleared so the toolbar does not get a taskbar
		/// button; WS_EX_TOOLWINDOW is always added.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get 
			{
				CreateParams lParams = base.CreateParams;
				if(m_DockStyle != DockStyle.None)
				{
					lParams.ExStyle &= ~0x00040000;
				}
				lParams.ExStyle |= 0x00000080;
				return lParams;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			m_State[HANDLE_DESTROYED] = false;
		}

		/// <summary>
		/// The appbar must be removed from the shell when the handle goes away, otherwise the
		/// reserved screen strip stays reserved.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed (e);

			m_State[HANDLE_DESTROYED] = true;

			if(m_State[APPBAR_REGISTERED])
			{
				UnregisterAppBar();
			}
		}

		/// <summary>
		/// Only a registered appbar intercepts messages; the private callback message is consumed
		/// here and never reaches the base form.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if(!CanActLikeAppBar())
			{
				base.WndProc (ref m);
				return;
			}

			if(m_State[APPBAR_REGISTERED])
			{
				if(m.Msg == AppBarMessage)
				{
					OnAppBarNotification(ref m);
					return;
				}

				switch (m.Msg)
				{
					case WMAPI.WM_ACTIVATE:
						OnAppBarActivate();
						break;
					case WMAPI.WM_NCHITTEST:
						OnWmNCHitTest(ref m);				
						return;
					// WM_SIZE goes straight to the base handler and skips the appbar handling
					// below.
					case WMAPI.WM_SIZE:
						base.WndProc(ref m);
						return;
					case WMAPI.WM_EXITSIZEMOVE:
						OnWmExitSizeMove(ref m);
						return;
				}
			}

			base.WndProc (ref m);
		}
		#endregion

		#region AppBar Members

		/// <summary>
		/// Determines whether the Form will act like an AppBar by registering itself as an AppBarwindow.
		/// </summary>
		protected virtual bool CanActLikeAppBar()
		{
			if(AppBarMessage == 0)
				return false;

			if(!IsHandleCreated)
				return false;

			if(DesignMode)
				return false;

			return true;
		}

		/// <summary>
		/// On success the form counts as docked; on failure it is marked floating so IsDocked and
		/// IsFloating stay opposite.
		/// </summary>
		protected virtual bool RegisterAppBar()
		{
			if(!CanActLikeAppBar())
				return false;

			IntPtr lHandle = Handle;

			NShell32.APPBARDATA lData = new NShell32.APPBARDATA();
			lData.cbSize = Marshal.SizeOf(lData);
			lData.hWnd = lHandle;
			lData.uCallbackMessage = AppBarMessage;
			// SHAppBarMessage with ABM_NEW returns nonzero on success; the callback message id is
			// what the shell later sends back.
			bool lRegistered = (NShell32.SHAppBarMessage((int) AppBarMessages.New, ref lData) != IntPtr.Zero);

			m_State[APPBAR_REGISTERED] = lRegistered;
			m_State[FLOATING] = !lRegistered;

			return lRegistered;
		}

		/// <summary>
		/// Calling this when not registered does nothing, so it can be invoked from several paths
		/// without double removal.
		/// </summary>
		protected virtual void UnregisterAppBar()
		{
			if(!CanActLikeAppBar())
				return;

			if(!m_State[APPBAR_REGISTERED])
				return;

			IntPtr lHandle = Handle;
			NShell32.APPBARDATA lData = new NShell32.APPBARDATA();
			lData.cbSize = Marshal.SizeOf(lData);
			lData.hWnd = lHandle;
			NShell32.SHAppBarMessage((int) AppBarMessages.Remove, ref lData);

			m_State[APPBAR_REGISTERED] = false;
			m_State[FLOATING] = true;
		}

		/// <summary>
		/// Builds the proposed rectangle on the primary screen for the current edge, then lets the
		/// shell adjust it before committing. A positive ProposedDockSize width or height wins over
		/// the current size; zero keeps the current size.
		/// </summary>
		protected virtual void PerformAppBarResize()
		{
			Rectangle lRect = new Rectangle(Location, Size);
			Rectangle lAvailableRect = AvailableBounds;

			Rectangle lTaskBarBounds = NShell32.GetTaskBarBounds();
			DockStyle lTaskBarDockEdge = NShell32.GetTaskBarDockEdge();

			switch(m_DockStyle)
			{
				case DockStyle.Left:
					lRect.Y = lAvailableRect.Top;
					lRect.Height = lAvailableRect.Height;
					if(ProposedDockSizeValue.Width > 0)
					{
						lRect.Width = ProposedDockSizeValue.Width;
					}
					else
					{
						lRect.Width = Width;
					}

					// When the taskbar shares the left edge the bar starts at the taskbar's left
					// instead of the screen's left, and the shell query then pushes it clear of
					// the taskbar.
					if(lTaskBarDockEdge == DockStyle.Left)
						lRect.X = lTaskBarBounds.Left;
					else
						lRect.X = lAvailableRect.Left;
					break;
				case DockStyle.Right:
					lRect.Y = lAvailableRect.Top;
					lRect.Height = lAvailableRect.Height;
					if(ProposedDockSizeValue.Width > 0)
					{
						lRect.Width = ProposedDockSizeValue.Width;
					}
					else
					{
						lRect.Width = Width;
					}
					// Right-edge example: taskbar left at 1800 and width 200 gives X = 1600, so
					// the bar sits just inside the taskbar.
					if(lTaskBarDockEdge == DockStyle.Right)
						lRect.X = lTaskBarBounds.Left - lRect.Width; 
					else
						lRect.X = lAvailableRect.Right - lRect.Width; 
					break;
				case DockStyle.Top:
					lRect.X = lAvailableRect.Left;
					lRect.Width = lAvailableRect.Width;
					if(ProposedDockSizeValue.Height > 0)
					{
						lRect.Height = ProposedDockSizeValue.Height;
					}
					else
					{
						lRect.Height = Height;
					}
					if(lTaskBarDockEdge == DockStyle.Top)
						lRect.Y = lTaskBarBounds.Bottom;
					else
						lRect.Y = lAvailableRect.Top;
					break;
				case DockStyle.Bottom:
					lRect.X = lAvailableRect.Left;
					lRect.Width = lAvailableRect.Width;
					if(ProposedDockSizeValue.Height > 0)
					{
						lRect.Height = ProposedDockSizeValue.Height;
					}
					else
					{
						lRect.Height = Height;
					}
					if(lTaskBarDockEdge == DockStyle.Bottom)
						lRect.Y = lTaskBarBounds.Top - lRect.Height;
					else
						lRect.Y = lAvailableRect.Bottom - lRect.Height;
					break;
			}

			// The shell may shrink or move the rectangle around other appbars; the adjusted
			// rectangle is what gets set.
			AppBarQueryPos(ref lRect);
			AppBarSetPos(lRect);
		}

		/// <summary>
		/// Called when a message is sent by Windows regrading the AppBar.
		/// </summary>
		protected virtual void OnAppBarNotification(ref Message m)
		{
			int lNotification = m.WParam.ToInt32();
			int lFlag = m.LParam.ToInt32();

			bool lTopMost = NShell32.IsTaskBarTopMost();
			int lTopMostFlag;

			switch(lNotification)
			{
				case NShell32.ABN_POSCHANGED:
					PerformAppBarResize();	
					break;
				
				// Follows the taskbar: topmost when the taskbar is topmost, otherwise pushed to
				// the bottom.
				case NShell32.ABN_STATECHANGE:
					lTopMostFlag = (lTopMost) ? HWND_TOPMOST : HWND_BOTTOM;
					UpdateZOrder(lTopMostFlag);
					break;

					// Determine whether a full screen application (like a game or media player) has either opened or closed. 
				// If it has, make sure we're on top (or not), as per Microsoft standards.
				case NShell32.ABN_FULLSCREENAPP:
					if(lFlag != 0)
					{
						if(lTopMost)
						{
							lTopMostFlag = (m_State[ALWAYS_ON_TOP]) ? HWND_TOPMOST : HWND_BOTTOM;
							UpdateZOrder(lTopMostFlag);
						}
						else
						{
							// FULL_SCREEN records that the bar was pushed down so it can be raised
							// again when the full-screen app closes.
							m_State[FULL_SCREEN] = true;
							UpdateZOrder(HWND_BOTTOM);
						}
					}
					else
					{
						if(m_State[FULL_SCREEN])
						{
							if(m_State[ALWAYS_ON_TOP])
								UpdateZOrder(HWND_TOPMOST);
							m_State[FULL_SCREEN] = false;
						}
					}
					break;

					// Determine whether the display window has been hidden so that we 
				// can restore it.
				case NShell32.ABN_WINDOWARRANGE:
					if(m.LParam.ToInt32() != 0)
					{
						Hide();
					}
					else
					{
						Show();
					}
					break;

				// Unknown notifications are ignored.
				default:
					return;
			}
		}

		/// <summary>
		/// Called to notify the Form that it has become the active window in the system. 
		/// This application should, in response, set itself as the topmost, but not always topmost, window. 
		/// This keeps the appbar visible if it was made topmost while the taskbar was set to auto-hide.
		/// </summary>
		protected virtual void OnAppBarActivate()
		{
			NShell32.APPBARDATA lToolBarData = new NShell32.APPBARDATA();
			lToolBarData.cbSize = Marshal.SizeOf(lToolBarData);
			lToolBarData.hWnd = Handle;
			NShell32.SHAppBarMessage((int) AppBarMessages.Activate, ref lToolBarData);
		}

		/// <summary>
		/// The shell must be told about every position or z-order change of an appbar.
		/// </summary>
		protected virtual void OnAppBarWindowPosChanged()
		{
			NShell32.APPBARDATA lToolBarData = new NShell32.APPBARDATA();
			lToolBarData.cbSize = Marshal.SizeOf(lToolBarData);
			lToolBarData.hWnd = Handle;
			NShell32.SHAppBarMessage((int) AppBarMessages.WindowPosChanged, ref lToolBarData);
		}

		/// <summary>
		/// Queries the bounds of the toolbar after it has been resized.
		/// </summary>
		protected void AppBarQueryPos(ref Rectangle r)
		{
			Rectangle lOldRect = r;
			NShell32.APPBARDATA lToolBarData = new NShell32.APPBARDATA();
			lToolBarData.cbSize = Marshal.SizeOf(lToolBarData);
			lToolBarData.hWnd = Handle;
			lToolBarData.uEdge = GetAppBarEdge();
			lToolBarData.rc = NLayoutHelper.RectFromRectangle(r);
			NShell32.SHAppBarMessage((int) AppBarMessages.QueryPos, ref lToolBarData);

			r = NLayoutHelper.RectangleFromRect(lToolBarData.rc);

			int lXInc = lOldRect.X - r.X;
			int lYInc = lOldRect.Y - r.Y;
			int lWidthInc = lOldRect.Width - r.Width;
			int lHeightInc = lOldRect.Height - r.Height;

			switch (m_DockStyle)
			{
				case DockStyle.Left:
					r.Width += lWidthInc;
					break;
				case DockStyle.Right:
					r.X -= Math.Abs(lXInc) + Math.Abs(lWidthInc);
					r.Width += Math.Abs(lWidthInc);
					break;
				case DockStyle.Top:
					r.Height += Math.Abs(lHeightInc);
					break;
				case DockStyle.Bottom:
					r.Y -= Math.Abs(lYInc) + Math.Abs(lHeightInc);
					r.Height += Math.Abs(lHeightInc);
					break;
			}
		}

		protected void AppBarSetPos(Rectangle r)
		{
			NShell32.APPBARDATA lToolBarData = new NShell32.APPBARDATA();
			lToolBarData.cbSize = Marshal.SizeOf(lToolBarData);
			lToolBarData.hWnd = Handle;
			lToolBarData.uEdge = GetAppBarEdge();
			lToolBarData.rc = NLayoutHelper.RectFromRectangle(r);
			NShell32.SHAppBarMessage((int) AppBarMessages.SetPos, ref lToolBarData);

			// Bounds are taken from the rectangle the shell accepted, not the requested one.
			Bounds = NLayoutHelper.RectangleFromRect(lToolBarData.rc);

			OnAppBarWindowPosChanged();
		}

		/// <summary>
		/// Converts a docking style to the corresponding appbar edge.
		/// </summary>
		protected int GetAppBarEdge()
		{
			int lEdge = 0;
			switch (m_DockStyle)
			{
				case DockStyle.Left:
					lEdge = NShell32.ABE_LEFT;
					break;
				case DockStyle.Right:
					lEdge = NShell32.ABE_RIGHT;
					break;
				case DockStyle.Top:
					lEdge = NShell32.ABE_TOP;
					break;
				case DockStyle.Bottom:
					lEdge = NShell32.ABE_BOTTOM;
					break;
			}
			return lEdge;
		}

		/// <summary>
		/// When docked, only the edge facing the screen interior stays resizable; the caption
		/// cannot drag the bar and every other border becomes a plain HTBORDER.
		/// </summary>
		protected virtual void OnWmNCHitTest(ref Message m)
		{
			base.WndProc (ref m);

			if(m_DockStyle == DockStyle.None)
				return;

			int lResult = m.Result.ToInt32();

			if(lResult == WMAPI.HTCLIENT || lResult == WMAPI.HTCLOSE)
				return;

			if(lResult == WMAPI.HTCAPTION)
			{
				m.Result = new IntPtr(WMAPI.HTBORDER);
				return;
			}

			switch(m_DockStyle)
			{
				case DockStyle.Right:
					if(lResult != WMAPI.HTLEFT)
						m.Result = new IntPtr(WMAPI.HTBORDER);
					break;
				case DockStyle.Left:
					if(lResult != WMAPI.HTRIGHT)
						m.Result = new IntPtr(WMAPI.HTBORDER);
					break;
				case DockStyle.Top:
					if(lResult != WMAPI.HTBOTTOM)
						m.Result = new IntPtr(WMAPI.HTBORDER);
					break;
				case DockStyle.Bottom:
					if(lResult != WMAPI.HTTOP)
						m.Result = new IntPtr(WMAPI.HTBORDER);
					break;
			}
		}

		/// <summary>
		/// The appbar is re-laid out once the user finishes sizing, so the new thickness is
		/// reserved.
		/// </summary>
		protected virtual void OnWmExitSizeMove(ref Message m)
		{
			base.WndProc (ref m);
			PerformAppBarResize();
		}
		#endregion

		#region Protected Events

		/// <summary>
		/// Raises the DockEdgeChanging event which is fired before docking edge changes
		/// </summary>
		protected virtual void OnDockEdgeChanging(DockEdgeChangingEventArgs e)
		{
			DockEdgeChangingEventHandler lHandler = (DockEdgeChangingEventHandler) Events[NES_DOCK_EDGE_CHANGING];
			if(lHandler != null)
				lHandler(this, e);
		}

		/// <summary>
		/// Raises the DockEdgeChanged event which is fired when docking edge changed
		/// </summary>
		protected virtual void OnDockEdgeChanged(EventArgs e)
		{
			if(CanActLikeAppBar())
			{
				if(m_DockStyle == DockStyle.None)
				{
					MakeFloating();
				}
				else
				{
					UnregisterAppBar();
					MakeDocked();
					NUser32.InvalidateDesktop(Bounds, true);
				}
			}

			EventHandler lHandler = (EventHandler) Events[NES_DOCK_EDGE_CHANGED];
			if(lHandler != null)
				lHandler(this, e);
		}

		#endregion

		#region Utilities

		/// <summary>
		/// Restores the bounds saved when last docked, or centres DefaultFloatingSize in the
		/// working area the first time. A pending ProposedFloatingSize is applied once and then
		/// cleared.
		/// </summary>
		protected virtual void MakeFloating()
		{
			if(!CanActLikeAppBar())
				return;

			if(m_State[FLOATING])
				return;

			UnregisterAppBar();

			if(FloatingBounds.IsEmpty)
			{
				Size lSize = DefaultFloatingSize;

				Rectangle lWorkingRect = Screen.GetWorkingArea(this);

				FloatingBounds = NLayoutHelper.CenterRect(lWorkingRect, lSize);
			}

			if(!ProposedFloatingSizeValue.IsEmpty)
			{
				FloatingBounds.Size = ProposedFloatingSizeValue;
				ProposedFloatingSizeValue = Size.Empty;
			}

			Bounds = FloatingBounds;
			SystemMenu = true;

			SetTaskbarVisibility(true);

			if(m_State[ALWAYS_ON_TOP])
				UpdateZOrder(HWND_TOPMOST);
		}

		protected virtual void MakeDocked()
		{
			if(!CanActLikeAppBar())
				return;

			// The system menu is removed while docked; the pending dock size is consumed by the
			// resize and then cleared.
			SystemMenu = false;
			RegisterAppBar();
			PerformAppBarResize();
			ProposedDockSizeValue = Size.Empty;

			if(m_State[ALWAYS_ON_TOP])
				UpdateZOrder(HWND_TOPMOST);

			SetTaskbarVisibility(false);
		}

		/// <summary>
		/// The window is hidden while WS_EX_APPWINDOW changes because the taskbar only notices the
		/// new style on the next show; it is shown again without taking focus.
		/// </summary>
		protected virtual void SetTaskbarVisibility(bool visible)
		{
			IntPtr lHandle = Handle;
    
			NUser32.ShowWindow(lHandle, WMAPI.SW_HIDE);

			long lStyles = NUser32.GetWindowLong(lHandle, WMAPI.GWL_EXSTYLE);

			if(visible)
				lStyles |= WMAPI.WS_EX_APPWINDOW;
			else
				lStyles &= ~WMAPI.WS_EX_APPWINDOW;

			NUser32.SetWindowLong(lHandle, WMAPI.GWL_EXSTYLE, new IntPtr(lStyles));

			NUser32.ShowWindow(lHandle, WMAPI.SW_SHOWNOACTIVATE);
		}
		
		/// <summary>
		/// Registers a unique window message which we will use to identify messages
		/// that belong to the appbar
		/// </summary>
		/// <returns>The message id or 0 if fails</returns>
		private int RegisterWindowMessage()
		{
			string lMessageName = Guid.NewGuid().ToString();
			return NUser32.RegisterWindowMessage(lMessageName);
		}

		/// <summary>
		/// SWP_NOSIZE, SWP_NOMOVE and SWP_NOACTIVATE change only the z-order, and the shell is then
		/// notified.
		/// </summary>
		private void UpdateZOrder(int position)
		{
			int lFlags = NUser32.SWP_NOSENDCHANGING | NUser32.SWP_NOSIZE | NUser32.SWP_NOMOVE | NUser32.SWP_NOACTIVATE;
			NUser32.SetWindowPos(Handle, new IntPtr(position), 0, 0, 0, 0, lFlags);

			OnAppBarWindowPosChanged();
		}

		#endregion

		#region Components Generated by the Windows.Forms Designer
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

			this.Size = new System.Drawing.Size(300,300);
			this.Text = "DesktopToolbar";
		}
		#endregion

		#region Private Constants

		/// <summary>
		/// Bit masks for m_State; each flag must be a distinct power of two.
		/// </summary>
		private const int FLOATING = 0x1;
		private const int APPBAR_REGISTERED = 0x2;
		private const int ALWAYS_ON_TOP = 0x4;
		private const int HANDLE_DESTROYED = 0x8;
		private const int FULL_SCREEN = 0x10;

		#endregion

		#region Public Constants

		/// <summary>Places the window above all non-topmost windows. </summary>
		public const int HWND_TOPMOST = -1;
		/// <summary>Places the window at the top of the Z order. </summary>
		public const int HWND_TOP = 0;
		/// <summary>Places the window at the bottom of the Z order. If the hWnd parameter identifies a topmost window, the window loses its topmost status and is placed at the bottom of all other windows. </summary>
		public const int HWND_BOTTOM = 1;
		/// <summary>Places the window above all non-topmost windows, behind all topmost windows; a topmost window loses its topmost status. </summary>
		private const int HWND_NOTOPMOST = -2;

		#endregion

		#region Protected Properties

		/// <summary>
		/// Gets a default floating size.
		/// </summary>
		protected virtual Size DefaultFloatingSize
		{
			get{return new Size(400, 400);}
		}

		protected virtual DockStyle DefaultDockEdge
		{
			get{return DockStyle.Right;}
		}

		/// <summary>
		/// Gets the available bounds of the primary display screen.
		/// </summary>
		protected virtual Rectangle AvailableBounds
		{
			get{return Screen.PrimaryScreen.Bounds;}
		}

		#endregion

		#region Task Bar Member Variables

		internal DockStyle m_DockStyle;

		#endregion

		#region TaskBar Public Properties

		/// <summary>
		/// Gets or sets the docking edge for the Form. Specify DockStyle.None to make the Form floating. Note 
		/// that DockStyle.Fill is not allowed.
		/// </summary>
		[
		DefaultValue(DockStyle.Right), 
		Browsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
		Description("Gets or sets the docking edge for the Form. Specify DockStyle.None to make the Form floating. Note that DockStyle.Fill is not allowed.")
		]
		public override DockStyle Dock
		{
			get
			{
				return m_DockStyle;
			}
			set
			{
				// Handlers may cancel or replace the new edge, and Fill is rejected only after
				// they run.
				if(m_DockStyle == value)
					return;

				DockEdgeChangingEventArgs lDockEdgeChangingArgs = new DockEdgeChangingEventArgs(value);
				OnDockEdgeChanging(lDockEdgeChangingArgs);

				if(lDockEdgeChangingArgs.Cancel)
					return;

				value = lDockEdgeChangingArgs.dockEdgeValue;

				if(value == DockStyle.Fill)
					throw new ArgumentException("DockStyle.Fill is not allowed for an APPBAR!");

				// Bounds are saved only when leaving the floating state, so later dock-to-dock
				// changes keep the floating position.
				if(m_DockStyle == DockStyle.None)
					FloatingBounds = Bounds;

				// Switching between a vertical and a horizontal edge swaps width and height to
				// keep the bar's thickness, e.g. 100x600 on the right becomes 600x100 on top.
				switch(value)
				{
					case DockStyle.Left:
					case DockStyle.Right:
						switch(m_DockStyle)
						{
							case DockStyle.Top:
							case DockStyle.Bottom:
								Size = new Size(Height, Width);
								break;
						}
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						switch(m_DockStyle)
						{
							case DockStyle.Left:
							case DockStyle.Right:
								Size = new Size(Height, Width);
								break;
						}
						break;
				}

				m_DockStyle = value;

				OnDockEdgeChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Form will be  always on top (topmost).
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the Form will be always on top (topmost).")]
		public virtual bool AlwaysOnTop
		{
			get{return m_State[ALWAYS_ON_TOP];}
			set
			{
				if(m_State[ALWAYS_ON_TOP] == value)
					return;

				m_State[ALWAYS_ON_TOP] = value;

				// Turning it off moves the window to HWND_NOTOPMOST, which removes topmost status.
				int lZPosiion = (value) ? HWND_TOPMOST : HWND_NOTOPMOST;
				UpdateZOrder(lZPosiion);
			}
		}

		/// <summary>
		/// Gets a value indicating whether the the Form is docked.
		/// </summary>
		[Browsable(false)]
		public bool IsDocked
		{
			get{return m_State[APPBAR_REGISTERED];}
		}
		
		/// <summary>
		/// Gets a value indicating whether the the Form is floating.
		/// </summary>
		[Browsable(false)]
		public bool IsFloating
		{
			get{return m_State[FLOATING];}
		}

		/// <summary>
		/// Gets or sets the size to be used when docking the Form. If the Form is already docked 
		/// this value is ignored. Use Form's Size property instead.
		/// </summary>
		[Description("Gets or sets the size to be used when docking the Form. If the Form is already docked this value is ignored. Use Form's Size property instead.")]
		public Size ProposedDockSize
		{
			get
			{
				return ProposedDockSizeValue;
			}
			set
			{
				// Negative sizes become zero; a zero dimension means "keep current size" when
				// docking.
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				ProposedDockSizeValue = value;
			}
		}
		private bool ShouldSerializeProposedDockSize()
		{
			return !ProposedDockSizeValue.IsEmpty;
		}

		/// <summary>
		/// Gets or sets the size to be used when making the Form floating. If the Form is already 
		/// floating this value is ignored. Use Form's Size property instead..
		/// </summary>
		[Description("Gets or sets the size to be used when making the Form floating. If the Form is already floating this value is ignored. Use Form's Size property instead..")]
		public Size ProposedFloatingSize
		{
			get
			{
				return ProposedFloatingSizeValue;
			}
			set
			{
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				ProposedFloatingSizeValue = value;
			}
		}
		private bool ShouldSerializeProposedFloatingSize()
		{
			return !ProposedFloatingSizeValue.IsEmpty;
		}

		#endregion
		
		#region Task Bar Member Variables

		[NonSerialized] internal Size	ProposedDockSizeValue;
		[NonSerialized] internal Size	ProposedFloatingSizeValue;
		[NonSerialized] internal Rectangle FloatingBounds;

		[NonSerialized] internal int	AppBarMessage;

		[NonSerialized] internal BitVector32 m_State;

		#endregion

		#region Constants
		
		private static readonly object NES_DOCK_EDGE_CHANGING = new object();
		private static readonly object NES_DOCK_EDGE_CHANGED = new object();

		#endregion
	}
	#endregion
}
