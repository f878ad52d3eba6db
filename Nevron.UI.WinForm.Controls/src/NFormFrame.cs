/*
 * FormFrameState holds per-form frame data: mouse position, hit-test results, size limits and
 * restore bounds. FrameElement is a caption element owned by a FormFrameController, whose
 * appearance, frame control, window state and mouse location it reads. InitializeButtons rebuilds
 * its child list from the frame control's button flags and custom buttons; PerformLayoutCore
 * places those children along the right edge and gives the content the remaining width. HitTest
 * turns the controller's mouse location into a Windows hit-test code for the caption area.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{	
	#region Internal FormFrame Helper Classes

	internal class FormFrameState
	{
		internal FormFrameState(NForm owner)
		{
			form = owner;
		}

		[NonSerialized] internal NForm form;
		[NonSerialized] internal Point mouseLocation;
		[NonSerialized] internal IntPtr m_HitTestResult;
		[NonSerialized] internal int hitTestCode;
		[NonSerialized] internal int captionHitTestCode;
		[NonSerialized] internal IntPtr windowHandle;
		[NonSerialized] internal Size minimumSize;
		[NonSerialized] internal Size maximumSize;
		[NonSerialized] internal Size restoreSize;
		[NonSerialized] internal FormWindowState pendingWindowState;
		[NonSerialized] internal Rectangle restoreBounds;
	}

	internal partial class FrameElement : NCaptionElement
	{
		internal FrameElement(FormFrameController owner)
		{
			m_Owner = owner;
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			Content.AutoPaintImage = false;
			Content.AutoPaintText = false;

			NPadding lPadding = Padding;
			lPadding.Top = 0;
			lPadding.Bottom = 2;
			lPadding.Left = 6;
			lPadding.Right = 6;

			AutoSizeMask = AutoSizeMask.None;
		}
	
		/// <summary>
		/// Buttons are stacked from the right edge leftward in child order, so index 0 is
		/// rightmost. Example: right edge 300, ButtonsOffset.Width 4, two 20-wide buttons, spacing
		/// 2: the first sits at X 276, the second at 276-20-2 = 254, and the total button width is
		/// 42.
		/// </summary>
		protected override void PerformLayoutCore()
		{
			if(m_Owner == null)
				return;

			int lCount	= m_arrChildren.Count;

			Size lButtonsOffset = m_Owner.appearance.ButtonsOffset;

			Rectangle lBounds = LayoutRectangle;

			int lRight = lBounds.Right - lButtonsOffset.Width;
			int lButtonsWidth = 0;
			int lSpacing = ButtonSpacing;

			for(int i = 0; i < lCount; i++)
			{
				NFrameCaptionButton lButton = m_arrChildren[i] as NFrameCaptionButton;

				if(lButton!=null)
				{				
					Size lButtonSize = lButton.CustomSize;

					lRight -= lButtonSize.Width;
					lButtonsWidth += lButtonSize.Width;

					// Spacing is added before every child after index 0, judged by index rather
					// than by whether an earlier child was a button.
					if(i > 0)
					{
						lRight -= lSpacing;
						lButtonsWidth += lSpacing;
					}

					int lTop = lBounds.Top + lButtonsOffset.Height;

					lButton.Bounds = new Rectangle(lRight, lTop, lButtonSize.Width, lButtonSize.Height);
				}
			}

			Size lContentOffset = m_Owner.appearance.ContentOffset;

			// Content takes the width left after the buttons plus a fixed 5-pixel gap; with width
			// 300 and 42 of buttons it gets 253.
			Content.Bounds = new Rectangle(lBounds.Left + lContentOffset.Width, lBounds.Top + lContentOffset.Height, 
				lBounds.Width - lButtonsWidth - 5, lBounds.Height);
		}
		
		/// <summary>
		/// Checks run in priority order. A maximized window always reports a plain border, caption
		/// buttons win over everything else, and the caption image is never a drag or size area.
		/// </summary>
		internal IntPtr HitTest(Message m)
		{
			if(m_Owner.windowState == FormWindowState.Maximized)
				return new IntPtr(WMAPI.HTBORDER);

			Point lPoint = m_Owner.mouseLocation;

			// Caption buttons carry their hit-test code as Id, so that Id is returned directly.
			NCaptionButtonItem lButtonItem = ItemFromPoint(lPoint) as NCaptionButtonItem;
			if(lButtonItem!=null)
				return new IntPtr(lButtonItem.Id);

			Rectangle lUserImageRect = Content.GetImageRenderBounds();

			if(lUserImageRect.Contains(lPoint))
				return new IntPtr(WMAPI.HTBORDER);

			INFrameControl lForm = m_Owner.frameControl;

			if(!lForm.Sizable)
			{
				if(lForm.Movable)
					return new IntPtr(WMAPI.HTCAPTION);
				else
					return new IntPtr(WMAPI.HTBORDER);
			}

			Rectangle lBounds = Bounds;

			int lBorderWidth = FormFrameController.resizeGripWidth;
            
			// Border strips are built from (0,0), so mouseLocation is compared as if it were
			// relative to this element.
			Rectangle lLeftBorderRect = new Rectangle(0, 0, lBorderWidth, lBounds.Height);

			if(lLeftBorderRect.Contains(lPoint))
				return new IntPtr(WMAPI.HTLEFT);

			Rectangle lRightBorderRect =  new Rectangle(lBounds.Width - lBorderWidth, 0, lBorderWidth, lBounds.Height);

			if(lRightBorderRect.Contains(lPoint))
				return new IntPtr(WMAPI.HTRIGHT);

			// The top strip skips the side grip widths, so the corners resolve to HTLEFT or
			// HTRIGHT first.
			Rectangle lTopBorderRect = new Rectangle(lBorderWidth, 0, lBounds.Width - 2 * lBorderWidth, m_Owner.appearance.TopBorderHeight);

			if(lTopBorderRect.Contains(lPoint))
				return new IntPtr(WMAPI.HTTOP);

			if(lForm.Movable)
				return new IntPtr(WMAPI.HTCAPTION);
			else
				return new IntPtr(WMAPI.HTBORDER);
		}

		internal void ClearButtons()
		{
			int lCount = m_arrChildren.Count;

			// Removing from the end means no remaining items shift while the list empties.
			for(int i = lCount - 1; i >= 0; i--)
			{
				m_arrChildren.RemoveAt(i);
			}
		}

		/// <summary>
		/// Standard buttons are added as close, maximize, minimize, help, then custom buttons.
		/// Because layout places index 0 rightmost, close ends up at the right edge, with later
		/// buttons further left.
		/// </summary>
		internal void InitializeButtons()
		{
			ClearButtons();

			// Create the default buttons

			NFrameCaptionButton lButton = null;

			Size lDefaultSize = m_Owner.appearance.DefaultButtonSize;
			Size lGlyphSize = m_Owner.appearance.GlyphSize;
			ButtonSpacing = m_Owner.appearance.ButtonSpacing;

			Size lCloseSize = GetButtonSize(m_Owner.appearance.CloseImageSet, lDefaultSize);
			Size lMaximizeSize = GetButtonSize(m_Owner.appearance.MaximizeImageSet, lDefaultSize);
			Size lMinimizeSize = GetButtonSize(m_Owner.appearance.MinimizeImageSet, lDefaultSize);
			Size lHelpSize = GetButtonSize(m_Owner.appearance.HelpImageSet, lDefaultSize);

			INFrameControl lForm = m_Owner.frameControl;
				
			if(lForm.CloseButton)
			{
				lButton = new NFrameCaptionButton();
				lButton.KeepGlyph = false;
				lButton.Id = WMAPI.HTCLOSE;
				lButton.Glyph = CommonGlyphs.Close;
				lButton.GlyphSize = lGlyphSize;
				lButton.CustomSize = lCloseSize;

				m_arrChildren.Insert(m_arrChildren.Count, lButton);
			}
			
			if(lForm.MaximizeBox)
			{
				lButton = new NFrameCaptionButton();
				lButton.KeepGlyph = false;
				lButton.Id = WMAPI.HTMAXBUTTON;
				lButton.Glyph = CommonGlyphs.Maximize;
				lButton.CustomSize = lMaximizeSize;
				lButton.GlyphSize = lGlyphSize;

				m_arrChildren.Insert(m_arrChildren.Count, lButton);
			}
				
			if(lForm.MinimizeBox)
			{
				lButton = new NFrameCaptionButton();
				lButton.KeepGlyph = false;
				lButton.Id = WMAPI.HTMINBUTTON;
				lButton.Glyph = CommonGlyphs.Minimize;
				lButton.CustomSize = lMinimizeSize;
				lButton.GlyphSize = lGlyphSize;

				m_arrChildren.Insert(m_arrChildren.Count, lButton);
			}

			if(lForm.HelpButton)
			{
				// The help button gets no glyph, unlike the other standard buttons.
				lButton = new NFrameCaptionButton();
				lButton.KeepGlyph = false;
				lButton.Id = WMAPI.HTHELP;
				lButton.CustomSize = lHelpSize;
				lButton.GlyphSize = lGlyphSize;

				m_arrChildren.Insert(m_arrChildren.Count, lButton);
			}

			NFrameCaptionButtonCollection lButtons = lForm.CustomButtons;

			if(lButtons == null)
				return;

			int lCount = lButtons.Count;
			for(int i = 0; i<lCount; i++)
			{
				NFrameCaptionButton lFrameButton = lButtons[i];
				// A custom button is sized to its normal image when it has one, otherwise to the
				// appearance's default button size.
				lFrameButton.CustomSize = (lFrameButton.ImageSet.NormalImage == null) ? lDefaultSize : lFrameButton.ImageSet.NormalImage.Size;
				lFrameButton.GlyphSize = lGlyphSize;

				m_arrChildren.Insert(m_arrChildren.Count, lFrameButton);
			}
		}

		/// <summary>
		/// Falls back to the default size when the image set is null or has no normal image.
		/// </summary>
		private static Size GetButtonSize(NUIItemImageSet imageSet, Size defaultSize)
		{
			Image lImage = (imageSet == null) ? null : imageSet.NormalImage;
			return (lImage == null) ? defaultSize : lImage.Size;
		}
		
		internal ArrayList Children 			{ get { return m_arrChildren; } }

		internal FormFrameController m_Owner;
	}
	#endregion
}
