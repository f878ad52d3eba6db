// Stand-in for the outside Nevron.UI library's text drawing (NTextRenderer), its text format
// (NGdiTextFormat, a mask of GDI DrawText flags) and text orientation, written with Windows Forms'
// TextRenderer, whose TextFormatFlags are those DrawText flags.
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI
{
	public enum TextOrientation
	{
		Horizontal
	}

	/// <summary>
	/// A text format: FormatMask holds the DrawText flags.
	/// </summary>
	public class NGdiTextFormat
	{
		public NGdiTextFormat(int formatMask)
		{
			m_FormatMask = formatMask;
		}

		/// <summary>
		/// One line, left aligned, centred vertically, with the hotkey prefix shown.
		/// </summary>
		public static NGdiTextFormat Default
		{
			get { return new NGdiTextFormat((int)(TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine)); }
		}

		public int FormatMask
		{
			get { return m_FormatMask; }
		}

		readonly int m_FormatMask;
	}

	public static class NTextRenderer
	{
		/// <summary>
		/// Draws text into bounds in the given colour with the DrawText flags of formatMask.
		/// </summary>
		public static void DrawText(Graphics g, Font font, Rectangle bounds, string text, Color color, int formatMask, TextOrientation orientation)
		{
			TextRenderer.DrawText(g, text, font, bounds, color, (TextFormatFlags)formatMask);
		}

		/// <summary>
		/// Draws text horizontally into bounds in the given colour with the DrawText flags of
		/// formatMask.
		/// </summary>
		public static void DrawText(Graphics g, Font font, Rectangle bounds, string text, Color color, int formatMask)
		{
			DrawText(g, font, bounds, text, color, formatMask, TextOrientation.Horizontal);
		}

		/// <summary>
		/// The size of text laid out in bounds with the DrawText flags of formatMask.
		/// </summary>
		public static Size MeasureText(Graphics g, Rectangle bounds, string text, Font font, int formatMask)
		{
			return TextRenderer.MeasureText(g, text, font, bounds.Size, (TextFormatFlags)formatMask);
		}
	}
}
