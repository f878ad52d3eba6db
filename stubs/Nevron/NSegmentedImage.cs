// Stand-in for the outside Nevron.UI library's NSegmentedImage, the image that fills and frames use
// as a skin. It holds an image (none by default), tells its listeners when the image changes, and
// paints it as nine segments cut by its margins (corners kept, edges and centre stretched; with no
// margins the centre is the whole image, stretched over the bounds); it disposes it with itself.
// NImageSegment is one segment: its part of the image and its fully transparent pixels.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Nevron.UI
{
	public class NSegmentedImage : IDisposable
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The image painted; null paints nothing.
		/// </summary>
		[DefaultValue(null)]
		public Image Image
		{
			get { return m_Image; }
			set
			{
				if (m_Image == value)
					return;
				m_Image = value;
				if (PropertyChanged != null)
					PropertyChanged(this, new PropertyChangedEventArgs("Image"));
			}
		}

		/// <summary>
		/// Where the image is cut into its nine segments.
		/// </summary>
		public NPadding Margins
		{
			get { return m_Margins; }
		}

		/// <summary>
		/// Paints the asked segments of the image laid over bounds; with no image held, nothing.
		/// </summary>
		public void Paint(Graphics g, Rectangle bounds, ImageSegment segments)
		{
			if (m_Image == null)
				return;
			foreach (ImageSegment segment in s_Segments)
			{
				if ((segments & segment) == 0)
					continue;
				Rectangle source = SegmentRect(new Rectangle(Point.Empty, m_Image.Size), segment);
				Rectangle target = SegmentRect(bounds, segment);
				if (source.Width > 0 && source.Height > 0 && target.Width > 0 && target.Height > 0)
					g.DrawImage(m_Image, target, source, GraphicsUnit.Pixel);
			}
		}

		/// <summary>
		/// The segment of the image (null with no image).
		/// </summary>
		public NImageSegment GetSegment(ImageSegment segment)
		{
			if (m_Image == null)
				return null;
			NImageSegment result = new NImageSegment();
			result.ImagePart = SegmentRect(new Rectangle(Point.Empty, m_Image.Size), segment);
			result.TransparentPixels = TransparentRuns(result.ImagePart);
			return result;
		}

		Rectangle SegmentRect(Rectangle r, ImageSegment segment)
		{
			int[] xs = { r.Left, r.Left + m_Margins.Left, r.Right - m_Margins.Right, r.Right };
			int[] ys = { r.Top, r.Top + m_Margins.Top, r.Bottom - m_Margins.Bottom, r.Bottom };
			int index = Array.IndexOf(s_Segments, segment);
			int col = index % 3, row = index / 3;
			return Rectangle.FromLTRB(xs[col], ys[row], xs[col + 1], ys[row + 1]);
		}

		/// <summary>
		/// The fully transparent pixels of a part of the image, as runs one pixel high, relative
		/// to the part.
		/// </summary>
		Rectangle[] TransparentRuns(Rectangle part)
		{
			List<Rectangle> runs = new List<Rectangle>();
			Bitmap bitmap = m_Image as Bitmap;
			if (bitmap == null || part.Width <= 0 || part.Height <= 0)
				return runs.ToArray();
			for (int y = 0; y < part.Height; y++)
			{
				int start = -1;
				for (int x = 0; x <= part.Width; x++)
				{
					bool transparent = x < part.Width && bitmap.GetPixel(part.X + x, part.Y + y).A == 0;
					if (transparent && start < 0)
						start = x;
					else if (!transparent && start >= 0)
					{
						runs.Add(new Rectangle(start, y, x - start, 1));
						start = -1;
					}
				}
			}
			return runs.ToArray();
		}

		public void Paint(Graphics g, Rectangle bounds)
		{
			this.Paint(g, bounds, ImageSegment.All);
		}

		public void Dispose()
		{
			if (m_Image != null)
				m_Image.Dispose();
			m_Image = null;
		}

		Image m_Image;
		readonly NPadding m_Margins = new NPadding();

		static readonly ImageSegment[] s_Segments = { ImageSegment.TopLeft, ImageSegment.Top, ImageSegment.TopRight, ImageSegment.Left, ImageSegment.Center, ImageSegment.Right, ImageSegment.BottomLeft, ImageSegment.Bottom, ImageSegment.BottomRight };
	}

	public class NImageSegment
	{
		/// <summary>
		/// The segment's rectangle in the image.
		/// </summary>
		public Rectangle ImagePart;

		/// <summary>
		/// The segment's fully transparent pixels, relative to the segment.
		/// </summary>
		public Rectangle[] TransparentPixels;
	}
}
