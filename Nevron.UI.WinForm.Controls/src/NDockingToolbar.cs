using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Where a toolbar goes when it floats and docks again: the dock it came from, and the
	/// desktop bounds of its floating window (used instead of a computed place when
	/// m_IgnoreLayout is set).
	/// </summary>
	[Serializable]
	public class ToolbarLayout
	{
		internal DockStyle m_DockStyle = DockStyle.Top;
		internal Rectangle m_DesktopBounds;
		internal bool m_IgnoreLayout;
	}

	/// <summary>
	/// A toolbar managed by an NCommandBarsManager: it sits in a row of one of the manager's
	/// docks at the host's edges (m_DockStyle), or floats in its own small window (DockStyle.None).
	/// </summary>
	[ToolboxItem(false)]
	public class NDockingToolbar : NToolbar
	{
		public NDockingToolbar()
		{
		}

		public NDockingToolbar(NCommandBarsManager manager) : this()
		{
			CommandBarsManager = manager;
		}

		protected override void InitDefault()
		{
			base.InitDefault();
			m_DockStyle = DockStyle.Top;
			m_CachedRowIndex = -1;
			m_bVisible = true;
			m_bAllowClose = m_bAllowDock = m_bAllowFloat = m_bAllowHide = true;
			m_bShowGrip = m_bShowCaption = true;
			m_FloatState = new ToolbarLayout();
		}

		#region Docking

		/// <summary>
		/// Gets or sets the edge the toolbar is docked at; None floats it.
		/// </summary>
		[DefaultValue(DockStyle.Top)]
		public new DockStyle Dock
		{
			get
			{
				return m_DockStyle;
			}
			set
			{
				RealignToolbar(value);
			}
		}

		/// <summary>
		/// Docks the toolbar at an edge of the manager's host (at the end of its row), or floats
		/// it for DockStyle.None.
		/// </summary>
		public void RealignToolbar(DockStyle style)
		{
			if(style == DockStyle.Fill)
				style = DockStyle.Top;
			if(style == DockStyle.None)
			{
				if(m_DockStyle != DockStyle.None || Parent == null)
					MakeFloating(GetFloatingPoint(), false);
				Visible = m_bVisible;
				return;
			}

			NToolbarDock dock = CommandBarsManager != null ? CommandBarsManager.GetDock(style) : null;
			m_DockStyle = style;
			m_FloatState.m_DockStyle = style;
			if(dock == null)
				return;

			Detach();
			dock.InsertChildAt(this, dock.m_arrToolbars.Count);
			Visible = m_bVisible;
		}

		/// <summary>
		/// Takes the toolbar out of its dock into a floating window at a screen point; the window
		/// shows at once when show is set (else the toolbar's Visible shows it).
		/// </summary>
		public void MakeFloating(Point pt, bool show)
		{
			if(m_DockStyle != DockStyle.None)
				m_FloatState.m_DockStyle = m_DockStyle;

			Detach();
			m_DockStyle = DockStyle.None;

			ToolbarHostForm form = new ToolbarHostForm(this);
			SetLayout(CommandLayout.HorizontalSingleRow, false);
			Parent = form;
			Location = Point.Empty;
			UpdateCommands(true, false);
			form.FitToToolbar();

			if(m_FloatState.m_IgnoreLayout && !m_FloatState.m_DesktopBounds.IsEmpty)
			{
				form.DesktopBounds = m_FloatState.m_DesktopBounds;
				m_FloatState.m_IgnoreLayout = false;
			}
			else
				form.Location = pt;

			if(show)
				form.Visible = m_bVisible;
		}

		/// <summary>
		/// Gets or sets the row of the dock the toolbar is in.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RowIndex
		{
			get
			{
				if(m_Panel == null)
					return m_CachedRowIndex;
				return m_Panel.GetRowIndex(this);
			}
			set
			{
				m_CachedRowIndex = value;
				if(m_Panel != null)
					m_Panel.SetRowIndex(this, value);
			}
		}

		/// <summary>
		/// Gets whether the toolbar can not be moved.
		/// </summary>
		[Browsable(false)]
		public bool IsFixed
		{
			get
			{
				return m_bFixed;
			}
		}

		/// <summary>
		/// Gets or sets whether the toolbar shows: in its dock, or its floating window.
		/// </summary>
		public new bool Visible
		{
			get
			{
				return m_bVisible;
			}
			set
			{
				m_bVisible = value;
				if(m_DockStyle == DockStyle.None && Parent is ToolbarHostForm)
				{
					base.Visible = true;
					Parent.Visible = value;
					return;
				}
				base.Visible = value;
				if(m_Panel != null)
					m_Panel.UpdateRows(false);
			}
		}

		internal void Detach()
		{
			NToolbarDock dock = m_Panel;
			if(dock != null)
			{
				dock.RemoveToolbar(this);
				return;
			}
			ToolbarHostForm form = Parent as ToolbarHostForm;
			if(form != null)
			{
				Parent = null;
				form.ReleaseToolbar();
				form.Dispose();
			}
		}

		private Point GetFloatingPoint()
		{
			if(CommandBarsManager != null)
				return CommandBarsManager.ComputeFloatingPoint(Point.Empty);
			return Cursor.Position;
		}

		/// <summary>
		/// Lays the toolbar's commands out along its dock's edge.
		/// </summary>
		internal void ApplyDockStyleLayout()
		{
			bool vertical = m_DockStyle == DockStyle.Left || m_DockStyle == DockStyle.Right;
			CommandLayout layout = vertical ? (WrapCommands ? CommandLayout.VerticalWrapping : CommandLayout.VerticalSingleColumn) : (WrapCommands ? CommandLayout.HorizontalWrapping : CommandLayout.HorizontalSingleRow);
			if(layout != CurrentLayout)
				SetLayout(layout, true);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && !IsDisposing)
			{
				if(CommandBarsManager != null)
					CommandBarsManager.RemoveDockingToolbar(this);
				Detach();
				base.Dispose(disposing);
				return;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Moving

		/// <summary>
		/// Starts moving the toolbar with the mouse pressed on its gripper or empty space at pt:
		/// until the button is released it follows the mouse in its dock, to another dock, or
		/// floats where no dock is near.
		/// </summary>
		protected internal override void BeginMove(Point pt)
		{
			if(m_bFixed || CommandBarsManager == null || CommandBarsManager.HostControl == null)
				return;
			m_MoveOffset = pt;
			m_bMoving = true;
			Capture = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(!m_bMoving)
			{
				base.OnMouseMove(e);
				return;
			}

			Control parent = Parent;
			bool vertical = m_DockStyle == DockStyle.Left || m_DockStyle == DockStyle.Right;
			Point screen = Control.MousePosition;
			NToolbarDock dock = CommandBarsManager.FindToolbarUnderMouse();
			if(dock != null && (dock == m_Panel || m_bAllowDock))
				MoveInDock(dock, screen);
			else if(dock == null && m_bAllowFloat)
			{
				if(m_DockStyle != DockStyle.None)
					MakeFloating(screen, true);
				// The window goes where the pressed point of the toolbar is under the mouse.
				Point pressed = PointToScreen(m_MoveOffset);
				Parent.Location = new Point(Parent.Left + screen.X - pressed.X, Parent.Top + screen.Y - pressed.Y);
			}

			// Across an edge the layout turns, and the pressed point turns with it.
			if(vertical != (m_DockStyle == DockStyle.Left || m_DockStyle == DockStyle.Right))
				m_MoveOffset = new Point(Math.Min(m_MoveOffset.Y, Width - 1), Math.Min(m_MoveOffset.X, Height - 1));
			// A new parent takes the mouse capture away; the move keeps it.
			if(Parent != parent)
			{
				Capture = false;
				Capture = true;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// A window manager shows the floating window late, and the mouse is held only once it shows.
			if(m_bMoving && Parent is ToolbarHostForm)
			{
				Capture = false;
				Capture = true;
			}
		}

		// Mono learns late that a grab ended (the window left its parent or was let go above): after the
		// move took the mouse again it drops that new capture too, while the X server still holds the
		// mouse for the toolbar and gives it the clicks after the move. The move takes it back.
		protected override void OnMouseCaptureChanged(EventArgs e)
		{
			if(m_bMoving && !Capture)
				Capture = true;
			base.OnMouseCaptureChanged(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(m_bMoving)
			{
				m_bMoving = false;
				Capture = false;
			}
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Puts the toolbar at the mouse in a dock: in the row under it (a new first row above the
		/// rows, a new last row past them), before the toolbars of that row that lie further on.
		/// </summary>
		private void MoveInDock(NToolbarDock dock, Point screen)
		{
			bool vertical = dock.Dock == DockStyle.Left || dock.Dock == DockStyle.Right;
			Point p = dock.PointToClient(screen);
			int across = vertical ? p.X : p.Y;
			int along = Math.Max(0, vertical ? p.Y - m_MoveOffset.Y : p.X - m_MoveOffset.X);

			int row = -1;
			ArrayList others = new ArrayList(dock.m_arrToolbars);
			others.Remove(this);
			foreach(NDockingToolbar toolbar in dock.m_arrToolbars)
			{
				int start = vertical ? toolbar.Left : toolbar.Top;
				if(toolbar.m_bVisible && across >= start && across < start + (vertical ? toolbar.Width : toolbar.Height))
					row = dock.GetRowIndex(toolbar);
			}
			if(row < 0 && across < 0)
			{
				foreach(NDockingToolbar toolbar in others)
					dock.m_Rows[toolbar] = dock.GetRowIndex(toolbar) + 1;
				row = 0;
			}
			else if(row < 0)
				row = dock.m_arrToolbars.Count + 1;

			int index = others.Count;
			for(int i = 0; i < others.Count; i++)
			{
				NDockingToolbar toolbar = (NDockingToolbar)others[i];
				if(dock.GetRowIndex(toolbar) == row && (vertical ? toolbar.Top + toolbar.Height / 2 : toolbar.Left + toolbar.Width / 2) > along)
				{
					index = i;
					break;
				}
			}

			if(Parent is ToolbarHostForm)
				Detach();
			m_Location = vertical ? new Point(0, along) : new Point(along, 0);
			m_CachedRowIndex = row;
			m_FloatState.m_DockStyle = dock.Dock;
			dock.m_Rows.Remove(this);
			dock.InsertChildAt(this, index);
		}

		#endregion

		#region Serialization

		public virtual NSerializationData GetSerializationData()
		{
			NDockingToolbarData data = new NDockingToolbarData();
			data.DockingToolbar = this;
			data.CommandBarsManager = CommandBarsManager;
			return data;
		}

		/// <summary>
		/// Gets the floating layout (the dock to return to), as saved with the toolbar.
		/// </summary>
		internal ToolbarLayout m_Layout
		{
			get
			{
				return m_FloatState;
			}
		}

		internal NCommandCollection m_arrCommands
		{
			get
			{
				return CommandItems;
			}
		}

		internal ImageList m_ImageList
		{
			get
			{
				return ImageList;
			}
			set
			{
				ImageList = value;
			}
		}

		#endregion

		/// <summary>
		/// Runs the toolbar's mnemonic handling for a character typed with Alt.
		/// </summary>
		internal bool ProcessMnemonicKey(char charCode)
		{
			return m_bVisible && ProcessMnemonic(charCode);
		}

		[NonSerialized]
		internal NToolbarDock m_Panel;
		internal ToolbarLayout m_FloatState;
		internal Point m_Location;
		internal int m_ColumnIndex;
		internal int m_CachedRowIndex;
		internal bool m_bVisible;
		internal bool m_bFixed;
		internal bool m_bIsParentable;
		internal bool m_bAllowClose;
		internal bool m_bAllowDock;
		internal bool m_bAllowFloat;
		internal bool m_bAllowHide;
		internal bool m_bAllowResize;
		internal bool m_bLockPosition;
		internal bool m_bLockSize;
		internal bool m_bShowCaption;
		internal bool m_bShowGrip;
		private Point m_MoveOffset;
		private bool m_bMoving;
	}

	/// <summary>
	/// The menu bar: a docking toolbar of text commands whose menus open when a command is
	/// pressed anywhere; while one is open, moving to another command opens its menu at once.
	/// Alt (with the manager) selects its first command for the keyboard.
	/// </summary>
	[ToolboxItem(false)]
	public class NMenuBar : NDockingToolbar
	{
		public NMenuBar()
		{
		}

		public NMenuBar(NCommandBarsManager manager) : this()
		{
			CommandBarsManager = manager;
		}

		protected override void InitDefault()
		{
			base.InitDefault();
			DefaultStyle = CommandStyle.Text;
			DropDownDelayEnabled = false;
			TooltipsEnabled = false;
		}

		public override string ToString()
		{
			return Text.Length == 0 ? "Nevron Menu Bar" : Text;
		}

		protected override NCommandRenderer CreateRendererCore()
		{
			return new MenuBarRenderer(this);
		}

		/// <summary>
		/// A menu bar command opens its menu wherever it is pressed.
		/// </summary>
		protected internal override Rectangle GetArrowRect(NCommand comm)
		{
			return comm.m_State.m_Bounds;
		}
	}

	/// <summary>
	/// The toolbars of a command bars manager. Adding one places it at its dock (or floats it)
	/// once the manager has a host; clearing or disposing disposes them.
	/// </summary>
	public class NDockingToolbarCollection : CollectionBase, IDisposable
	{
		public NDockingToolbarCollection(NCommandBarsManager manager)
		{
			CommandBarsManager = manager;
		}

		public NDockingToolbar this[int index]
		{
			get
			{
				return (NDockingToolbar)List[index];
			}
		}

		public int Add(NDockingToolbar toolbar)
		{
			return List.Add(toolbar);
		}

		public void Remove(NDockingToolbar toolbar)
		{
			List.Remove(toolbar);
		}

		public bool Contains(NDockingToolbar toolbar)
		{
			return List.Contains(toolbar);
		}

		/// <summary>
		/// The first menu bar, or null.
		/// </summary>
		public NMenuBar GetMenu()
		{
			foreach(NDockingToolbar toolbar in InnerList)
			{
				if(toolbar is NMenuBar)
					return (NMenuBar)toolbar;
			}
			return null;
		}

		/// <summary>
		/// Clicks the first command of a toolbar whose shortcut the key is.
		/// </summary>
		public bool ProcessShortcut(KeyEventArgs e)
		{
			foreach(NDockingToolbar toolbar in InnerList)
			{
				if(toolbar.ProcessShortcut(e))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the mnemonic of the menu bar's commands (or the other toolbars').
		/// </summary>
		public bool ProcessMnemonic(char charCode)
		{
			NMenuBar menu = GetMenu();
			if(menu != null && menu.ProcessMnemonicKey(charCode))
				return true;
			foreach(NDockingToolbar toolbar in InnerList)
			{
				if(toolbar != menu && toolbar.ProcessMnemonicKey(charCode))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Places every toolbar at its dock (or floating) in the manager's host.
		/// </summary>
		internal void SetParent(bool show)
		{
			foreach(NDockingToolbar toolbar in InnerList)
				Place(toolbar, show);
		}

		private void Place(NDockingToolbar toolbar, bool show)
		{
			if(CommandBarsManager == null || CommandBarsManager.HostControl == null || toolbar.m_bIsParentable)
				return;
			if(toolbar.m_DockStyle == DockStyle.None)
			{
				toolbar.MakeFloating(CommandBarsManager.ComputeFloatingPoint(Point.Empty), show);
				return;
			}
			toolbar.RealignToolbar(toolbar.m_DockStyle);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			NDockingToolbar toolbar = (NDockingToolbar)value;
			toolbar.CommandBarsManager = CommandBarsManager;
			if(toolbar.Palette != null && CommandBarsManager != null)
				toolbar.Palette.Copy(CommandBarsManager.Palette);
			Place(toolbar, true);
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			NDockingToolbar toolbar = (NDockingToolbar)value;
			if(!toolbar.IsDisposing)
				toolbar.Detach();
		}

		protected override void OnClear()
		{
			ArrayList toolbars = new ArrayList(InnerList);
			InnerList.Clear();
			foreach(NDockingToolbar toolbar in toolbars)
				toolbar.Dispose();
			base.OnClear();
		}

		public void Dispose()
		{
			if(IsDisposed)
				return;
			IsDisposed = true;
			Clear();
		}

		internal NCommandBarsManager CommandBarsManager;
		internal bool IsDisposed;
	}

	/// <summary>
	/// The small tool window a floating toolbar lives in: its caption is the toolbar's text, it
	/// sizes to the toolbar, closing it hides the toolbar, and a double click on the caption docks
	/// the toolbar again where it came from.
	/// </summary>
	[ToolboxItem(false)]
	public class ToolbarHostForm : Form
	{
		internal ToolbarHostForm(NDockingToolbar toolbar)
		{
			Toolbar = toolbar;
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			MaximizeBox = false;
			MinimizeBox = false;
			Text = toolbar.Text;
			NCommandBarsManager manager = toolbar.CommandBarsManager;
			if(manager != null && manager.HostControl != null)
				Owner = manager.HostControl.FindForm();
			toolbar.Resize += new EventHandler(OnToolbarResize);
			toolbar.TextChanged += new EventHandler(OnToolbarTextChanged);
		}

		/// <summary>
		/// Sizes the window so the toolbar fills its client area.
		/// </summary>
		internal void FitToToolbar()
		{
			if(Toolbar != null)
				ClientSize = Toolbar.Size;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if(Toolbar == null || Toolbar.IsDisposing)
				return;
			// Closing only hides the toolbar, which can be shown again.
			e.Cancel = true;
			if(Toolbar.m_bAllowClose)
				Toolbar.Visible = false;
		}

		protected override void WndProc(ref Message m)
		{
			// A double click on the caption docks the toolbar where it was docked last.
			if(m.Msg == WM_NCLBUTTONDBLCLK && Toolbar != null && Toolbar.m_bAllowDock)
			{
				Toolbar.RealignToolbar(Toolbar.m_FloatState.m_DockStyle);
				return;
			}
			base.WndProc(ref m);
		}

		private void OnToolbarResize(object sender, EventArgs e)
		{
			FitToToolbar();
		}

		private void OnToolbarTextChanged(object sender, EventArgs e)
		{
			if(Toolbar != null)
				Text = Toolbar.Text;
		}

		/// <summary>
		/// Lets go of the toolbar before the window goes away.
		/// </summary>
		internal void ReleaseToolbar()
		{
			if(Toolbar == null)
				return;
			Toolbar.Resize -= new EventHandler(OnToolbarResize);
			Toolbar.TextChanged -= new EventHandler(OnToolbarTextChanged);
			Toolbar = null;
		}

		private const int WM_NCLBUTTONDBLCLK = 0x00A3;

		internal NDockingToolbar Toolbar;
	}
}
