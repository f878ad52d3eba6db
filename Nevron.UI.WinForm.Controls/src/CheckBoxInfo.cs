/*
 * Holds the layout and theme-drawing logic shared by NCheckBox and NRadioButton, built on
 * ButtonInfoBase and reading its owner through m_Parent. GetCheckRect places a fixed 13-pixel
 * glyph inside the owner's client area according to CheckAlign, and GetPaintRect then shrinks the
 * text-and-image area to make room for it. The theme methods pick a visual-style state from the
 * enabled flag, the check state and m_State, and draw into that same check rectangle. Several
 * members branch on the runtime type of m_Parent, so one class serves both owner kinds.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	class CheckBoxInfo : ButtonInfoBase
	{
		#region Constructor
		/// <summary>
		/// Mouse capture starts off and the focus rectangle is shown by default; the BorderPadding
		/// of 2 is later subtracted from the text width in GetPaintRect.
		/// </summary>
		internal CheckBoxInfo(NCheckBox parent):
			base(parent)
		{
			IsMouseCaptured = false;
			FocusRectVisible = true;
			DefaultShowFocusRect = true;
			BorderPadding = 2;
		}
		/// <summary>
		/// Uses the same defaults as the NCheckBox overload, so a radio button lays out and shows
		/// focus identically.
		/// </summary>
		internal CheckBoxInfo(NRadioButton parent):
			base(parent)
		{
			IsMouseCaptured = false;
			FocusRectVisible = true;
			DefaultShowFocusRect = true;
			BorderPadding = 2;
		}
		#endregion
		#region Overrides
		/// <summary>
		///	Computes and returns the correct bounding Rectangle of the NCheckBox.
		/// </summary>
		internal protected override Rectangle GetCheckRect()
		{
			// Glyph edge in pixels. GetPaintRect repeats this 13, so both must change together or
			// the text will overlap or drift from the glyph.
			const int nCheckSize = 13;
			Rectangle rcClient = m_Parent.ClientRectangle;
			Rectangle rcCheck = Rectangle.Empty;
			ContentAlignment checkAlign = this.CheckAlign;

			// Centered columns subtract half the size plus 1, and right columns and bottom rows
			// keep a 2-pixel gap. Top rows sit 2 pixels down, and middle rows are centered
			// vertically. For a 100x20 client, MiddleLeft gives (0, 3), since (20-13)/2 is 3 in
			// integer division. MiddleCenter gives x = 50 - 6 - 1 = 43, and TopRight gives x = 100
			// - 13 - 2 = 85 with y = 2. A value outside the nine cases leaves Rectangle.Empty.
			switch(checkAlign)
			{
				case ContentAlignment.BottomCenter:
					rcCheck = new Rectangle(
						rcClient.Left + rcClient.Width / 2 - nCheckSize / 2 - 1,
						rcClient.Bottom - nCheckSize - 2, nCheckSize, nCheckSize);
					break;
				case ContentAlignment.BottomLeft:
					rcCheck = new Rectangle(
						rcClient.Left,
						rcClient.Bottom - nCheckSize - 2, nCheckSize, nCheckSize);
					break;
				case ContentAlignment.BottomRight:
					rcCheck = new Rectangle(
						rcClient.Right - nCheckSize - 2,
						rcClient.Bottom - nCheckSize - 2, nCheckSize, nCheckSize);
					break;
				case ContentAlignment.MiddleCenter:
					rcCheck = new Rectangle(
						rcClient.Left + rcClient.Width / 2 - nCheckSize / 2 - 1,
						rcClient.Top + (rcClient.Height - nCheckSize) / 2, 	nCheckSize, nCheckSize);
					break;
				case ContentAlignment.MiddleLeft:
					rcCheck = new Rectangle(
						rcClient.Left,
						rcClient.Top + (rcClient.Height - nCheckSize) / 2, 	nCheckSize, nCheckSize);
					break;
				case ContentAlignment.MiddleRight:
					rcCheck = new Rectangle(
						rcClient.Right - nCheckSize - 2,
						rcClient.Top + (rcClient.Height - nCheckSize) / 2,	nCheckSize, nCheckSize);
					break;
				case ContentAlignment.TopCenter:
					rcCheck = new Rectangle(
						rcClient.Left + rcClient.Width / 2 - nCheckSize / 2  - 1,
						rcClient.Top + 2, nCheckSize, nCheckSize);
					break;
				case ContentAlignment.TopLeft:
					rcCheck = new Rectangle(
						rcClient.Left,
						rcClient.Top + 2, nCheckSize, nCheckSize);
					break;
				case ContentAlignment.TopRight:
					rcCheck = new Rectangle(
						rcClient.Right - nCheckSize - 2,
						rcClient.Top + 2, nCheckSize, nCheckSize);
					break;
			}
			return rcCheck;
		}
		/// <summary>
		/// Returns the correct bounding Rect of the NCheckBox's text and image.
		/// </summary>
		internal protected override Rectangle GetPaintRect()
		{
			Rectangle rcClient = m_Parent.ClientRectangle;
			Rectangle rcPaint = base.GetPaintRect();

			// In Button appearance there is no separate glyph, so the base rectangle is kept
			// whole.
			if(!HasNormalAppearance())
				return rcPaint;

			Rectangle rcCheck = GetCheckRect();
			int nCheckSize = 13;
			int nCheckPadding = 4;

			// The space left for the text.
			//
			ContentAlignment checkAlign = this.CheckAlign;
			// Masks are tested bottom, top, left, then right, so the first one that matches
			// decides the layout. The bottom case keeps the top edge and cuts the height by the
			// glyph, 4 pixels of padding and the paint top.
			if ((checkAlign & NLayoutHelper.AnyBottom) != 0)
			{
				return new Rectangle(
					rcPaint.Left,
					rcPaint.Top,
					rcPaint.Width,
					rcClient.Height - nCheckSize - rcPaint.Top - nCheckPadding);
			}

			// The top case moves the text start to y = 17 (13 + 4) and uses the same reduced
			// height.
			if ((checkAlign & NLayoutHelper.AnyTop) != 0)
			{
				return new Rectangle(
					rcPaint.Left,
					nCheckSize + nCheckPadding,
					rcPaint.Width,
					rcClient.Height - nCheckSize - rcPaint.Top - nCheckPadding);
			}

			// The left case starts text at x = 17; with a 100-pixel client its width is 100 - 13 -
			// 4 - 2 = 81.
			if ((checkAlign & NLayoutHelper.AnyLeft) != 0)
			{
				return new Rectangle(
					nCheckSize + nCheckPadding,
					rcPaint.Top,
					rcClient.Width - nCheckSize - nCheckPadding - BorderPadding,
					rcPaint.Height);
			}

			// The right case keeps the base left edge and uses the same width formula, leaving the
			// glyph's column free on the right.
			if ((checkAlign & NLayoutHelper.AnyRight) != 0)
			{
				return new Rectangle(
					rcPaint.Left,
					rcPaint.Top,
					rcClient.Width - nCheckSize - nCheckPadding - BorderPadding,
					rcPaint.Height);
			}

			// No mask matched, so the base rectangle is used unchanged.
			return rcPaint;
		}
		/// <summary>
		/// Draw XP Theme CheckMark.
		/// </summary>
		internal protected override void DrawThemeCheckMark(Graphics g)
		{
			// Radio buttons share this info class, so the check-mark call is redirected to the
			// radio variant.
			if(m_Parent is NRadioButton) 
			{
				this.DrawThemeRadioMark(g);
				return;
			}

			int nPart = (int) NUxTheme.ButtonPart.BP_CHECKBOX;
			int nState = 0;
			NCheckBox buttonParent = m_Parent as NCheckBox;
			Rectangle rcCheck = GetCheckRect();

			// A disabled control ignores hover and press and picks only the disabled variant of
			// its check state.
			if(buttonParent.Enabled == false)
			{
				switch(buttonParent.CheckState)
				{
					case CheckState.Unchecked:	nState = (int) NUxTheme.CheckBoxState.CBS_UNCHECKEDDISABLED;	break;
					case CheckState.Checked:		nState = (int) NUxTheme.CheckBoxState.CBS_CHECKEDDISABLED;	break;
					case CheckState.Indeterminate:	nState = (int) NUxTheme.CheckBoxState.CBS_MIXEDDISABLED;		break;
				}
				NUxTheme.DrawThemeBackground(WindowClass.Button, g, nPart, nState, rcCheck);
				return;
			}

			// When enabled, the check state selects the row and m_State selects the normal, hot or
			// pressed column. An m_State other than those three leaves nState at 0.
			switch(buttonParent.CheckState)
			{
				case CheckState.Unchecked:
					switch(m_State)
					{
						case InteractiveState.Default:	nState = (int) NUxTheme.CheckBoxState.CBS_UNCHECKEDNORMAL;	break;
						case InteractiveState.Hovered:	nState = (int) NUxTheme.CheckBoxState.CBS_UNCHECKEDHOT;		break;
						case InteractiveState.Pressed:	nState = (int) NUxTheme.CheckBoxState.CBS_UNCHECKEDPRESSED;	break;
					}
					break;
				case CheckState.Checked:
					switch(m_State)
					{
						case InteractiveState.Default:	nState = (int) NUxTheme.CheckBoxState.CBS_CHECKEDNORMAL;		break;
						case InteractiveState.Hovered:	nState = (int) NUxTheme.CheckBoxState.CBS_CHECKEDHOT;		break;
						case InteractiveState.Pressed:	nState = (int) NUxTheme.CheckBoxState.CBS_CHECKEDPRESSED;	break;
					}
					break;
				case CheckState.Indeterminate:
					switch(m_State)
					{
						case InteractiveState.Default:	nState = (int) NUxTheme.CheckBoxState.CBS_MIXEDNORMAL;		break;
						case InteractiveState.Hovered:	nState = (int) NUxTheme.CheckBoxState.CBS_MIXEDHOT;			break;
						case InteractiveState.Pressed:	nState = (int) NUxTheme.CheckBoxState.CBS_MIXEDPRESSED;		break;
					}
					break;
			}

			NUxTheme.DrawThemeBackground(WindowClass.Button, g, nPart, nState, rcCheck);
		}
		/// <summary>
		/// Draw XP Theme RadioMark.
		/// </summary>
		internal protected override void DrawThemeRadioMark(Graphics g)
		{
			int nPart = (int) NUxTheme.ButtonPart.BP_RADIOBUTTON;
			int nState = 0;
			NRadioButton buttonParent = m_Parent as NRadioButton;
			Rectangle rcCheck = GetCheckRect();

			if(buttonParent.Enabled == false)
			{
				// Radio buttons have no mixed state, so only Checked decides between the two
				// disabled looks.
				nState = (buttonParent.Checked) ? (int) NUxTheme.RadioButtonState.RB_CHECKEDDISABLED : (int) NUxTheme.RadioButtonState.RB_UNCHECKEDDISABLED;
				NUxTheme.DrawThemeBackground(WindowClass.Button, g, nPart, nState, rcCheck);
				return;
			}

			// Uses the same interaction-state mapping as the check box, with Checked standing in
			// for the three-way check state.
			switch(m_State)
			{
				case InteractiveState.Default:
					nState = (buttonParent.Checked) ? (int) NUxTheme.RadioButtonState.RB_CHECKEDNORMAL : (int) NUxTheme.RadioButtonState.RB_UNCHECKEDNORMAL;
					break;
				case InteractiveState.Hovered:
					nState = (buttonParent.Checked) ? (int) NUxTheme.RadioButtonState.RB_CHECKEDHOT : (int) NUxTheme.RadioButtonState.RB_UNCHECKEDHOT;
					break;
				case InteractiveState.Pressed:
					nState = (buttonParent.Checked) ? (int) NUxTheme.RadioButtonState.RB_CHECKEDPRESSED : (int) NUxTheme.RadioButtonState.RB_UNCHECKEDPRESSED;
					break;
			}
			NUxTheme.DrawThemeBackground(WindowClass.Button, g, nPart, nState, rcCheck);
		}
		#endregion
		#region Helpers
		/// <summary>
		/// Returns true when the owner uses Normal appearance (separate glyph), and also for any
		/// owner that is neither NCheckBox nor NRadioButton.
		/// </summary>
		internal bool HasNormalAppearance()
		{
			if(m_Parent is NCheckBox)
				return ((NCheckBox) m_Parent).Appearance == Appearance.Normal;
			else if(m_Parent is NRadioButton)
				return ((NRadioButton) m_Parent).Appearance == Appearance.Normal;
			return true;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the CheckState from the parent.
		/// </summary>
		internal protected override CheckState CheckState
		{
			// Check boxes pass their three-way state through; radio buttons map Checked to Checked
			// or Unchecked and never yield Indeterminate.
			get
			{
				if(m_Parent is NCheckBox)
					return ((NCheckBox) m_Parent).CheckState;
		
				NRadioButton nb = m_Parent as NRadioButton;
				if(!nb.Checked)
					return CheckState.Unchecked;
				return CheckState.Checked;
			}
		}
		/// <summary>
		///  Gets a value that indicates if the text should be highlighted.
		/// </summary>
		internal protected override bool HighlightText
		{
			// True only in Button appearance, where the whole control acts as the glyph.
			get
			{
				return !HasNormalAppearance();
			}
		}
		/// <summary>
		/// Gets the ContentAlignment value of the parent.
		/// </summary>
		internal ContentAlignment CheckAlign
		{
			// Owners of any other type fall back to MiddleLeft, which GetCheckRect places at the
			// left edge.
			get
			{
				if(m_Parent is NCheckBox)
					return ((NCheckBox) m_Parent).CheckAlign;
				else if(m_Parent is NRadioButton)
					return ((NRadioButton) m_Parent).CheckAlign;
				return ContentAlignment.MiddleLeft;
			}
		}
		#endregion
		#region Misc
		internal void UpdateBackColor()
		{
			// Useful for BackColor transparency.
			if(m_Parent == null || m_Parent.Parent == null)
				return;
			Control parent = m_Parent.Parent;
		}
		#endregion
	}
}
