using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Draws NButton, NCheckBox and NRadioButton from their button info, in the palette's colours
	/// and the classic Windows look: the button face is the control colour (the light control
	/// colour while hot, the pressed colour while pressed or checked) inside a raised border,
	/// sunken while pressed, framed when defaulted or focused; check boxes and radio buttons draw
	/// the classic glyphs (the theme's while a visual-styles theme is active).
	/// </summary>
	public partial class NButtonRenderer : NControlRenderer
	{
		public NButtonRenderer(ButtonBase parent) : base(parent)
		{
			m_StringFormat.HotkeyPrefix = HotkeyPrefix.Show;
		}

		#region Button face

		public virtual void DrawBackground(Graphics g, NButtonBaseInfo info)
		{
			NColorInfo fill = m_Palette.m_ColorTable.m_Control;
			if (info.m_State == InteractiveState.Pressed)
				fill = m_Palette.m_ColorTable.PressedLightInfo;
			else if (info.m_State == InteractiveState.Hovered)
				fill = m_Palette.m_ColorTable.ControlLightInfo;
			m_Brush.Color = fill.Color;
			g.FillRectangle(m_Brush, info.m_Parent.ClientRectangle);
		}

		/// <summary>
		/// The background of a check box or radio button in button appearance: pressed while
		/// checked (indeterminate too), else as a button in its state.
		/// </summary>
		public virtual void DrawCheckBackground(Graphics g, NButtonBaseInfo info, CheckState state)
		{
			InteractiveState saved = info.m_State;
			if (state != CheckState.Unchecked)
				info.m_State = InteractiveState.Pressed;
			DrawBackground(g, info);
			DrawBorder(g, info);
			info.m_State = saved;
		}

		public virtual void DrawBorder(Graphics g, NButtonBaseInfo info)
		{
			Rectangle rect = info.m_Parent.ClientRectangle;
			rect.Width -= 1;
			rect.Height -= 1;
			Color baseColor = m_Palette.m_ColorTable.m_Control.Color;
			if (info.IsDefaulted || info.m_Parent.Focused)
			{
				m_Pen.Color = m_Palette.m_ColorTable.ControlTextInfo.Color;
				g.DrawRectangle(m_Pen, rect);
				rect.Inflate(-1, -1);
			}
			BorderStyle3D style = info.m_State == InteractiveState.Pressed ? BorderStyle3D.Sunken : BorderStyle3D.Raised;
			DrawBorder3D(g, rect, style, baseColor, baseColor);
		}

		/// <summary>
		/// A disabled button: the face, the greyed image and text, the border.
		/// </summary>
		public virtual void DrawButtonDisabled(Graphics g, NButtonBaseInfo info)
		{
			DrawBackground(g, info);
			DrawImage(g, info);
			DrawText(g, info);
			DrawBorder(g, info);
		}

		#endregion

		#region Content

		/// <summary>
		/// The image (the button's Image, or its image list's entry) at its ImageAlign in the paint
		/// rectangle; greyed when disabled.
		/// </summary>
		public virtual void DrawImage(Graphics g, NButtonBaseInfo info)
		{
			Image image = info.GetImage();
			if (image == null)
				return;
			Rectangle rect = NUIItem.Align(info.GetPaintRect(), info.ImageDimensions, info.m_Parent.ImageAlign);
			NUIRenderer.DrawImage(g, image, rect, !info.m_Parent.Enabled, true);
		}

		/// <summary>
		/// The text at its TextAlign in the paint rectangle, wrapped when the info says so, in the
		/// control text colour (grey when disabled).
		/// </summary>
		public virtual void DrawText(Graphics g, NButtonBaseInfo info)
		{
			ButtonBase button = info.m_Parent;
			if (string.IsNullOrEmpty(button.Text))
				return;
			SetAlignment(button.TextAlign);
			if (info.TextWraps)
				m_StringFormat.FormatFlags &= ~StringFormatFlags.NoWrap;
			else
				m_StringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			m_Brush.Color = button.Enabled ? m_Palette.m_ColorTable.ControlTextInfo.Color : SystemColors.GrayText;
			g.DrawString(button.Text, button.Font, m_Brush, info.GetPaintRect(), m_StringFormat);
		}

		/// <summary>
		/// The focus rectangle: around the text when a glyph takes part of the control, else
		/// inside the button's border.
		/// </summary>
		public virtual void DrawFocusRect(Graphics g, NButtonBaseInfo info, bool glyph)
		{
			Rectangle rect;
			if (glyph)
			{
				Rectangle paint = info.GetPaintRect();
				Size text = info.m_TextSize;
				rect = NUIItem.Align(paint, new Size(System.Math.Min(text.Width + 2, paint.Width), System.Math.Min(text.Height, paint.Height)), info.m_Parent.TextAlign);
			}
			else
			{
				rect = info.m_Parent.ClientRectangle;
				rect.Inflate(-4, -4);
			}
			ControlPaint.DrawFocusRectangle(g, rect);
		}

		#endregion

		#region Glyphs

		/// <summary>
		/// The check box glyph at the info's check rectangle: checked, indeterminate or empty;
		/// pushed while pressed, inactive while disabled.
		/// </summary>
		public virtual void DrawCheckGlyph(Graphics g, NButtonBaseInfo info)
		{
			if (m_Palette.IsXPThemeEnabled)
			{
				info.DrawThemeCheckMark(g);
				return;
			}
			ButtonState state = GetGlyphState(info);
			if (info.CheckState == CheckState.Indeterminate)
				ControlPaint.DrawMixedCheckBox(g, info.GetCheckRect(), state | ButtonState.Checked);
			else
				ControlPaint.DrawCheckBox(g, info.GetCheckRect(), state | (info.CheckState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal));
		}

		public virtual void DrawRadioGlyph(Graphics g, NButtonBaseInfo info)
		{
			if (m_Palette.IsXPThemeEnabled)
			{
				info.DrawThemeRadioMark(g);
				return;
			}
			ButtonState state = GetGlyphState(info);
			ControlPaint.DrawRadioButton(g, info.GetCheckRect(), state | (info.CheckState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal));
		}

		static ButtonState GetGlyphState(NButtonBaseInfo info)
		{
			if (!info.m_Parent.Enabled)
				return ButtonState.Inactive;
			return info.m_State == InteractiveState.Pressed ? ButtonState.Pushed : ButtonState.Normal;
		}

		#endregion

		/// <summary>
		/// Sets the string format's alignment from a content alignment.
		/// </summary>
		void SetAlignment(ContentAlignment align)
		{
			m_StringFormat.Alignment = (align & NLayoutHelper.AnyLeft) != 0 ? StringAlignment.Near :
				(align & NLayoutHelper.AnyRight) != 0 ? StringAlignment.Far : StringAlignment.Center;
			m_StringFormat.LineAlignment = (align & NLayoutHelper.AnyTop) != 0 ? StringAlignment.Near :
				(align & NLayoutHelper.AnyBottom) != 0 ? StringAlignment.Far : StringAlignment.Center;
		}
	}
}
