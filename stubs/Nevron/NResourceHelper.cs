// Stand-in for the outside Nevron.UI library's NResourceHelper: loads bitmaps embedded in an
// assembly. A resource is named by its folder (a dotted path such as
// "Nevron.UI.WinForm.Controls.Resources") and its file name, joined by a dot, and looked up in the
// assembly of the given type.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	public static class NResourceHelper
	{
		/// <summary>
		/// Loads the bitmap embedded as path + "." + name in the assembly of type; throws when
		/// there is no such resource.
		/// </summary>
		public static Bitmap BitmapFromResource(Type type, string name, string path)
		{
			string resourceName = path + "." + name;
			using (System.IO.Stream s = type.Assembly.GetManifestResourceStream(resourceName))
			{
				if (s == null)
					throw new ArgumentException("No embedded resource " + resourceName + " in " + type.Assembly.GetName().Name);

				// A copy, so the bitmap does not depend on the stream staying open.
				using (Bitmap loaded = new Bitmap(s))
					return new Bitmap(loaded);
			}
		}

		/// <summary>
		/// Cuts the embedded bitmap strip into images of imageSize, left to right; pixels of
		/// transparentColor become transparent.
		/// </summary>
		public static ImageList ImageListFromBitmap(Type type, Size imageSize, Color transparentColor, string name, string path)
		{
			Bitmap strip = BitmapFromResource(type, name, path);
			strip.MakeTransparent(transparentColor);

			ImageList imageList = new ImageList();
			imageList.ColorDepth = ColorDepth.Depth32Bit;
			imageList.ImageSize = imageSize;
			// The strip is not disposed: Mono's image list cuts it only when an image is first read.
			imageList.Images.AddStrip(strip);
			return imageList;
		}
	}
}
