using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NFormRenderer
	{
		/// <summary>
		/// Renders the window's frame into g (the whole window): works out the caption, border and
		/// client bounds from the controller's frame and the appearance (a maximized window keeps
		/// the insets its non-client size gives it), fills the frame in the palette's control
		/// colour, then draws the borders and the caption over it.
		/// </summary>
		public virtual void Render(Graphics g)
		{
			Rectangle frame = m_Controller.frameBounds;
			int left = Appearance.leftBorder;
			int right = Appearance.rightBorder;
			int bottom = Appearance.bottomBorder;
			int caption = Appearance.captionHeight;
			if (m_Controller.windowState == FormWindowState.Maximized)
				left = right = bottom = m_Controller.frameControl.IsTopLevel ? 3 : 0;

			int height = frame.Height - caption - bottom;
			FrameBounds = frame;
			CaptionBounds = new Rectangle(0, 0, frame.Width, caption);
			LeftBorderBounds = new Rectangle(0, caption, left, height);
			RightBorderBounds = new Rectangle(frame.Width - right, caption, right, height);
			BottomBounds = new Rectangle(0, frame.Height - bottom, frame.Width, bottom);
			ClipBounds = new Rectangle(left, caption, frame.Width - left - right, height);

			using (Region region = new Region(frame))
			{
				region.Exclude(ClipBounds);
				SolidBrush brush = NGdiCache.SharedBrush;
				brush.Color = m_Palette.m_ColorTable.m_Control.Color;
				g.FillRegion(brush, region);
			}

			this.DrawFrame(g);
			g.ResetClip();
			this.DrawCaption(g);
		}

		/// <summary>
		/// Readies the shared pen the frame is drawn with by hand: other renderers may have left a
		/// width or dash style on it.
		/// </summary>
		internal void PrecacheFrameObjects()
		{
			Pen pen = NGdiCache.SharedPen;
			pen.Width = 1;
			pen.DashStyle = DashStyle.Solid;
		}
	}
}
