using System.Drawing;
using System.Drawing.Drawing2D;

using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NExpanderRenderer
	{
		/// <summary>
		/// The outline of the expander's header: its bounds with the top corners rounded, the
		/// right edge on the last pixel column so a border drawn along it stays inside.
		/// </summary>
		protected virtual GraphicsPath GetHeaderPath()
		{
			Rectangle bounds = expander.ElementBounds;
			int rounding = 3;
			GraphicsPath path = NPathHelper.CreateRoundedPath(new RectangleF(bounds.X, bounds.Y, bounds.Width - 1, bounds.Height), ref rounding, RoundingEdges.Top);
			return path != null ? path : new GraphicsPath();
		}
	}
}
