// Stand-in for the outside Nevron.GraphicsCore library's integer geometry (NPoint, NSize,
// NRectangle): the points, sizes and rectangles the entry container lays out its child with,
// made from and turned back into System.Drawing values.
using System.Drawing;

namespace Nevron.GraphicsCore
{
	public class NPoint
	{
		public NPoint(int x, int y)
		{
			X = x;
			Y = y;
		}

		public int X;
		public int Y;
	}

	public class NSize
	{
		public NSize(Size size)
		{
			Width = size.Width;
			Height = size.Height;
		}

		public int Width;
		public int Height;
	}

	public class NRectangle
	{
		public NRectangle(Rectangle rect)
			: this(rect.X, rect.Y, rect.Width, rect.Height)
		{
		}

		public NRectangle(int x, int y, int width, int height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public int Right
		{
			get { return X + Width; }
		}

		public int Bottom
		{
			get { return Y + Height; }
		}

		public RectangleF ToRectangleF()
		{
			return new RectangleF(X, Y, Width, Height);
		}

		public int X;
		public int Y;
		public int Width;
		public int Height;
	}
}
