// Stand-in for the outside Nevron.UI library's NUIItemRenderCache: what an item last laid out for
// painting (its font, text, image and their bounds), which renderers read to draw the item.
using System.Drawing;

namespace Nevron.UI
{
	public class NUIItemRenderCache
	{
		public Font Font;
		public string Text;
		public Image Image;
		public Rectangle TextBounds;
		public Rectangle ImageBounds;

		public void Reset()
		{
			Font = null;
			Text = null;
			Image = null;
			TextBounds = Rectangle.Empty;
			ImageBounds = Rectangle.Empty;
		}
	}
}
