// Stand-in for the outside Nevron.UI library's NImageRenderer: draws a part of an image into a
// rectangle with System.Drawing, scaled, with a wrap mode for the edge pixels and an opacity, or
// greyed out as a disabled image.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Nevron.UI
{
	public static class NImageRenderer
	{
		/// <summary>
		/// Draws src of the image into dest; highQuality scales with bicubic interpolation,
		/// opacity (0..1) blends the image with what is below.
		/// </summary>
		public static void DrawImage(Graphics g, Image image, Rectangle src, Rectangle dest, WrapMode wrapMode, bool highQuality, float opacity)
		{
			ColorMatrix matrix = new ColorMatrix();
			matrix.Matrix33 = opacity;

			InterpolationMode mode = g.InterpolationMode;
			if (highQuality)
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			Draw(g, image, src, dest, wrapMode, matrix);
			g.InterpolationMode = mode;
		}

		/// <summary>
		/// Draws src of the image into dest in light grey tones, as disabled images look.
		/// </summary>
		public static void DrawImageDisabled(Graphics g, Image image, Rectangle src, Rectangle dest, WrapMode wrapMode)
		{
			// Luminance weights, lifted towards white so the image reads as inactive.
			float r = 0.3f * 0.5f, gr = 0.59f * 0.5f, b = 0.11f * 0.5f;
			ColorMatrix matrix = new ColorMatrix(new float[][] {
				new float[] { r, r, r, 0, 0 },
				new float[] { gr, gr, gr, 0, 0 },
				new float[] { b, b, b, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 0.45f, 0.45f, 0.45f, 0, 1 } });
			Draw(g, image, src, dest, wrapMode, matrix);
		}

		static void Draw(Graphics g, Image image, Rectangle src, Rectangle dest, WrapMode wrapMode, ColorMatrix matrix)
		{
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetWrapMode(wrapMode);
				attributes.SetColorMatrix(matrix);
				g.DrawImage(image, dest, src.X, src.Y, src.Width, src.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
