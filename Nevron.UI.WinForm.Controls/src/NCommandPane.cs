using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The control of a command group: its commands in a grid of equal cells (ColumnCount
	/// columns, or one row when 0), each a command image with a small margin. A click on a
	/// cell's command goes on to the bar or menu that hosts the group.
	/// </summary>
	[ToolboxItem(false)]
	public class NCommandPane : NCommandParent
	{
		public NCommandPane()
		{
		}

		internal NCommandPane(NCommandGroup group) : this()
		{
			m_Group = group;
		}

		protected override void InitDefault()
		{
			base.InitDefault();
			ShowGripper = false;
			TooltipsEnabled = true;
			CurrentLayout = CommandLayout.HorizontalWrapping;
			BackgroundMode = BackgroundType.Transparent;
		}

		/// <summary>
		/// Gets the command in the cell at a point of the pane.
		/// </summary>
		public NCommand HitTest(Point pt)
		{
			return CommandItems[pt];
		}

		/// <summary>
		/// Gets or sets the number of columns (0: all commands in one row).
		/// </summary>
		[DefaultValue(0)]
		public int ColumnCount
		{
			get
			{
				return m_ColumnCount;
			}
			set
			{
				m_ColumnCount = Math.Max(0, value);
				UpdateCommands(true, true);
			}
		}

		/// <summary>
		/// Gets or sets how the commands of the pane are drawn.
		/// </summary>
		public CommandStyle PaneStyle
		{
			get
			{
				return DefaultStyle;
			}
			set
			{
				DefaultCommandStyle = value;
			}
		}

		internal Size CellSize
		{
			get
			{
				return new Size(ImageSizeValue.Width + 2 * CellMargin, ImageSizeValue.Height + 2 * CellMargin);
			}
		}

		protected internal override void MeasureCommand(MeasureCommandEventArgs args)
		{
			args.m_Size = CellSize;
		}

		/// <summary>
		/// The grid's size: the columns by as many rows as the commands need.
		/// </summary>
		protected internal override Size GetMinSize()
		{
			int count = CommandItems == null ? 0 : CommandItems.GetCommands(CommandKind.Arrangeable, false).Count;
			int columns = m_ColumnCount > 0 ? m_ColumnCount : Math.Max(1, count);
			int rows = Math.Max(1, (count + columns - 1) / columns);
			Size cell = CellSize;
			return new Size(columns * cell.Width + 4, rows * cell.Height + 6);
		}

		protected internal override void SetSize()
		{
			Size = GetMinSize();
		}

		/// <summary>
		/// A command clicked in the pane is a click of the bar or menu hosting the group.
		/// </summary>
		protected internal override void OnCommandClick(CommandEventArgs args)
		{
			base.OnCommandClick(args);
			NCommandParent top = m_Group != null ? m_Group.TopLevelParent : null;
			if(top == null || top == this)
				return;
			CommandBarsManager = top.CommandBarsManager;
			top.OnCommandClick(args);
		}

		internal const int CellMargin = 3;
		internal NCommandGroup m_Group;
		internal int m_ColumnCount;
	}

	public partial class NCommandGroup
	{
		/// <summary>
		/// Creates the pane that holds the group's commands.
		/// </summary>
		protected virtual Control CreatePaneCore()
		{
			return new NCommandPane(this);
		}
	}
}
