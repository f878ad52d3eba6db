// Stand-in for the outside Nevron.UI library's NUIItem (continued): whether it is enabled, whether
// the item paints its image and text itself, where its image goes, and mouse capture by an item (NElementManager
// knows the item holding it).
using System.Drawing;
using Nevron.Dom;

namespace Nevron.UI
{
	public partial class NUIItem
	{
		/// <summary>
		/// Whether the item paints its image (true); false leaves it to whoever draws the item.
		/// </summary>
		public bool AutoPaintImage
		{
			get { return !m_bNoAutoPaintImage; }
			set { m_bNoAutoPaintImage = !value; this.Invalidate(); }
		}

		/// <summary>
		/// Whether the item paints its text (true); false leaves it to whoever draws the item.
		/// </summary>
		public bool AutoPaintText
		{
			get { return !m_bNoAutoPaintText; }
			set { m_bNoAutoPaintText = !value; this.Invalidate(); }
		}

		/// <summary>
		/// Where the item's image is drawn (empty without an image).
		/// </summary>
		public Rectangle GetImageRenderBounds()
		{
			return this.GetRenderCache(null).ImageBounds;
		}

		/// <summary>
		/// Whether the item takes input (true).
		/// </summary>
		public bool Enabled
		{
			get { return !m_bDisabled; }
			set { m_bDisabled = !value; this.Invalidate(); }
		}

		public bool IsMouseCaptured
		{
			get { return NElementManager.CaptureElement == this; }
		}

		/// <summary>
		/// The item takes the mouse: it gets the mouse input until it releases it.
		/// </summary>
		public void SetCapture()
		{
			NElementManager.CaptureElement = this;
		}

		public void ReleaseCapture()
		{
			if (NElementManager.CaptureElement == this)
				NElementManager.CaptureElement = null;
		}

		internal bool m_bDisabled;
		internal bool m_bNoAutoPaintImage;
		internal bool m_bNoAutoPaintText;
	}
}

namespace Nevron.Dom
{
	/// <summary>
	/// The element that holds the mouse (null for none).
	/// </summary>
	public static class NElementManager
	{
		public static object CaptureElement;
	}
}
