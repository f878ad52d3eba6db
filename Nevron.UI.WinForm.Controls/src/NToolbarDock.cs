using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The area at one edge of the command bars manager's host that holds docking toolbars in
	/// rows (top/bottom) or columns (left/right). It is as high (or wide) as its rows, and empty
	/// when no toolbar shows.
	/// </summary>
	[ToolboxItem(false)]
	public class NToolbarDock : Control
	{
		public NToolbarDock()
		{
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			m_Renderer = new NControlRenderer(this);
			m_arrToolbars = new ArrayList();
			m_Rows = new Hashtable();
			SnapDistance = 10;
		}

		public NToolbarDock(NCommandBarsManager manager) : this()
		{
			CommandBarsManager = manager;
		}

		#region Toolbars

		/// <summary>
		/// Puts a toolbar into the dock at a place in its order, on its cached row or a new last
		/// row.
		/// </summary>
		internal void InsertChildAt(NDockingToolbar toolbar, int index)
		{
			if(toolbar.m_Panel != null && toolbar.m_Panel != this)
				toolbar.m_Panel.RemoveToolbar(toolbar);

			m_arrToolbars.Remove(toolbar);
			index = Math.Max(0, Math.Min(index, m_arrToolbars.Count));
			m_arrToolbars.Insert(index, toolbar);
			if(!m_Rows.ContainsKey(toolbar))
				m_Rows[toolbar] = toolbar.m_CachedRowIndex >= 0 ? toolbar.m_CachedRowIndex : RowCount;

			toolbar.m_DockStyle = Dock;
			if(toolbar.Parent != this)
				toolbar.Parent = this;
			// Laid out before the dock follows its size: a move from within its resize is undone on Mono.
			toolbar.ApplyDockStyleLayout();
			if(toolbar.m_Panel != this)
				toolbar.SizeChanged += new EventHandler(OnToolbarSizeChanged);
			toolbar.m_Panel = this;
			UpdateRows(false);
		}

		internal void RemoveToolbar(NDockingToolbar toolbar)
		{
			if(toolbar.m_Panel == this)
				toolbar.SizeChanged -= new EventHandler(OnToolbarSizeChanged);
			m_arrToolbars.Remove(toolbar);
			m_Rows.Remove(toolbar);
			toolbar.m_Panel = null;
			if(toolbar.Parent == this)
				toolbar.Parent = null;
			UpdateRows(false);
		}

		private void OnToolbarSizeChanged(object sender, EventArgs e)
		{
			UpdateRows(false);
		}

		internal int GetRowIndex(NDockingToolbar toolbar)
		{
			object row = m_Rows[toolbar];
			return row == null ? -1 : (int)row;
		}

		internal void SetRowIndex(NDockingToolbar toolbar, int row)
		{
			if(!m_Rows.ContainsKey(toolbar))
				return;
			m_Rows[toolbar] = Math.Max(0, row);
			UpdateRows(false);
		}

		private int RowCount
		{
			get
			{
				int count = 0;
				foreach(int row in m_Rows.Values)
					count = Math.Max(count, row + 1);
				return count;
			}
		}

		#endregion

		#region Layout

		/// <summary>
		/// Places the visible toolbars row by row (each keeps its own row, in the dock's order) and
		/// sizes the dock to the rows.
		/// </summary>
		internal void UpdateRows(bool refresh)
		{
			if(SuspendCount > 0 || IsDisposed)
				return;

			bool vertical = IsVertical;
			// Rows are renumbered 0, 1, ... in order, dropping empty ones.
			ArrayList rows = new ArrayList();
			foreach(NDockingToolbar toolbar in m_arrToolbars)
			{
				int row = GetRowIndex(toolbar);
				if(!rows.Contains(row))
					rows.Add(row);
			}
			rows.Sort();

			int offset = 0;
			foreach(int row in rows)
			{
				int x = 0, thickness = 0;
				foreach(NDockingToolbar toolbar in m_arrToolbars)
				{
					if(GetRowIndex(toolbar) != row)
						continue;
					m_Rows[toolbar] = rows.IndexOf(row);
					if(!toolbar.m_bVisible)
						continue;

					Size size = toolbar.Size;
					int along = vertical ? toolbar.m_Location.Y : toolbar.m_Location.X;
					x = Math.Max(x, along);
					toolbar.Location = vertical ? new Point(offset, x) : new Point(x, offset);
					x += vertical ? size.Height : size.Width;
					thickness = Math.Max(thickness, vertical ? size.Width : size.Height);
				}
				offset += thickness;
			}

			if(vertical)
				Width = offset;
			else
				Height = offset;

			if(refresh)
				Invalidate(true);
		}

		/// <summary>
		/// Lays out each toolbar's commands along the dock's edge again.
		/// </summary>
		internal void RefreshDockLayouts()
		{
			if(SuspendCount > 0)
				return;
			foreach(NDockingToolbar toolbar in m_arrToolbars)
				toolbar.ApplyDockStyleLayout();
		}

		private bool IsVertical
		{
			get
			{
				return Dock == DockStyle.Left || Dock == DockStyle.Right;
			}
		}

		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged(e);
			foreach(NDockingToolbar toolbar in m_arrToolbars)
				toolbar.m_DockStyle = Dock;
			RefreshDockLayouts();
			UpdateRows(false);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			NDockingToolbar toolbar = e.Control as NDockingToolbar;
			if(toolbar != null && toolbar.m_Panel == this)
				RemoveToolbar(toolbar);
		}

		protected override Size DefaultSize
		{
			get
			{
				return new Size(0, 0);
			}
		}

		#endregion

		#region Palette

		/// <summary>
		/// Gets the palette the dock is painted with.
		/// </summary>
		[Browsable(false)]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
		}

		/// <summary>
		/// Copies a palette into the dock's and gives it to its toolbars.
		/// </summary>
		public void ApplyPalette(NPalette palette)
		{
			if(palette != null)
				m_Renderer.m_Palette.Copy(palette);
			NUIManager.UpdateChildControls(this, Palette);
			Invalidate(true);
		}

		#endregion

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			m_Renderer.DrawParentBackground(e.Graphics);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && m_Renderer != null)
				m_Renderer.Dispose();
			base.Dispose(disposing);
		}

		[NonSerialized]
		internal NControlRenderer m_Renderer;
		[NonSerialized]
		internal NCommandBarsManager CommandBarsManager;
		internal ArrayList m_arrToolbars;
		internal Hashtable m_Rows;
		internal int SnapDistance;
		internal int SuspendCount;
	}
}
