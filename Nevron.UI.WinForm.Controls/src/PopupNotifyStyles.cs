using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The looks a popup notification comes in.
	/// </summary>
	public enum PredefinedPopupStyle
	{
		None,
		Office2003,
		Messenger,
		Shaped
	}

	/// <summary>
	/// How a popup notification appears and disappears: fading, sliding out of the task bar's
	/// edge, both or neither.
	/// </summary>
	[Flags]
	public enum PopupAnimation
	{
		None = 0,
		Fade = 1,
		Slide = 2
	}

	/// <summary>
	/// The ids of the popup's caption buttons.
	/// </summary>
	public enum CaptionButtons
	{
		Close = 0,
		Minimize = 1
	}

	/// <summary>
	/// The geometry and the extra painting of a popup notification window: its size, where its
	/// caption, content and draggable part lie, its window region, the renderer of its caption.
	/// This one is a caption strip as high as the caption font above the content.
	/// </summary>
	internal class PopupLayout
	{
		internal PopupLayout(NPopupNotifyWindow window)
		{
			m_Window = window;
		}

		internal virtual Rectangle ElementBounds
		{
			get { return m_Window.BaseElementBounds; }
		}

		internal virtual Size DefaultSize
		{
			get { return new Size(200, 120); }
		}

		internal virtual NPopupNotifyRenderer DefaultRenderer
		{
			get { return NPopupNotifyRenderer.Default; }
		}

		/// <summary>
		/// Gives the window the look of the style.
		/// </summary>
		internal virtual void InitializeDefault()
		{
			m_Window.clientPadding.All = 1;
			m_Window.StrokeInfo.Enabled = true;
			m_Window.CaptionBitmap = null;
		}

		/// <summary>
		/// Paints what the style adds to the window's fill: the caption.
		/// </summary>
		internal virtual void RenderFilling(Graphics g)
		{
			m_Window.RenderCaption(g);
		}

		internal virtual Rectangle GetCaptionBounds()
		{
			Rectangle r = this.ElementBounds;
			r.Height = Math.Min(r.Height, CaptionHeight);
			return r;
		}

		internal virtual Rectangle GetContentBounds()
		{
			Rectangle r = this.ElementBounds;
			int caption = this.GetCaptionBounds().Bottom - r.Top;
			r.Y += caption;
			r.Height = Math.Max(0, r.Height - caption);
			return r;
		}

		/// <summary>
		/// The part the user drags the popup by: the caption.
		/// </summary>
		internal virtual Rectangle GetMoveableBounds()
		{
			return this.GetCaptionBounds();
		}

		/// <summary>
		/// The size of the popup: that of its preferred bounds when they have one, else the
		/// style's default size.
		/// </summary>
		internal virtual Size GetSize()
		{
			Size size = m_Window.AnchorBounds.Size;
			if (size.Width > 0 && size.Height > 0)
				return size;
			return this.DefaultSize;
		}

		/// <summary>
		/// Gives the window its shape: rectangular.
		/// </summary>
		internal virtual void UpdateWindowRegion()
		{
			m_Window.Region = null;
		}

		internal int CaptionHeight
		{
			get { return m_Window.Font.Height + 8; }
		}

		internal readonly NPopupNotifyWindow m_Window;
	}

	/// <summary>
	/// The layout of a popup of a predefined style (None: the plain layout).
	/// </summary>
	internal class PopupStyleRenderer : PopupLayout
	{
		internal PopupStyleRenderer(NPopupNotifyWindow window)
			: base(window)
		{
		}
	}

	/// <summary>
	/// The Office 2003 look: a gripper band on top, by which the popup is dragged, above the
	/// caption.
	/// </summary>
	internal class Office2003StyleRenderer : PopupStyleRenderer
	{
		internal Office2003StyleRenderer(NPopupNotifyWindow window)
			: base(window)
		{
		}

		internal override NPopupNotifyRenderer DefaultRenderer
		{
			get { return NPopupNotifyRenderer.Office2003; }
		}

		internal override void RenderFilling(Graphics g)
		{
			Office2003PopupRenderer renderer = m_Window.ActiveRenderer as Office2003PopupRenderer;
			if (renderer != null)
				renderer.RenderGripper(g, this.GetMoveableBounds());
			base.RenderFilling(g);
		}

		internal override Rectangle GetMoveableBounds()
		{
			Rectangle r = this.ElementBounds;
			r.Height = Math.Min(r.Height, GripperHeight);
			return r;
		}

		internal override Rectangle GetCaptionBounds()
		{
			Rectangle r = base.GetCaptionBounds();
			r.Y += GripperHeight;
			return r;
		}

		internal const int GripperHeight = 12;
	}

	/// <summary>
	/// The instant messenger look: a blue gradient with a raised frame, the content in a sunken
	/// one, the close button drawn from images.
	/// </summary>
	internal class MessengerStyleRenderer : PopupStyleRenderer
	{
		internal MessengerStyleRenderer(NPopupNotifyWindow window)
			: base(window)
		{
		}

		internal override Size DefaultSize
		{
			get { return new Size(200, 150); }
		}

		internal override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Window.clientPadding.All = 2;
			m_Window.graphicsOptions.SmoothingMode = SmoothingMode.None;
			foreach (NFillInfo fill in new NFillInfo[] { m_Window.FillInfo, m_Window.CaptionFillInfo })
			{
				fill.gradient1Setting = Color.FromArgb(207, 215, 236);
				fill.gradient2Setting = Color.FromArgb(255, 255, 255);
				fill.gradientStyleSetting = GradientStyle.VerticalLinear;
				fill.gradientAngleSetting = 90f;
			}
			m_Window.StrokeInfo.Enabled = false;
			NCaptionElement caption = m_Window.m_Element.Caption;
			caption.ButtonSize = new Size(12, 12);
			caption.Content.TreatAsOneEntity = true;
			caption.Content.ContentAlign = ContentAlignment.MiddleLeft;
			caption.Content.ForeColor = Color.FromArgb(69, 86, 144);

			// The close button's images, magenta being transparent.
			NUIItemImageSet images = ((NCaptionButtonItem)caption.GetChildAt(1)).ImageSet;
			images.NormalImage = CloseImage("CloseNormal.PNG");
			images.HotImage = CloseImage("CloseHot.PNG");
			images.PressedImage = CloseImage("ClosePressed.PNG");
		}

		internal override void RenderFilling(Graphics g)
		{
			base.RenderFilling(g);
			NBorderRenderer.DrawRaisedBorder(g, m_Window.ClientRectangle, Color.White, Color.FromArgb(166, 180, 207),
				Color.FromArgb(207, 222, 244), Color.FromArgb(69, 86, 144));
			NBorderRenderer.DrawLightSunkenBorder(g, m_Window.m_Element.m_ContentElement.Bounds,
				Color.FromArgb(185, 201, 239), Color.FromArgb(114, 142, 184));
		}

		static Bitmap CloseImage(string name)
		{
			Bitmap bmp = NResourceHelper.BitmapFromResource(typeof(MessengerPopupWindow), name, "Nevron.UI.WinForm.Controls.PopupNotify.Images.Messenger");
			bmp.MakeTransparent(Color.Magenta);
			return bmp;
		}
	}

	/// <summary>
	/// A popup shaped by an image (NPopupNotify.Shape): the window is the image less its pixels of
	/// the transparent colour; caption, content and draggable part lie where the user puts them.
	/// </summary>
	internal class ShapedStyleRenderer : PopupStyleRenderer
	{
		internal ShapedStyleRenderer(NPopupNotifyWindow window)
			: base(window)
		{
		}

		internal override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Window.clientPadding.All = 0;
			m_Window.StrokeInfo.Enabled = false;
		}

		internal override Size GetSize()
		{
			Bitmap shape = m_Window.CaptionBitmap;
			return shape != null ? shape.Size : base.GetSize();
		}

		internal override void RenderFilling(Graphics g)
		{
		}

		internal override Rectangle GetCaptionBounds()
		{
			return m_Window.CachedBounds;
		}

		internal override Rectangle GetContentBounds()
		{
			return m_Window.m_ContentBounds;
		}

		internal override Rectangle GetMoveableBounds()
		{
			return m_Window.PendingBounds;
		}

		/// <summary>
		/// The region of the shape's pixels that are not of the transparent colour, row by row.
		/// </summary>
		internal override void UpdateWindowRegion()
		{
			Bitmap shape = m_Window.CaptionBitmap;
			if (shape == null)
			{
				base.UpdateWindowRegion();
				return;
			}
			int key = m_Window.AccentColor.ToArgb();
			GraphicsPath path = new GraphicsPath();
			for (int y = 0; y < shape.Height; y++)
			{
				int start = -1;
				for (int x = 0; x <= shape.Width; x++)
				{
					bool opaque = x < shape.Width && shape.GetPixel(x, y).ToArgb() != key;
					if (opaque && start < 0)
						start = x;
					else if (!opaque && start >= 0)
					{
						path.AddRectangle(new Rectangle(start, y, x - start, 1));
						start = -1;
					}
				}
			}
			if (m_Window.RegionPath != null)
				m_Window.RegionPath.Dispose();
			m_Window.RegionPath = path;
			m_Window.Region = new Region(path);
		}
	}
}
