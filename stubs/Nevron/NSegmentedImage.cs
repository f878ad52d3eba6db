// Stand-in for the outside Nevron.UI library's NSegmentedImage, the image that fills use as a skin.
// It holds an image (none by default), tells its listeners when the image changes, paints it
// stretched over the bounds and disposes it with itself.
using System;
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
		/// Paints the image over bounds; with no image held, nothing.
		/// </summary>
		public void Paint(Graphics g, Rectangle bounds, ImageSegment segments)
		{
			if (m_Image != null)
				g.DrawImage(m_Image, bounds);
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
	}
}
