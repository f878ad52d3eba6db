// Stand-in for the outside Nevron.UI library's NSegmentedImage, the image cut into border
// segments that fills use as a skin. Only the change notification the library listens to and the
// painting: this stand-in holds no image yet, so nothing raises it and painting draws nothing.
using System.ComponentModel;
using System.Drawing;

namespace Nevron.UI
{
	public class NSegmentedImage
	{
#pragma warning disable 67
		public event PropertyChangedEventHandler PropertyChanged;
#pragma warning restore 67

		/// <summary>
		/// Paints the segments of the image into bounds: with no image held, nothing.
		/// </summary>
		public void Paint(Graphics g, Rectangle bounds, ImageSegment segments)
		{
		}

		public void Paint(Graphics g, Rectangle bounds)
		{
			this.Paint(g, bounds, ImageSegment.All);
		}
	}
}
