using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	internal partial class FormFrameController
	{
		/// <summary>
		/// Works the frame out again from the window and the appearance: the frame bounds, the
		/// caption's buttons, its text, image and font, the caption layout and the window region.
		/// </summary>
		internal void UpdateCache()
		{
			if (appearance == null || windowHandle == IntPtr.Zero)
				return;

			frameBounds = new Rectangle(0, 0, hostControl.Width, hostControl.Height);

			NForm form = frameControl as NForm;
			icon = (form != null && form.ShowCaptionImage) ? form.CaptionImage : null;

			NUIItem content = captionElement.Content;
			content.Suspend();
			content.Text = hostControl.Text;
			content.Font = appearance.CaptionFont;
			content.Image = icon;
			content.TextAlign = appearance.textAlign;
			content.ImageAlign = appearance.imageAlign;
			content.TreatAsOneEntity = appearance.imageTextEntityEnabled;
			content.Resume(false);

			captionElement.InitializeButtons();
			UpdateCaption();
			captionElement.PerformLayout();
			UpdateRegion(false);
			// A window newly hooked, or given another appearance, takes the frame's insets.
			if (m_InsetsAppearance != appearance)
			{
				m_InsetsAppearance = appearance;
				Nevron.Utility.NUser32.SendNCCalcSize(windowHandle);
			}
		}

		/// <summary>
		/// The appearance whose insets the window last took.
		/// </summary>
		internal NFrameAppearance m_InsetsAppearance;

		/// <summary>
		/// WM_SIZE: the window's new state (SIZE_RESTORED 0, SIZE_MINIMIZED 1, SIZE_MAXIMIZED 2) and
		/// size. A change of state changes the frame's insets, so the frame is worked out again.
		/// </summary>
		internal void l1l1lI1llI(ref Message m)
		{
			FormWindowState state;
			switch (m.WParam.ToInt32())
			{
				case 1: state = FormWindowState.Minimized; break;
				case 2: state = FormWindowState.Maximized; break;
				default: state = FormWindowState.Normal; break;
			}

			if (state != windowState)
			{
				windowState = state;
				Nevron.Utility.NUser32.SendNCCalcSize(windowHandle);
			}

			UpdateCache();
			frameControl.InvalidateFrame();
		}
	}
}
