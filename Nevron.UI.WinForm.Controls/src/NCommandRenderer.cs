using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Draws a command bar (NCommandParent) and its commands in the colours of its palette: the
	/// background, border, caption and gripper of the bar, and for each command its background
	/// and border by state (hovered, pushed, dropped down, checked), image, text, drop-down arrow
	/// and the separator before a group. The Windows colour scheme without a theme gives the
	/// classic look (raised and sunken edges); the other schemes a flat look in the highlight
	/// colours.
	/// </summary>
	public class NCommandRenderer : NUIRenderer
	{
		#region Constructors

		public NCommandRenderer(NCommandParent parent)
		{
			m_Parent = parent;
			lfDropDown = new Font("Marlett", 8f);
			lI1Il1I1 = new Font("Marlett", 8f);
			m_Blend = new Blend();
			m_Blend.Factors = new float[] { 0f, 0.3f, 1f };
			m_Blend.Positions = new float[] { 0f, 0.5f, 1f };
			UpdateStringFormat();
		}

		#endregion

		#region Commands

		/// <summary>
		/// Draws comm: background and border by its state, image, text, drop-down arrow, and the
		/// separator when it begins a group.
		/// </summary>
		public virtual void DrawCommand(NCommand comm, Graphics g)
		{
			UpdateStringFormat();
			DrawCommandBackground(comm, g);
			DrawCommandBorder(comm, g);
			DrawCommandImage(comm, g);
			DrawCommandText(comm, g);
			if (CommandMeasure.ShowsArrow(comm))
				DrawArrow(comm, g);
			if (comm.m_Properties.m_BeginGroup)
				DrawSeparator(comm, g);
		}

		/// <summary>
		/// Fills the background of comm: the pushed fill while pushed, dropped down or checked,
		/// the hover fill while hovered (flat look), nothing otherwise.
		/// </summary>
		public virtual void DrawCommandBackground(NCommand comm, Graphics g)
		{
			Rectangle rect = comm.m_State.m_Bounds;
			if (!comm.isEnabled)
				return;
			CommandState state = comm.m_State.m_State;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			if (state == CommandState.Pushed || state == CommandState.DroppedDown || (comm.isChecked && state == CommandState.Default))
				FillPush(g, rect, 90);
			else if (state == CommandState.Hovered && !IsClassic)
				FillGradient(g, rect, comm.isChecked ? colors.PressedLightInfo.Color : colors.HighlightLightInfo.Color, comm.isChecked ? colors.PressedLightInfo.Color : colors.HighlightLightInfo.Light, 90);
		}

		/// <summary>
		/// Draws the border of comm by its state: raised while hovered, sunken while pushed,
		/// dropped down or checked (classic look), in the highlight border colour (flat look).
		/// </summary>
		public virtual void DrawCommandBorder(NCommand comm, Graphics g)
		{
			if (!comm.isEnabled)
				return;
			Rectangle rect = comm.m_State.m_Bounds;
			rect.Width -= 1;
			rect.Height -= 1;
			CommandState state = comm.m_State.m_State;
			bool down = state == CommandState.Pushed || state == CommandState.DroppedDown || comm.isChecked;
			if (state == CommandState.Default && !comm.isChecked)
				return;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			if (IsClassic)
			{
				DrawBorder3D(g, rect, down ? BorderStyle3D.SunkenInner : BorderStyle3D.RaisedInner, colors.m_Control.Color, colors.ControlBorderInfo.Color);
				return;
			}
			m_Pen.Color = down ? colors.PressedBorderInfo.Color : colors.HighlightInfo.Color;
			g.DrawRectangle(m_Pen, rect);
		}

		/// <summary>
		/// Draws the separator before comm: a line across the gap that comes before it, etched in
		/// the classic look.
		/// </summary>
		public virtual void DrawSeparator(NCommand comm, Graphics g)
		{
			Rectangle rect = comm.m_State.m_Bounds;
			int half = CommandLayoutManager.GroupGap / 2;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			m_Pen.Color = colors.m_ControlDark.Color;
			if (IsVertical)
			{
				int y = rect.Top - half;
				g.DrawLine(m_Pen, rect.Left + 2, y - 1, rect.Right - 3, y - 1);
				m_Pen.Color = colors.m_ControlLightLight.Color;
				g.DrawLine(m_Pen, rect.Left + 2, y, rect.Right - 3, y);
				return;
			}
			int x = rect.Left - half;
			g.DrawLine(m_Pen, x - 1, rect.Top + 2, x - 1, rect.Bottom - 3);
			m_Pen.Color = colors.m_ControlLightLight.Color;
			g.DrawLine(m_Pen, x, rect.Top + 2, x, rect.Bottom - 3);
		}

		/// <summary>
		/// Draws the drop-down arrow of comm into the parent's arrow rectangle for it, with a line
		/// between the command and its arrow while the command is hovered or pushed.
		/// </summary>
		public virtual void DrawArrow(NCommand comm, Graphics g)
		{
			Rectangle rect = m_Parent.GetArrowRect(comm);
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			Rectangle arrow = new Rectangle(rect.X + (rect.Width - 6) / 2, rect.Y + (rect.Height - 3) / 2, 6, 3);
			DrawArrow(g, arrow, Direction.Down, TextColor(comm), comm.isEnabled);

			CommandState state = comm.m_State.m_State;
			if (state != CommandState.Hovered && state != CommandState.Pushed)
				return;
			if (comm.m_Properties.m_DropDownBehaviour == DropDownBehaviour.AlwaysDropDown)
				return;
			m_Pen.Color = IsClassic ? m_Palette.m_ColorTable.m_ControlDark.Color : m_Palette.m_ColorTable.HighlightInfo.Color;
			g.DrawLine(m_Pen, rect.Left, rect.Top + 1, rect.Left, rect.Bottom - 2);
		}

		/// <summary>
		/// Fills rect with the pushed fill: a light shade of the control colour (classic look), or
		/// the pressed colours blended at angle (flat look).
		/// </summary>
		protected internal virtual void FillPush(Graphics g, Rectangle rect, int angle)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			if (IsClassic)
			{
				m_Brush.Color = colors.m_ControlLightLight.Color;
				g.FillRectangle(m_Brush, rect);
				return;
			}
			FillGradient(g, rect, colors.PressedLightInfo.Color, colors.PressedDarkInfo.Color, angle);
		}

		/// <summary>
		/// Where the image of comm goes: centred vertically at the left of the command (at the
		/// top, centred across, in vertical layouts); empty without an image or for text-only
		/// commands.
		/// </summary>
		protected internal virtual Rectangle GetImageRect(NCommand comm)
		{
			if (comm.m_State.m_CurrStyle == CommandStyle.Text || comm.GetImage() == null)
				return Rectangle.Empty;
			Rectangle rect = comm.m_State.m_Bounds;
			Size size = m_Parent.ImageSizeValue;
			if (IsVertical && !(this is NMenuRenderer))
				return new Rectangle(rect.X + (rect.Width - size.Width) / 2, rect.Y + 3, size.Width, size.Height);
			return new Rectangle(rect.X + 3, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
		}

		/// <summary>
		/// Where the text of comm goes: after its image, up to its arrow; empty for image-only
		/// commands.
		/// </summary>
		protected internal virtual Rectangle GetTextRect(NCommand comm)
		{
			if (comm.m_State.m_CurrStyle == CommandStyle.Image && comm.GetImage() != null)
				return Rectangle.Empty;
			Rectangle rect = comm.m_State.m_Bounds;
			Rectangle image = GetImageRect(comm);
			int arrow = CommandMeasure.ShowsArrow(comm) ? m_Parent.m_iArrowWidth : 0;
			if (IsVertical)
			{
				int top = image.IsEmpty ? rect.Top + 2 : image.Bottom + 2;
				return Rectangle.FromLTRB(rect.Left, top, rect.Right, Math.Max(top, rect.Bottom - 2 - arrow));
			}
			int left = image.IsEmpty ? rect.Left + 3 : image.Right + 3;
			return Rectangle.FromLTRB(left, rect.Top, Math.Max(left, rect.Right - 3 - arrow), rect.Bottom);
		}

		/// <summary>
		/// Sets the string format for the parent's layout: text runs down in vertical layouts,
		/// mnemonics are underlined, lines are not wrapped.
		/// </summary>
		protected internal virtual void UpdateStringFormat()
		{
			m_StringFormat.Alignment = StringAlignment.Near;
			m_StringFormat.LineAlignment = StringAlignment.Center;
			m_StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			m_StringFormat.Trimming = StringTrimming.EllipsisCharacter;
			StringFormatFlags flags = StringFormatFlags.NoWrap;
			if (m_Parent != null && IsVertical && !(this is NMenuRenderer))
				flags |= StringFormatFlags.DirectionVertical;
			m_StringFormat.FormatFlags = flags;
		}

		/// <summary>
		/// Draws the image of comm, greyed when the command is disabled.
		/// </summary>
		protected virtual void DrawCommandImage(NCommand comm, Graphics g)
		{
			Rectangle rect = GetImageRect(comm);
			Image image = rect.IsEmpty ? null : comm.GetImage();
			if (image == null)
				return;
			if (comm.m_State.m_State == CommandState.Pushed && comm.isEnabled)
				rect.Offset(1, 1);
			DrawImage(g, image, rect, !comm.isEnabled, true);
		}

		/// <summary>
		/// Draws the text of comm in its text rectangle, embossed when the command is disabled
		/// (classic look).
		/// </summary>
		protected virtual void DrawCommandText(NCommand comm, Graphics g)
		{
			string text = comm.m_Properties.m_sText;
			Rectangle rect = GetTextRect(comm);
			if (string.IsNullOrEmpty(text) || rect.Width <= 0 || rect.Height <= 0)
				return;
			if (comm.m_State.m_State == CommandState.Pushed && comm.isEnabled)
				rect.Offset(1, 1);
			if (!comm.isEnabled && IsClassic)
			{
				Rectangle shadow = rect;
				shadow.Offset(1, 1);
				m_Brush.Color = m_Palette.m_ColorTable.m_ControlLightLight.Color;
				g.DrawString(text, m_Parent.Font, m_Brush, shadow, m_StringFormat);
			}
			m_Brush.Color = TextColor(comm);
			g.DrawString(text, m_Parent.Font, m_Brush, rect, m_StringFormat);
			DrawMnemonic(g, text, rect);
		}

		/// <summary>
		/// Underlines the mnemonic of a horizontal text under the letter as shown (the text without
		/// its '&amp;'), as Mono's text drawing leaves the underline out at menu font sizes.
		/// </summary>
		void DrawMnemonic(Graphics g, string text, Rectangle rect)
		{
			int index = text.IndexOf('&');
			if (index < 0 || index == text.Length - 1 || (m_StringFormat.FormatFlags & StringFormatFlags.DirectionVertical) != 0)
				return;
			using (StringFormat format = (StringFormat)m_StringFormat.Clone())
			{
				format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
				format.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(index, 1) });
				RectangleF letter = g.MeasureCharacterRanges(text.Remove(index, 1), m_Parent.Font, rect, format)[0].GetBounds(g);
				m_Pen.Color = m_Brush.Color;
				g.DrawLine(m_Pen, letter.Left, letter.Bottom - 1, letter.Right - 1, letter.Bottom - 1);
			}
		}

		/// <summary>
		/// The colour of the text and arrow of comm.
		/// </summary>
		protected virtual Color TextColor(NCommand comm)
		{
			if (!comm.isEnabled)
				return m_Palette.m_ColorTable.m_ControlDark.Color;
			Color color = m_Parent.ForeColor;
			return color.IsEmpty ? m_Palette.m_ColorTable.ControlTextInfo.Color : color;
		}

		/// <summary>
		/// Fills rect with a gradient from first to second at angle, or with first alone when the
		/// palette does not blend.
		/// </summary>
		protected void FillGradient(Graphics g, Rectangle rect, Color first, Color second, float angle)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			if (m_Palette.BlendStyle == BlendStyle.None)
			{
				m_Brush.Color = first;
				g.FillRectangle(m_Brush, rect);
				return;
			}
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, first, second, angle))
				g.FillRectangle(brush, rect);
		}

		#endregion

		#region Parent

		/// <summary>
		/// Paints the background of the bar: the control colour.
		/// </summary>
		protected internal virtual void DrawParentBackground(Graphics g)
		{
			m_Brush.Color = m_Palette.m_ColorTable.m_Control.Color;
			g.FillRectangle(m_Brush, m_Parent.ClientRectangle);
		}

		/// <summary>
		/// Draws the border of the bar: a raised edge (classic look) or a line in the border
		/// colour.
		/// </summary>
		protected internal virtual void DrawParentBorder(Graphics g)
		{
			Rectangle rect = m_Parent.ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			DrawBorder3D(g, rect, IsClassic ? BorderStyle3D.RaisedInner : BorderStyle3D.Flat, colors.m_Control.Color, colors.ControlBorderInfo.Color);
		}

		/// <summary>
		/// Draws the caption of the bar: its text on the caption colour along the top.
		/// </summary>
		protected internal virtual void DrawCaption(Graphics g)
		{
			Rectangle rect = new Rectangle(0, 0, m_Parent.Width, m_Parent.ContentHeight);
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			m_Brush.Color = colors.CaptionInfo.Color;
			g.FillRectangle(m_Brush, rect);
			rect.Inflate(-3, 0);
			NTextRenderer.DrawText(g, m_Parent.Font, rect, m_Parent.Text, colors.CaptionTextInfo.Color, (int)(TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis), TextOrientation.Horizontal);
		}

		/// <summary>
		/// Where the gripper is: along the left edge of a horizontal bar, the top of a vertical
		/// one, below the caption; empty when the bar shows none.
		/// </summary>
		protected internal virtual Rectangle GetGripperRect()
		{
			if (!m_Parent.ShowGripper)
				return Rectangle.Empty;
			int caption = m_Parent.ShowCaption ? m_Parent.ContentHeight : 0;
			if (IsVertical)
				return new Rectangle(3, 2 + caption, Math.Max(0, m_Parent.Width - 6), m_Parent.ContentWidth);
			return new Rectangle(2, 3 + caption, m_Parent.ContentWidth, Math.Max(0, m_Parent.Height - 6 - caption));
		}

		/// <summary>
		/// Draws the gripper into rect: two raised bars (classic look) or a column of dots.
		/// </summary>
		protected internal virtual void DrawGripper(Graphics g, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			bool vertical = IsVertical;
			if (IsClassic)
			{
				for (int i = 0; i < 2; i++)
				{
					Rectangle bar = vertical ? new Rectangle(rect.X, rect.Y + 1 + 3 * i, rect.Width - 1, 2) : new Rectangle(rect.X + 1 + 3 * i, rect.Y, 2, rect.Height - 1);
					DrawBorder3D(g, bar, BorderStyle3D.RaisedInner, colors.m_Control.Color, colors.ControlBorderInfo.Color);
				}
				return;
			}
			m_Brush.Color = colors.Gripper.Color;
			int along = vertical ? rect.Width : rect.Height;
			for (int i = 2; i + 2 <= along; i += 4)
			{
				Rectangle dot = vertical ? new Rectangle(rect.X + i, rect.Y + rect.Height / 2 - 1, 2, 2) : new Rectangle(rect.X + rect.Width / 2 - 1, rect.Y + i, 2, 2);
				g.FillRectangle(m_Brush, dot);
			}
		}

		/// <summary>
		/// Draws the mark where a dragged command will be dropped: a bar in the text colour.
		/// </summary>
		protected internal virtual void DrawDragMark(Graphics g, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			m_Brush.Color = m_Palette.m_ColorTable.ControlTextInfo.Color;
			g.FillRectangle(m_Brush, rect);
		}

		public override void Dispose()
		{
			lfDropDown.Dispose();
			lI1Il1I1.Dispose();
			base.Dispose();
		}

		#endregion

		#region Properties

		/// <summary>
		/// True for the classic look: the Windows colour scheme with no theme drawn.
		/// </summary>
		protected bool IsClassic
		{
			get { return m_Palette.m_VisualStyle == VisualStyle.System && !m_Palette.m_bDrawVisualStyles; }
		}

		/// <summary>
		/// True when the commands of the bar run down a column.
		/// </summary>
		protected bool IsVertical
		{
			get
			{
				CommandLayout layout = m_Parent.CurrentLayout;
				return layout == CommandLayout.VerticalSingleColumn || layout == CommandLayout.VerticalWrapping || layout == CommandLayout.VerticalMaxWidth;
			}
		}

		// The names the commands use for the string format.
		internal StringFormat lStringFormat { get { return m_StringFormat; } }
		internal StringFormat l1II1llI1 { get { return m_StringFormat; } }

		#endregion

		#region Fields

		protected internal NCommandParent m_Parent;
		// The font of the drop-down arrow glyph and of the glyphs of caption commands (close).
		internal Font lfDropDown;
		internal Font lI1Il1I1;
		// The blend of the gradients of the bar's rows.
		internal Blend m_Blend;

		#endregion
	}

	/// <summary>
	/// Draws a menu window: the menu colour with an image column (flat look) or a raised frame
	/// (classic look); each command over the whole width, its image or check mark in the column,
	/// its text, its shortcut at the right and an arrow when it opens a sub-menu; the hovered
	/// command highlighted.
	/// </summary>
	public class NMenuRenderer : NCommandRenderer
	{
		public NMenuRenderer(NMenuWindow parent) : base(parent)
		{
		}

		public override void DrawCommand(NCommand comm, Graphics g)
		{
			UpdateStringFormat();
			DrawCommandBackground(comm, g);
			DrawCommandBorder(comm, g);
			DrawCheck(comm, g);
			DrawCommandImage(comm, g);
			DrawCommandText(comm, g);
			DrawShortcut(comm, g);
			if (comm.HasDropArrow())
				DrawArrow(comm, g);
			if (comm.m_Properties.m_BeginGroup)
				DrawSeparator(comm, g);
		}

		/// <summary>
		/// Fills a hovered or dropped-down command with the highlight colour (classic look) or its
		/// light shade (flat look).
		/// </summary>
		public override void DrawCommandBackground(NCommand comm, Graphics g)
		{
			if (!IsHighlighted(comm))
				return;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			m_Brush.Color = IsClassic ? colors.HighlightInfo.Color : colors.HighlightLightInfo.Color;
			g.FillRectangle(m_Brush, comm.m_State.m_Bounds);
		}

		/// <summary>
		/// Frames a highlighted command in the highlight colour (flat look).
		/// </summary>
		public override void DrawCommandBorder(NCommand comm, Graphics g)
		{
			if (IsClassic || !IsHighlighted(comm))
				return;
			Rectangle rect = comm.m_State.m_Bounds;
			rect.Width -= 1;
			rect.Height -= 1;
			m_Pen.Color = m_Palette.m_ColorTable.HighlightInfo.Color;
			g.DrawRectangle(m_Pen, rect);
		}

		/// <summary>
		/// The separator: an etched line from the text column to the right, in the gap above the
		/// command.
		/// </summary>
		public override void DrawSeparator(NCommand comm, Graphics g)
		{
			Rectangle rect = comm.m_State.m_Bounds;
			int y = rect.Top - CommandLayoutManager.GroupGap / 2;
			int left = IsClassic ? rect.Left + 1 : rect.Left + ColumnWidth(comm) + 4;
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlDark.Color;
			g.DrawLine(m_Pen, left, y - 1, rect.Right - 2, y - 1);
			if (!IsClassic)
				return;
			m_Pen.Color = m_Palette.m_ColorTable.m_ControlLightLight.Color;
			g.DrawLine(m_Pen, left, y, rect.Right - 2, y);
		}

		/// <summary>
		/// The sub-menu arrow: a triangle pointing right.
		/// </summary>
		public override void DrawArrow(NCommand comm, Graphics g)
		{
			Rectangle rect = m_Parent.GetArrowRect(comm);
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			Rectangle arrow = new Rectangle(rect.X + (rect.Width - 4) / 2 - 2, rect.Y + (rect.Height - 7) / 2, 4, 7);
			DrawArrow(g, arrow, Direction.Right, TextColor(comm), comm.isEnabled);
		}

		/// <summary>
		/// The image goes centred in the column at the left.
		/// </summary>
		protected internal override Rectangle GetImageRect(NCommand comm)
		{
			if (comm.GetImage() == null)
				return Rectangle.Empty;
			Rectangle rect = comm.m_State.m_Bounds;
			Size size = m_Parent.ImageSizeValue;
			int column = ColumnWidth(comm);
			return new Rectangle(rect.X + (column - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height);
		}

		/// <summary>
		/// The text goes from the column to the arrow.
		/// </summary>
		protected internal override Rectangle GetTextRect(NCommand comm)
		{
			Rectangle rect = comm.m_State.m_Bounds;
			int left = rect.Left + ColumnWidth(comm) + 6;
			return Rectangle.FromLTRB(left, rect.Top, Math.Max(left, rect.Right - m_Parent.m_iArrowWidth - 4), rect.Bottom);
		}

		/// <summary>
		/// The menu colour, with the image column in its own colour (flat look).
		/// </summary>
		protected internal override void DrawParentBackground(Graphics g)
		{
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			m_Brush.Color = colors.m_Menu.Color;
			g.FillRectangle(m_Brush, m_Parent.ClientRectangle);
			if (IsClassic)
				return;
			m_Brush.Color = colors.m_MenuImageColumn.Color;
			g.FillRectangle(m_Brush, new Rectangle(2, 2, m_Parent.ImageSizeValue.Width + 8, Math.Max(0, m_Parent.Height - 4)));
		}

		/// <summary>
		/// A raised frame (classic look) or a line in the border colour.
		/// </summary>
		protected internal override void DrawParentBorder(Graphics g)
		{
			Rectangle rect = m_Parent.ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			DrawBorder3D(g, rect, IsClassic ? BorderStyle3D.Raised : BorderStyle3D.Flat, colors.m_Menu.Color, colors.ControlBorderInfo.Color);
		}

		protected override Color TextColor(NCommand comm)
		{
			NPaletteColorTable colors = m_Palette.m_ColorTable;
			if (!comm.isEnabled)
				return colors.m_ControlDark.Color;
			if (IsHighlighted(comm) && IsClassic)
				return colors.HighlightTextInfo.Color;
			return colors.MenuTextInfo.Color;
		}

		/// <summary>
		/// Draws the check mark of a checked command without an image in the column, and frames
		/// the image of a checked command with one.
		/// </summary>
		void DrawCheck(NCommand comm, Graphics g)
		{
			if (!comm.isChecked)
				return;
			Rectangle rect = comm.m_State.m_Bounds;
			Rectangle image = GetImageRect(comm);
			if (!image.IsEmpty)
			{
				image.Inflate(2, 2);
				image.Width -= 1;
				image.Height -= 1;
				FillPush(g, image, 90);
				DrawBorder3D(g, image, IsClassic ? BorderStyle3D.SunkenInner : BorderStyle3D.Flat, m_Palette.m_ColorTable.m_Menu.Color, m_Palette.m_ColorTable.HighlightInfo.Color);
				return;
			}
			int column = ColumnWidth(comm);
			DrawCheckGlyph(g, new Rectangle(rect.X, rect.Y, column, rect.Height), TextColor(comm));
		}

		/// <summary>
		/// Draws the shortcut of comm right-aligned before the arrow.
		/// </summary>
		void DrawShortcut(NCommand comm, Graphics g)
		{
			NShortcut shortcut = comm.m_Properties.m_Shortcut;
			if (shortcut == null || shortcut.IsEmpty())
				return;
			Rectangle rect = GetTextRect(comm);
			NTextRenderer.DrawText(g, m_Parent.Font, rect, shortcut.ToString(), TextColor(comm), (int)(TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix), TextOrientation.Horizontal);
		}

		/// <summary>
		/// The width of the image column: the image and 8 pixels, at least the command's height.
		/// </summary>
		int ColumnWidth(NCommand comm)
		{
			return Math.Max(m_Parent.ImageSizeValue.Width + 8, comm.m_State.m_Bounds.Height);
		}

		static bool IsHighlighted(NCommand comm)
		{
			CommandState state = comm.m_State.m_State;
			// A command that allows no hover (a command group) is selected only by keys, unmarked.
			return comm.m_Properties.m_AllowHover && state == CommandState.Hovered || state == CommandState.DroppedDown || state == CommandState.Pushed;
		}
	}
}
