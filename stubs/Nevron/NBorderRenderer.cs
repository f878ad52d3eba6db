// Stand-in for the outside Nevron.UI library's border and glyph painters: NBorderRenderer (focus
// rectangles, sunken and raised borders), NGlyphRenderer (the caption glyphs: close, minimize, maximize,
// restore, minus) and their enumerations (CommonGlyphs, ImageSegment, FocusCues), drawn with
// System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI
{
	public enum CommonGlyphs
	{
		None,
		SmallRestore,
		SmallMinimize,
		SmallMaximize,
		Close,
		Maximize,
		Minimize,
		Minus,
		Restore,
		X
	}

	[Flags]
	public enum ImageSegment
	{
		None = 0,
		TopLeft = 1,
		Top = 2,
		TopRight = 4,
		Left = 8,
		Center = 16,
		Right = 32,
		BottomLeft = 64,
		Bottom = 128,
		BottomRight = 256,
		All = TopLeft | Top | TopRight | Left | Center | Right | BottomLeft | Bottom | BottomRight
	}

	public enum FocusCues
	{
		HideFocus,
		ShowFocus
	}

	public static class NBorderRenderer
	{
		/// <summary>
		/// A dotted rectangle along rect's edges (right and bottom edges included).
		/// </summary>
		public static void DrawFocusRect(Graphics g, Rectangle rect, Color color)
		{
			using (Pen pen = new Pen(color))
			{
				pen.DashStyle = DashStyle.Dot;
				g.DrawRectangle(pen, rect);
			}
		}

		/// <summary>
		/// A one-pixel sunken frame inside rect: dark top and left edges, light bottom and right.
		/// </summary>
		public static void DrawLightSunkenBorder(Graphics g, Rectangle rect, Color lightColor, Color darkColor)
		{
			if (rect.Width <= 0 || rect.Height <= 0)
				return;
			int right = rect.Right - 1, bottom = rect.Bottom - 1;
			using (Pen pen = new Pen(darkColor))
			{
				g.DrawLine(pen, rect.Left, rect.Top, right, rect.Top);
				g.DrawLine(pen, rect.Left, rect.Top, rect.Left, bottom);
				pen.Color = lightColor;
				g.DrawLine(pen, rect.Left, bottom, right, bottom);
				g.DrawLine(pen, right, rect.Top, right, bottom);
			}
		}

		/// <summary>
		/// A one-pixel raised frame inside rect: light top and left edges, dark bottom and right.
		/// </summary>
		public static void DrawLightRaisedBorder(Graphics g, Rectangle rect, Color lightColor, Color darkColor)
		{
			DrawLightSunkenBorder(g, rect, darkColor, lightColor);
		}

		/// <summary>
		/// A two-pixel raised frame inside rect: the outer ring in outerColor (top, left) and
		/// outerShadowColor (bottom, right), the inner ring in innerLightColor and innerShadowColor.
		/// </summary>
		public static void DrawRaisedBorder(Graphics g, Rectangle rect, Color innerLightColor, Color outerColor, Color innerShadowColor, Color outerShadowColor)
		{
			DrawLightRaisedBorder(g, rect, outerColor, outerShadowColor);
			rect.Inflate(-1, -1);
			DrawLightRaisedBorder(g, rect, innerLightColor, innerShadowColor);
		}
	}

	public static class NGlyphRenderer
	{
		/// <summary>
		/// Two chevrons, one behind the other, pointing in dir, filling rect.
		/// </summary>
		public static void DrawDoubleArrow(Graphics g, Rectangle rect, Direction dir, Color color)
		{
			bool vertical = dir == Direction.Up || dir == Direction.Down;
			if (!vertical && dir != Direction.Left && dir != Direction.Right)
				return;

			// Each chevron is half as deep as it is wide; the second one follows the first.
			int across = vertical ? rect.Width : rect.Height;
			int depth = Math.Max(1, across / 2);
			int along = vertical ? rect.Height : rect.Width;
			int start = (along - 2 * depth) / 2;
			bool forward = dir == Direction.Down || dir == Direction.Right;
			using (Pen pen = new Pen(color, 2))
			{
				for (int i = 0; i < 2; i++)
				{
					int offset = start + i * depth;
					int tail = forward ? offset : along - offset;
					int tip = forward ? offset + depth : along - offset - depth;
					Point a = vertical ? new Point(rect.Left, rect.Top + tail) : new Point(rect.Left + tail, rect.Top);
					Point b = vertical ? new Point(rect.Left + across / 2, rect.Top + tip) : new Point(rect.Left + tip, rect.Top + across / 2);
					Point c = vertical ? new Point(rect.Right, rect.Top + tail) : new Point(rect.Left + tail, rect.Bottom);
					g.DrawLines(pen, new Point[] { a, b, c });
				}
			}
		}

		/// <summary>
		/// Draws the glyph in rect in the given colour; bold draws its strokes two pixels wide.
		/// </summary>
		public static void DrawGlyph(Graphics g, Rectangle rect, CommonGlyphs glyph, Color color, bool bold)
		{
			if (glyph == CommonGlyphs.None || rect.Width <= 0 || rect.Height <= 0)
				return;

			int w = bold ? 2 : 1;
			int l = rect.Left, t = rect.Top, r = rect.Right - 1, b = rect.Bottom - 1;
			SmoothingMode mode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.None;
			using (Pen pen = new Pen(color, w))
			using (SolidBrush brush = new SolidBrush(color))
			{
				switch (glyph)
				{
					case CommonGlyphs.Close:
					case CommonGlyphs.X:
						g.SmoothingMode = SmoothingMode.AntiAlias;
						g.DrawLine(pen, l, t, r, b);
						g.DrawLine(pen, l, b, r, t);
						break;
					case CommonGlyphs.Minimize:
					case CommonGlyphs.SmallMinimize:
						g.FillRectangle(brush, l, rect.Bottom - w, rect.Width, w);
						break;
					case CommonGlyphs.Minus:
						g.FillRectangle(brush, l, t + (rect.Height - w) / 2, rect.Width, w);
						break;
					case CommonGlyphs.Maximize:
					case CommonGlyphs.SmallMaximize:
						DrawWindow(g, pen, brush, new Rectangle(l, t, rect.Width, rect.Height), w);
						break;
					case CommonGlyphs.Restore:
					case CommonGlyphs.SmallRestore:
						int d = Math.Max(2, rect.Width / 3);
						DrawWindow(g, pen, brush, new Rectangle(l + d, t, rect.Width - d, rect.Height - d), w);
						DrawWindow(g, pen, brush, new Rectangle(l, t + d, rect.Width - d, rect.Height - d), w);
						break;
				}
			}
			g.SmoothingMode = mode;
		}

		// A window outline with a title bar of the stroke width.
		static void DrawWindow(Graphics g, Pen pen, Brush brush, Rectangle r, int w)
		{
			using (Pen thin = new Pen(pen.Color))
				g.DrawRectangle(thin, r.X, r.Y, r.Width - 1, r.Height - 1);
			g.FillRectangle(brush, r.X, r.Y, r.Width, w + 1);
		}
	}
}
