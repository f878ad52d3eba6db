/*
 * A fixed palette of 40 colours shown as an 8-by-5 grid of cells, plus a small dialog built on it.
 * The pane sizes itself from the cell size, margin and spacing, and maps points to cell indexes
 * and indexes back to rectangles with the same arithmetic. It tracks a hot cell (mouse or arrow
 * keys) apart from the picked colour. A click, Enter or Space on a cell sets the colour and raises
 * ColorChanged; the dialog sets its first colour quietly and closes with OK on the first
 * ColorChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NColorPane
	/// <summary>
	/// A grid of colour cells (8 columns, 5 rows). Clicking a cell, or pressing Enter or Space on
	/// the cell under the arrow keys, picks its colour and raises ColorChanged.
	/// </summary>
	[ToolboxItem(false)]
	public class NColorPane : Control
	{
		public NColorPane()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint |
				ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			m_Color = Color.Empty;
			m_HotIndex = -1;
			m_CellSize = new Size(18, 18);
			// The control takes the grid's size at once; with 18-pixel cells that is 2*2 + 8*18 +
			// 7*1 = 155 wide and 2*2 + 5*18 + 4*1 = 98 high.
			UpdateSize();
		}

		#region Properties
		/// <summary>
		/// The picked colour; setting it selects the matching cell and raises ColorChanged.
		/// </summary>
		public Color Color
		{
			get { return m_Color; }
			set
			{
				// Setting an equal colour raises nothing; Color equality also compares names,
				// while OnPaint matches cells by ARGB alone.
				if (m_Color == value)
					return;
				SetColor(value);
				OnColorChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The size of one cell, its frame included.
		/// </summary>
		public Size MinimumCommandSize
		{
			get { return m_CellSize; }
			set
			{
				// Each side is at least 6 pixels, so the swatch that OnPaint insets by 3 pixels
				// per side never gets a negative size.
				m_CellSize = new Size(Math.Max(6, value.Width), Math.Max(6, value.Height));
				UpdateSize();
				Invalidate();
			}
		}
		#endregion

		#region Events
		public event EventHandler ColorChanged;

		protected virtual void OnColorChanged(EventArgs e)
		{
			if (ColorChanged != null)
				ColorChanged(this, e);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the colour without raising ColorChanged.
		/// </summary>
		public void SetColor(Color color)
		{
			m_Color = color;
			Invalidate();
		}

		/// <summary>
		/// The index of the cell at the point, or -1.
		/// </summary>
		internal int CellFromPoint(Point pt)
		{
			// Integer division finds the slot (cell plus gap) that holds the point; e.g. x = 25
			// gives (25 - 2) / 19 = 1. Division truncates towards zero, so x = 0 would also give
			// column 0, which is why the margin test comes first.
			int col = (pt.X - CellMargin) / (m_CellSize.Width + Spacing);
			int row = (pt.Y - CellMargin) / (m_CellSize.Height + Spacing);
			if (pt.X < CellMargin || pt.Y < CellMargin || col >= Columns || row >= s_Colors.Length / Columns)
				return -1;
			// A point in the gap after a cell lands in that cell's slot but outside its rectangle;
			// e.g. x = 20 gives column 0, whose cell covers x 2 to 19.
			if (!GetCellRect(row * Columns + col).Contains(pt))
				return -1;
			return row * Columns + col;
		}

		private Rectangle GetCellRect(int index)
		{
			int col = index % Columns;
			int row = index / Columns;
			return new Rectangle(CellMargin + col * (m_CellSize.Width + Spacing), CellMargin + row * (m_CellSize.Height + Spacing),
				m_CellSize.Width, m_CellSize.Height);
		}

		private void UpdateSize()
		{
			int rows = s_Colors.Length / Columns;
			Size = new Size(2 * CellMargin + Columns * m_CellSize.Width + (Columns - 1) * Spacing,
				2 * CellMargin + rows * m_CellSize.Height + (rows - 1) * Spacing);
		}

		private void Pick(int index)
		{
			// -1 comes from a click in a margin or gap, or from Enter before any cell was hot. A
			// valid index always raises ColorChanged, even when it holds the current colour.
			if (index < 0)
				return;
			m_Color = s_Colors[index];
			Invalidate();
			OnColorChanged(EventArgs.Empty);
		}
		#endregion

		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			using (SolidBrush back = new SolidBrush(BackColor))
				g.FillRectangle(back, ClientRectangle);

			for (int i = 0; i < s_Colors.Length; i++)
			{
				Rectangle r = GetCellRect(i);
				// More than one cell can match when the table holds a colour twice; the hot frame
				// colour wins over the selected one.
				bool selected = s_Colors[i].ToArgb() == m_Color.ToArgb();
				if (i == m_HotIndex || selected)
				{
					using (Pen frame = new Pen(i == m_HotIndex ? SystemColors.Highlight : SystemColors.ControlDarkDark))
						g.DrawRectangle(frame, r.X, r.Y, r.Width - 1, r.Height - 1);
				}

				Rectangle cell = Rectangle.Inflate(r, -3, -3);
				using (SolidBrush brush = new SolidBrush(s_Colors[i]))
					g.FillRectangle(brush, cell);
				g.DrawRectangle(SystemPens.ControlDark, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			int index = CellFromPoint(new Point(e.X, e.Y));
			// Moving inside the same cell, or over gaps, causes no repaint.
			if (index == m_HotIndex)
				return;
			m_HotIndex = index;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_HotIndex = -1;
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left)
				Pick(CellFromPoint(new Point(e.X, e.Y)));
		}

		/// <summary>
		/// Without this the arrow keys would move focus between controls and never reach OnKeyDown.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// With no hot cell the arrows count from cell 0.
			int index = m_HotIndex < 0 ? 0 : m_HotIndex;
			switch (e.KeyCode)
			{
				case Keys.Left: index--; break;
				case Keys.Right: index++; break;
				case Keys.Up: index -= Columns; break;
				case Keys.Down: index += Columns; break;
				case Keys.Enter:
				case Keys.Space:
					Pick(m_HotIndex);
					return;
				default:
					return;
			}
			// Indexes run row by row, so Left from index 8 moves to 7, the end of the row above;
			// moves past either end stop at the first or last cell.
			m_HotIndex = Math.Max(0, Math.Min(s_Colors.Length - 1, index));
			Invalidate();
		}
		#endregion

		#region Fields
		private const int Columns = 8;
		private const int CellMargin = 2;
		private const int Spacing = 1;

		private static readonly Color[] s_Colors = new Color[]
		{
			Color.Black, Color.FromArgb(153, 51, 0), Color.FromArgb(51, 51, 0), Color.FromArgb(0, 51, 0),
			Color.FromArgb(0, 51, 102), Color.FromArgb(0, 0, 128), Color.FromArgb(51, 51, 153), Color.FromArgb(51, 51, 51),
			Color.FromArgb(128, 0, 0), Color.FromArgb(255, 102, 0), Color.FromArgb(128, 128, 0), Color.FromArgb(0, 128, 0),
			Color.FromArgb(0, 128, 128), Color.FromArgb(0, 0, 255), Color.FromArgb(102, 102, 153), Color.FromArgb(128, 128, 128),
			Color.FromArgb(255, 0, 0), Color.FromArgb(255, 153, 0), Color.FromArgb(153, 204, 0), Color.FromArgb(51, 153, 102),
			Color.FromArgb(51, 204, 204), Color.FromArgb(51, 102, 255), Color.FromArgb(128, 0, 128), Color.FromArgb(153, 153, 153),
			Color.FromArgb(255, 0, 255), Color.FromArgb(255, 204, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 255, 0),
			Color.FromArgb(0, 255, 255), Color.FromArgb(0, 204, 255), Color.FromArgb(153, 51, 102), Color.FromArgb(192, 192, 192),
			Color.FromArgb(255, 153, 204), Color.FromArgb(255, 204, 153), Color.FromArgb(255, 255, 153), Color.FromArgb(204, 255, 204),
			Color.FromArgb(204, 255, 255), Color.FromArgb(153, 204, 255), Color.FromArgb(204, 153, 255), Color.White
		};

		internal Color m_Color;
		internal Size m_CellSize;
		internal int m_HotIndex;
		#endregion
	}
	#endregion

	#region NColorDialog
	/// <summary>
	/// A dialog that picks a colour from a colour pane; a click on a cell closes it with OK.
	/// </summary>
	public class NColorDialog : Form
	{
		public NColorDialog(Color color)
		{
			Text = "Colors";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			m_Pane = new NColorPane();
			// SetColor raises no ColorChanged, so the starting colour does not close the dialog
			// with OK.
			m_Pane.SetColor(color);
			m_Pane.Location = new Point(8, 8);
			m_Pane.ColorChanged += new EventHandler(OnPaneColorChanged);

			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			// 75 is the default Button width, so the button's right edge meets the pane's.
			cancel.Location = new Point(m_Pane.Right - 75, m_Pane.Bottom + 8);
			CancelButton = cancel;

			ClientSize = new Size(m_Pane.Right + 8, cancel.Bottom + 8);
			Controls.Add(m_Pane);
			Controls.Add(cancel);
		}

		/// <summary>
		/// The picked colour.
		/// </summary>
		internal Color l1IllllIl
		{
			get { return m_Pane.Color; }
		}

		private void OnPaneColorChanged(object sender, EventArgs e)
		{
			// On a dialog shown modally, setting DialogResult closes it.
			DialogResult = DialogResult.OK;
		}

		internal readonly NColorPane m_Pane;
	}
	#endregion
}
