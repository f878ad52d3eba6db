using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Draws the items of a list box: the check box, the image (in a column of its own when the
	/// list shows a column on the left), the text, the hovered (selected) fill and frame and the
	/// focus rectangle, in the colours of its palette. UpdateRects lays an item out into
	/// m_CheckRect, m_ImageRect, m_TextRect, m_FillRect and m_FocusRect.
	/// </summary>
	public class NListBoxRenderer : NControlRenderer
	{
		#region Constructors

		public NListBoxRenderer(NListBox list) : base(list)
		{
			m_StringFormat.LineAlignment = StringAlignment.Center;
			m_StringFormat.FormatFlags |= StringFormatFlags.NoWrap;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lays item out: the check box at the left, then the image (centred in a column as wide
		/// as the image and the item are high, plus 6 pixels, when a column is shown), then the
		/// text up to the right edge. g may be null.
		/// </summary>
		protected internal virtual void UpdateRects(Graphics g, NListBoxItem item)
		{
			Rectangle rect = item.ItemRect;
			m_FillRect = rect;
			int x = rect.X;

			if (m_List.checkBoxesEnabled)
			{
				int size = Math.Max(0, Math.Min(13, rect.Height - 2));
				m_CheckRect = new Rectangle(x + 2, rect.Y + (rect.Height - size) / 2, size, size);
				x = m_CheckRect.Right + 2;
			}
			else
				m_CheckRect = Rectangle.Empty;

			Size imageSize = GetImageSize(item);
			int columnWidth = 0;
			if (m_bUseColumnOnLeft)
				columnWidth = Math.Max(imageSize.Width, rect.Height) + 6;
			else if (m_List.assignedImageList != null && imageSize.Width > 0)
				columnWidth = imageSize.Width + 4;

			m_ColumnRect = new Rectangle(x, rect.Y, columnWidth, rect.Height);
			m_ImageRect = columnWidth == 0 ? Rectangle.Empty : new Rectangle(x + (columnWidth - imageSize.Width) / 2, rect.Y + (rect.Height - imageSize.Height) / 2, imageSize.Width, imageSize.Height);
			m_TextRect = Rectangle.FromLTRB(x + columnWidth, rect.Y, Math.Max(x + columnWidth, rect.Right), rect.Bottom);
			m_FocusRect = m_TextRect;
			m_FocusRect.Width = Math.Max(0, m_FocusRect.Width - 1);
			m_FocusRect.Height = Math.Max(0, m_FocusRect.Height - 1);
		}

		/// <summary>
		/// Draws item: hovered (selected) items are filled with the hover fill and framed while the
		/// list has the focus, the others get the column and the back colour under the text.
		/// </summary>
		public virtual void DrawItem(Graphics g, NListBoxItem item)
		{
			if (m_List == null || item.ItemRect.Width <= 0)
				return;

			m_bUseColumnOnLeft = m_List.columnOnLeft;
			UpdateRects(g, item);

			if (!m_List.Enabled)
			{
				DrawItemDisabled(g, item);
				return;
			}

			NPaletteColorTable colors = m_Palette.m_ColorTable;
			Color textColor;
			if (item.Hovered)
			{
				FillHover(g, m_FillRect, 90f);
				textColor = colors.m_FillHoverBegin.Color;
			}
			else
			{
				m_Brush.Color = colors.m_FillSelection.Color;
				g.FillRectangle(m_Brush, m_FillRect);
				if (m_bUseColumnOnLeft)
					DrawColumn(g, item);
				textColor = colors.m_TextColor.Color;
			}

			DrawImage(g, item);
			if (m_List.checkBoxesEnabled)
				DrawCheckMark(g, item);

			Rectangle textRect = m_TextRect;
			textRect.X += 2;
			textRect.Width -= 2;
			NTextRenderer.DrawText(g, m_List.Font, textRect, item.m_sText, textColor, DrawTextFlags, TextOrientation.Horizontal);

			if (item.m_bFocused && m_List.showFocusRectEnabled)
				DrawFocusRect(g, m_FocusRect, textColor);

			if (!m_List.ShouldDrawItemRect(item))
				return;
			Rectangle frame = m_FillRect;
			frame.Width -= 1;
			frame.Height -= 1;
			m_Pen.Color = colors.m_FillBorderEndShadow.Color;
			g.DrawRectangle(m_Pen, frame);
		}

		/// <summary>
		/// Draws item greyed: the control colour behind, the text and image greyed.
		/// </summary>
		public virtual void DrawItemDisabled(Graphics g, NListBoxItem item)
		{
			m_Brush.Color = m_Palette.m_ColorTable.m_Control.Color;
			g.FillRectangle(m_Brush, m_FillRect);

			Image image = m_List.GetImage(item);
			if (image != null && m_ImageRect.Width > 0)
				DrawImage(g, image, m_ImageRect, true, true);
			if (m_List.checkBoxesEnabled)
				DrawCheckMark(g, item);

			Rectangle textRect = m_TextRect;
			textRect.X += 2;
			textRect.Width -= 2;
			NTextRenderer.DrawText(g, m_List.Font, textRect, item.m_sText, SystemColors.GrayText, DrawTextFlags, TextOrientation.Horizontal);
		}

		/// <summary>
		/// Fills the image column of item in the control colour, with a line at its right.
		/// </summary>
		public virtual void DrawColumn(Graphics g, NListBoxItem item)
		{
			if (m_ColumnRect.Width <= 0)
				return;
			m_Brush.Color = m_Palette.m_ColorTable.m_Control.Color;
			g.FillRectangle(m_Brush, m_ColumnRect);
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlDark.Color;
			g.DrawLine(m_Pen, m_ColumnRect.Right - 1, m_ColumnRect.Top, m_ColumnRect.Right - 1, m_ColumnRect.Bottom - 1);
		}

		/// <summary>
		/// Draws the image of item (from the list's image list) into m_ImageRect.
		/// </summary>
		public virtual void DrawImage(Graphics g, NListBoxItem item)
		{
			Image image = m_List.GetImage(item);
			if (image == null || m_ImageRect.Width <= 0)
				return;
			DrawImage(g, image, m_ImageRect, false, true);
		}

		/// <summary>
		/// Draws the check box (or radio button, by the list's check style) of item into
		/// m_CheckRect, checked as the item is.
		/// </summary>
		public virtual void DrawCheckMark(Graphics g, NListBoxItem item)
		{
			if (m_CheckRect.Width <= 0)
				return;
			ButtonState state = ButtonState.Flat;
			if (item.CheckedValue)
				state |= ButtonState.Checked;
			if (!m_List.Enabled)
				state |= ButtonState.Inactive;
			if (m_List.checkBoxStyle == CheckStyle.Radio)
				ControlPaint.DrawRadioButton(g, m_CheckRect, state);
			else
				ControlPaint.DrawCheckBox(g, m_CheckRect, state);
		}

		/// <summary>
		/// Draws a dotted focus rectangle in color along rect.
		/// </summary>
		public virtual void DrawFocusRect(Graphics g, Rectangle rect, Color color)
		{
			using (Pen pen = new Pen(color))
			{
				pen.DashStyle = DashStyle.Dot;
				g.DrawRectangle(pen, rect);
			}
		}

		/// <summary>
		/// Fills an arrow pointing in direction into rect in the text colour.
		/// </summary>
		protected internal new void DrawArrow(Graphics g, Rectangle rect, Direction direction)
		{
			m_Brush.Color = m_Parent.Enabled ? m_Palette.m_ColorTable.m_TextColor.Color : SystemColors.GrayText;
			DrawArrow(g, m_Brush, rect, direction);
		}

		/// <summary>
		/// Takes over a change of the palette: the list takes its back and text colours.
		/// </summary>
		public override void Update()
		{
			if (m_List != null)
			{
				m_List.BackColor = m_Palette.m_ColorTable.m_FillSelection.Color;
				m_List.ForeColor = m_Palette.m_ColorTable.m_TextColor.Color;
			}
			base.Update();
		}

		/// <summary>
		/// The size an item's image is drawn in: the item's own, else the list's, else 16 by 16
		/// with an image list and none without.
		/// </summary>
		Size GetImageSize(NListBoxItem item)
		{
			if (item.ImageSizeValue != Size.Empty)
				return item.ImageSizeValue;
			if (m_List.itemImageSize != Size.Empty)
				return m_List.itemImageSize;
			if (m_List.assignedImageList != null)
				return m_List.assignedImageList.ImageSize;
			return m_bUseColumnOnLeft ? new Size(16, 16) : Size.Empty;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The list the renderer draws.
		/// </summary>
		internal NListBox m_List
		{
			get { return m_Parent as NListBox; }
		}

		// The name the lists use for the string format.
		internal StringFormat l1II1llI1 { get { return m_StringFormat; } }

		#endregion

		#region Fields

		/// <summary>
		/// The DrawText flags of the item texts: one line, left aligned, centred vertically, cut
		/// with an ellipsis.
		/// </summary>
		internal static int DrawTextFlags = (int)(TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);

		internal bool m_bUseColumnOnLeft;
		internal Rectangle m_CheckRect;
		internal Rectangle m_ImageRect;
		internal Rectangle m_TextRect;
		internal Rectangle m_FillRect;
		internal Rectangle m_FocusRect;
		internal Rectangle m_ColumnRect;

		#endregion
	}

	/// <summary>
	/// Draws a combo box (its border, drop-down button and the chosen item) and the items of its
	/// drop-down list. The Windows colour scheme without a theme gives the classic look: a sunken
	/// border and a raised button; the other schemes a flat border and button in the palette's
	/// colours, highlighted while the combo box is hovered.
	/// </summary>
	public class NComboBoxRenderer : NListBoxRenderer
	{
		#region Constructors

		public NComboBoxRenderer(NComboBoxList list) : base(list)
		{
			m_WingdingFont = new Font("Marlett", 10f);
			m_WingdingFormat = new StringFormat();
			m_WingdingFormat.Alignment = StringAlignment.Center;
			m_WingdingFormat.LineAlignment = StringAlignment.Center;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Draws the border of the combo box along its client rectangle.
		/// </summary>
		public virtual void DrawComboBorder(Graphics g)
		{
			NComboBox combo = Combo;
			if (combo == null)
				return;
			Rectangle rect = combo.ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			if (IsClassic)
			{
				DrawBorder3D(g, rect, BorderStyle3D.Fixed3D, colors.m_Control.Color, colors.ControlBorderInfo.Color);
				return;
			}
			m_Pen.Color = !combo.Enabled ? SystemColors.ControlDark : IsHot(combo) ? colors.m_HoverBorderColor.Color : colors.m_BorderColor.Color;
			g.DrawRectangle(m_Pen, rect);
		}

		/// <summary>
		/// Draws the drop-down button into rect: pushed while the list is dropped, greyed when the
		/// combo box is disabled.
		/// </summary>
		public virtual void DrawButton(Graphics g, Rectangle rect)
		{
			NComboBox combo = Combo;
			if (combo == null || rect.Width <= 0 || rect.Height <= 0)
				return;
			if (IsClassic)
			{
				ButtonState state = !combo.Enabled ? ButtonState.Inactive : combo.Dropped ? ButtonState.Pushed | ButtonState.Flat : ButtonState.Normal;
				ControlPaint.DrawComboButton(g, rect, state);
				return;
			}

			NPaletteColorTable colors = m_Palette.m_ColorTable;
			bool hot = combo.Enabled && IsHot(combo);
			Color back = !hot ? colors.m_Control.Color : combo.Dropped ? colors.PressedLightInfo.Color : colors.HighlightLightInfo.Color;
			m_Brush.Color = back;
			g.FillRectangle(m_Brush, rect);
			if (hot)
			{
				m_Pen.Color = colors.m_HoverBorderColor.Color;
				g.DrawLine(m_Pen, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);
			}
			Rectangle arrow = new Rectangle(rect.X + rect.Width / 2 - 4, rect.Y + rect.Height / 2 - 2, 8, 4);
			DrawArrow(g, arrow, Direction.Down, colors.m_TextColor.Color, combo.Enabled);
		}

		/// <summary>
		/// Draws the chosen item (its image and the combo box's text) into the item rectangle of
		/// the combo box, highlighted while the combo box has the focus and is not dropped.
		/// </summary>
		public virtual void DrawText(Graphics g)
		{
			NComboBox combo = Combo;
			if (combo == null)
				return;
			Rectangle rect = combo.GetItemRect();
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			NPaletteColorTable colors = m_Palette.m_ColorTable;
			bool focused = combo.Enabled && combo.ContainsFocus && !combo.Dropped;
			m_Brush.Color = focused ? colors.HighlightInfo.Color : combo.Enabled ? combo.BackColor : colors.m_Control.Color;
			g.FillRectangle(m_Brush, rect);

			int x = rect.X + 1;
			NListBoxItem item = combo.CurrentItem;
			Image image = item != null ? m_List.GetImage(item) : null;
			if (image != null)
			{
				int size = Math.Min(16, rect.Height);
				Rectangle imageRect = new Rectangle(x, rect.Y + (rect.Height - size) / 2, size, size);
				DrawImage(g, image, imageRect, !combo.Enabled, true);
				x = imageRect.Right + 3;
			}

			Color textColor = !combo.Enabled ? SystemColors.GrayText : focused ? colors.HighlightTextInfo.Color : colors.m_TextColor.Color;
			Rectangle textRect = Rectangle.FromLTRB(x, rect.Y, Math.Max(x, rect.Right), rect.Bottom);
			NTextRenderer.DrawText(g, combo.Font, textRect, combo.Text, textColor, DrawTextFlags, TextOrientation.Horizontal);
			if (focused)
				ControlPaint.DrawFocusRectangle(g, rect, textColor, colors.HighlightInfo.Color);
		}

		public override void Dispose()
		{
			m_WingdingFont.Dispose();
			m_WingdingFormat.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// True while the combo box is hovered, dropped or focused.
		/// </summary>
		static bool IsHot(NComboBox combo)
		{
			return combo.m_State != InteractiveState.Default || combo.Dropped || combo.ContainsFocus;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The combo box whose list the renderer draws.
		/// </summary>
		internal NComboBox Combo
		{
			get
			{
				NComboBoxList list = m_Parent as NComboBoxList;
				return list != null ? list.m_Parent : null;
			}
		}

		/// <summary>
		/// True for the classic look: the Windows colour scheme with no theme drawn.
		/// </summary>
		bool IsClassic
		{
			get { return m_Palette.m_VisualStyle == VisualStyle.System && !m_Palette.m_bDrawVisualStyles; }
		}

		#endregion

		#region Fields

		// The font and format of the arrow glyph ("6") of a disabled button.
		internal Font m_WingdingFont;
		internal StringFormat m_WingdingFormat;

		#endregion
	}

	/// <summary>
	/// Draws the list of a combo box that pops up on its own (NComboBoxPopupList).
	/// </summary>
	public class NComboBoxPopupRenderer : NComboBoxRenderer
	{
		public NComboBoxPopupRenderer(NComboBoxList list) : base(list)
		{
		}
	}
}
