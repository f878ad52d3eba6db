using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Implemented by the controls that paint through a renderer.
	/// </summary>
	public interface INRendererProvider
	{
		NUIRenderer Renderer { get; }
	}

	/// <summary>
	/// Implemented by the controls that take their images from an image list.
	/// </summary>
	public interface INImageListProvider
	{
		ImageList ImageList { get; set; }
	}

	/// <summary>
	/// The base of the renderers: it holds the palette the control paints with, a brush and a pen
	/// that the drawing methods recolour, and the shared drawing helpers.
	/// </summary>
	public partial class NUIRenderer : IDisposable
	{
		#region Constructors

		public NUIRenderer()
		{
			CreatePaletteCore();
			m_Brush = new SolidBrush(Color.Black);
			m_Pen = new Pen(Color.Black);
			m_StringFormat = new StringFormat(StringFormat.GenericDefault);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Called by the constructor to create the palette of the renderer.
		/// </summary>
		protected virtual void CreatePaletteCore()
		{
			m_Palette = new NUIPalette();
		}

		public virtual void Dispose()
		{
			m_Brush.Dispose();
			m_Pen.Dispose();
			m_StringFormat.Dispose();
		}

		/// <summary>
		/// Draws a border along the edges of rect (the right and bottom lines on rect.Right and
		/// rect.Bottom). Rectangle and Flat are a line in borderColor, FlatThick two; Flat3D is a
		/// line in borderColor inside a light one; the raised and sunken styles are drawn in
		/// shades of baseColor, Raised, Sunken and Fixed3D two lines deep.
		/// </summary>
		public static void DrawBorder3D(Graphics g, Rectangle rect, BorderStyle3D style, Color baseColor, Color borderColor)
		{
			Color light = ControlPaint.LightLight(baseColor), dark = ControlPaint.Dark(baseColor), darkDark = ControlPaint.DarkDark(baseColor);
			switch (style)
			{
				case BorderStyle3D.None:
					break;
				case BorderStyle3D.FlatThick:
					DrawEdge(g, rect, borderColor, borderColor);
					rect.Inflate(-1, -1);
					DrawEdge(g, rect, borderColor, borderColor);
					break;
				case BorderStyle3D.Flat3D:
					DrawEdge(g, rect, light, light);
					rect.Inflate(-1, -1);
					DrawEdge(g, rect, borderColor, borderColor);
					break;
				case BorderStyle3D.RaisedInner:
					DrawEdge(g, rect, light, dark);
					break;
				case BorderStyle3D.SunkenInner:
					DrawEdge(g, rect, dark, light);
					break;
				case BorderStyle3D.Raised:
					DrawEdge(g, rect, baseColor, darkDark);
					rect.Inflate(-1, -1);
					DrawEdge(g, rect, light, dark);
					break;
				case BorderStyle3D.Sunken:
				case BorderStyle3D.Fixed3D:
					DrawEdge(g, rect, dark, light);
					rect.Inflate(-1, -1);
					DrawEdge(g, rect, darkDark, baseColor);
					break;
				default:
					DrawBorder3DMore(g, rect, style, baseColor, borderColor);
					break;
			}
		}

		/// <summary>
		/// The styles of DrawBorder3D beyond the first ten: Etched and Bump are a sunken and a
		/// raised line one in the other, the outer styles one line in light and dark, Double two
		/// lines in borderColor with a gap, the rest one line in borderColor.
		/// </summary>
		static void DrawBorder3DMore(Graphics g, Rectangle rect, BorderStyle3D style, Color baseColor, Color borderColor)
		{
			Color light = ControlPaint.LightLight(baseColor), dark = ControlPaint.Dark(baseColor);
			switch (style)
			{
				case BorderStyle3D.Etched:
				case BorderStyle3D.RaisedInnerSunkenOuter:
					DrawEdge(g, rect, dark, light);
					rect.Inflate(-1, -1);
					DrawEdge(g, rect, light, dark);
					break;
				case BorderStyle3D.Bump:
				case BorderStyle3D.SunkenInnerRaisedOuter:
				case BorderStyle3D.Float:
				case BorderStyle3D.FloatDiamond:
					DrawEdge(g, rect, light, dark);
					rect.Inflate(-1, -1);
					DrawEdge(g, rect, dark, light);
					break;
				case BorderStyle3D.Raised2:
					DrawBorder3D(g, rect, BorderStyle3D.Raised, baseColor, borderColor);
					break;
				case BorderStyle3D.RaisedOuter:
					DrawEdge(g, rect, light, ControlPaint.DarkDark(baseColor));
					break;
				case BorderStyle3D.SunkenOuter:
				case BorderStyle3D.Lowered:
					DrawEdge(g, rect, dark, light);
					break;
				case BorderStyle3D.Double:
					DrawEdge(g, rect, borderColor, borderColor);
					rect.Inflate(-2, -2);
					DrawEdge(g, rect, borderColor, borderColor);
					break;
				default:
					DrawEdge(g, rect, borderColor, borderColor);
					break;
			}
		}

		static void DrawEdge(Graphics g, Rectangle r, Color topLeft, Color bottomRight)
		{
			using (Pen pen = new Pen(topLeft))
			{
				g.DrawLine(pen, r.Left, r.Bottom, r.Left, r.Top);
				g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
				pen.Color = bottomRight;
				g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
				g.DrawLine(pen, r.Right, r.Bottom, r.Left, r.Bottom);
			}
		}

		/// <summary>
		/// Fills a triangle pointing in direction, centred in rect and as large as fits.
		/// </summary>
		public static void DrawArrow(Graphics g, Brush brush, Rectangle rect, Direction direction)
		{
			bool vertical = direction == Direction.Up || direction == Direction.Down;
			int half = Math.Max(1, Math.Min(vertical ? rect.Width : rect.Height, 2 * (vertical ? rect.Height : rect.Width)) / 2);
			int cx = rect.X + rect.Width / 2, cy = rect.Y + rect.Height / 2, d = half / 2;
			Point[] points;
			switch (direction)
			{
				case Direction.Up:
					points = new Point[] { new Point(cx - half, cy + d), new Point(cx + half, cy + d), new Point(cx, cy + d - half) };
					break;
				case Direction.Down:
					points = new Point[] { new Point(cx - half, cy - d), new Point(cx + half, cy - d), new Point(cx, cy - d + half) };
					break;
				case Direction.Left:
					points = new Point[] { new Point(cx + d, cy - half), new Point(cx + d, cy + half), new Point(cx + d - half, cy) };
					break;
				case Direction.Right:
					points = new Point[] { new Point(cx - d, cy - half), new Point(cx - d, cy + half), new Point(cx - d + half, cy) };
					break;
				default:
					return;
			}
			g.FillPolygon(brush, points);
		}

		/// <summary>
		/// Draws image into rect, stretched to it or at its own size from its corner, greyed when
		/// disabled.
		/// </summary>
		public static void DrawImage(Graphics g, Image image, Rectangle rect, bool disabled, bool stretch)
		{
			if (!stretch)
				rect.Size = image.Size;
			if (disabled)
			{
				using (Bitmap bitmap = new Bitmap(image, rect.Size))
					ControlPaint.DrawImageDisabled(g, bitmap, rect.X, rect.Y, Color.Transparent);
				return;
			}
			g.DrawImage(image, rect);
		}

		#endregion

		#region Fields

		protected internal NPalette m_Palette;
		protected internal SolidBrush m_Brush;
		protected internal Pen m_Pen;

		#endregion
	}

	/// <summary>
	/// The base of the renderers that draw for one control, their parent.
	/// </summary>
	public partial class NControlRenderer : NUIRenderer
	{
		public NControlRenderer(Control parent)
		{
			m_Parent = parent;
		}

		/// <summary>
		/// Paints the background of the parent control: its background colour.
		/// </summary>
		protected internal virtual void DrawParentBackground(Graphics g)
		{
			g.Clear(m_Parent.BackColor);
		}

		/// <summary>
		/// Fills an arrow pointing in direction into rect with the renderer's brush.
		/// </summary>
		protected internal void DrawArrow(Graphics g, Rectangle rect, Direction direction)
		{
			DrawArrow(g, m_Brush, rect, direction);
		}

		protected internal Control m_Parent;
	}
}
