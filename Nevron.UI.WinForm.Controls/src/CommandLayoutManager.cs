using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// One arranged row (or column) of commands: where it starts and how big it is.
	/// </summary>
	internal class MenuLayoutItem
	{
		internal MenuLayoutItem(Point location, Size size)
		{
			m_Location = location;
			m_Size = size;
		}

		internal Point m_Location;
		internal Size m_Size;
	}

	/// <summary>
	/// Places the commands of a command parent according to its CommandLayout: in one row, one
	/// column, a column as wide as the widest command (menus), or rows/columns that wrap at the
	/// parent's extent. The arranged rows are kept in m_VisualsPool.
	/// </summary>
	internal class CommandLayoutManager
	{
		internal CommandLayoutManager(NCommandParent parent)
		{
			m_Parent = parent;
			m_VisualsPool = new ArrayList();
		}

		/// <summary>
		/// Arranges the commands inside the parent's current size.
		/// </summary>
		internal void Arrange()
		{
			switch(m_Parent.CurrentLayout)
			{
				case CommandLayout.HorizontalWrapping:
					ArrangeHorizontalWrapping(m_Parent.Width);
					break;
				case CommandLayout.VerticalWrapping:
					ArrangeVerticalWrapping(m_Parent.Height);
					break;
				case CommandLayout.VerticalSingleColumn:
					ArrangeVerticalWrapping(int.MaxValue);
					break;
				case CommandLayout.VerticalMaxWidth:
					ArrangeMaxWidth();
					break;
				default:
					ArrangeHorizontalWrapping(int.MaxValue);
					break;
			}
		}

		/// <summary>
		/// Lays the commands out left to right, starting a new row when the next command would pass
		/// the given width.
		/// </summary>
		internal void ArrangeHorizontalWrapping(int width)
		{
			m_VisualsPool.Clear();
			Point origin = GetOrigin(true);
			int x = origin.X, y = origin.Y, rowHeight = 0, rowStart = 0;
			int right = width == int.MaxValue ? int.MaxValue : width - 2;
			ArrayList commands = GetArrangeable();

			for(int i = 0; i < commands.Count; i++)
			{
				NCommand comm = (NCommand)commands[i];
				Size size = comm.m_State.m_Bounds.Size;
				int gap = comm.m_Properties.m_BeginGroup && x != origin.X ? GroupGap : 0;

				comm.m_State.m_Wrapped = false;
				if(x != origin.X && x + gap + size.Width > right)
				{
					AddRow(new Point(origin.X, y), x - origin.X, rowHeight, commands, rowStart, i, true);
					y += rowHeight + 1;
					x = origin.X;
					gap = 0;
					rowHeight = 0;
					rowStart = i;
					comm.m_State.m_Wrapped = true;
				}
				x += gap;
				comm.SetLocation(new Point(x, y));
				x += size.Width;
				rowHeight = Math.Max(rowHeight, size.Height);
			}
			if(commands.Count > rowStart)
				AddRow(new Point(origin.X, y), x - origin.X, rowHeight, commands, rowStart, commands.Count, true);
		}

		/// <summary>
		/// Lays the commands out top to bottom, starting a new column when the next command would
		/// pass the given height.
		/// </summary>
		internal void ArrangeVerticalWrapping(int height)
		{
			m_VisualsPool.Clear();
			Point origin = GetOrigin(false);
			int x = origin.X, y = origin.Y, colWidth = 0, colStart = 0;
			int bottom = height == int.MaxValue ? int.MaxValue : height - 2;
			ArrayList commands = GetArrangeable();

			for(int i = 0; i < commands.Count; i++)
			{
				NCommand comm = (NCommand)commands[i];
				Size size = comm.m_State.m_Bounds.Size;
				int gap = comm.m_Properties.m_BeginGroup && y != origin.Y ? GroupGap : 0;

				comm.m_State.m_Wrapped = false;
				if(y != origin.Y && y + gap + size.Height > bottom)
				{
					AddRow(new Point(x, origin.Y), colWidth, y - origin.Y, commands, colStart, i, false);
					x += colWidth + 1;
					y = origin.Y;
					gap = 0;
					colWidth = 0;
					colStart = i;
					comm.m_State.m_Wrapped = true;
				}
				y += gap;
				comm.SetLocation(new Point(x, y));
				y += size.Height;
				colWidth = Math.Max(colWidth, size.Width);
			}
			if(commands.Count > colStart)
				AddRow(new Point(x, origin.Y), colWidth, y - origin.Y, commands, colStart, commands.Count, false);
		}

		/// <summary>
		/// The size the arranged commands take, with the space before the first row or column.
		/// </summary>
		internal Size GetPrefferedSize()
		{
			// Wrapping layouts are measured as last arranged (against the extent the caller gave);
			// the others are arranged afresh, as their size does not depend on the parent's.
			if(m_VisualsPool.Count == 0 || !IsWrapping)
				ArrangeForSize();

			Rectangle bounds = Rectangle.Empty;
			foreach(MenuLayoutItem row in m_VisualsPool)
			{
				Rectangle r = new Rectangle(row.m_Location, row.m_Size);
				bounds = bounds.IsEmpty ? r : Rectangle.Union(bounds, r);
			}

			Point origin = GetOrigin(!IsVertical);
			Size size = new Size(bounds.Right - origin.X, bounds.Bottom - origin.Y);
			if(m_Parent.ShowCaption)
				size.Height += m_Parent.ContentHeight;
			return new Size(Math.Max(0, size.Width), Math.Max(0, size.Height));
		}

		/// <summary>
		/// The height of a menu that is too tall for the working area: the commands that fit
		/// between the two scroll buttons.
		/// </summary>
		internal int GetPrefferedBreakedHeight()
		{
			int available = SystemInformation.WorkingArea.Height - 4 - 2 * ScrollButtonBand;
			int height = 0;
			foreach(NCommand comm in GetArrangeable())
			{
				int h = comm.m_State.m_Bounds.Height + (comm.m_Properties.m_BeginGroup ? GroupGap : 0);
				if(height + h > available)
					break;
				height += h;
			}
			return height + 2 * ScrollButtonBand;
		}

		/// <summary>
		/// Gets the layout itself: the rows it keeps are read through here.
		/// </summary>
		internal CommandLayoutManager m_cPanel
		{
			get
			{
				return this;
			}
		}

		private void ArrangeForSize()
		{
			Arrange();
		}

		/// <summary>
		/// Menus: one column, every command as wide as the widest one.
		/// </summary>
		private void ArrangeMaxWidth()
		{
			m_VisualsPool.Clear();
			Point origin = GetOrigin(false);
			ArrayList commands = GetArrangeable();
			int width = 0;
			foreach(NCommand comm in commands)
				width = Math.Max(width, comm.m_State.m_Bounds.Width);

			int y = origin.Y;
			foreach(NCommand comm in commands)
			{
				if(comm.m_Properties.m_BeginGroup && y != origin.Y)
					y += GroupGap;
				comm.m_State.m_Bounds.Width = width;
				comm.SetLocation(new Point(origin.X, y));
				y += comm.m_State.m_Bounds.Height;
			}
			if(commands.Count > 0)
				m_VisualsPool.Add(new MenuLayoutItem(origin, new Size(width, y - origin.Y)));
		}

		private void AddRow(Point location, int width, int height, ArrayList commands, int start, int end, bool horizontal)
		{
			// The commands of a row share its height (or a column's width), so they line up.
			for(int i = start; i < end; i++)
			{
				NCommand comm = (NCommand)commands[i];
				if(comm.commandKind == CommandKind.ControlHost)
					continue;
				if(horizontal)
					comm.m_State.m_Bounds.Height = height;
				else
					comm.m_State.m_Bounds.Width = width;
			}
			m_VisualsPool.Add(new MenuLayoutItem(location, new Size(width, height)));
		}

		private ArrayList GetArrangeable()
		{
			if(m_Parent.CommandItems == null)
				return new ArrayList();
			return m_Parent.CommandItems.GetCommands(CommandKind.Arrangeable, false);
		}

		/// <summary>
		/// Where the first command goes: past the border, the gripper (along the rows) and the
		/// caption.
		/// </summary>
		private Point GetOrigin(bool horizontal)
		{
			int gripper = m_Parent.ShowGripper ? m_Parent.ContentWidth : 0;
			int caption = m_Parent.ShowCaption ? m_Parent.ContentHeight : 0;
			if(m_Parent is NMenuWindow)
				return new Point(2, 2);
			if(horizontal)
				return new Point(2 + gripper, 3 + caption);
			return new Point(3, 2 + gripper + caption);
		}

		private bool IsWrapping
		{
			get
			{
				return m_Parent.CurrentLayout == CommandLayout.HorizontalWrapping || m_Parent.CurrentLayout == CommandLayout.VerticalWrapping;
			}
		}

		private bool IsVertical
		{
			get
			{
				CommandLayout layout = m_Parent.CurrentLayout;
				return layout == CommandLayout.VerticalSingleColumn || layout == CommandLayout.VerticalWrapping || layout == CommandLayout.VerticalMaxWidth;
			}
		}

		internal const int GroupGap = 6;
		internal const int ScrollButtonBand = 24;

		internal NCommandParent m_Parent;
		internal ArrayList m_VisualsPool;
	}
}
