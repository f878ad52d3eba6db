/*
 * Paints an expander with the system visual-style theme for the ExplorerBar window class. It
 * paints three separate pieces: the body below the header, the header background, and the header
 * text. The text color comes from the theme and is lightened while the header is hovered or
 * pressed.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Nevron.UI;
using Nevron.UI.WinForm;
using Nevron.Utility;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
	#region NExpanderXPRenderer
	internal class ExpanderThemeRenderer : NExpanderRenderer
	{
		#region Constructor
		internal ExpanderThemeRenderer()
		{
		}
		#endregion		

		#region Painting
		/// <summary>
		/// Draws the background of the expander items without the header.
		/// </summary>
		
		protected internal override void DrawBackground(Graphics g)
		{
			Rectangle headerRect = expander.ElementBounds;
			Rectangle clientRect = expander.ClientRectangle;
			// The body starts one pixel above the header bottom, overlapping its last row, and
			// spans the header width. With a header bottom of 30 and a client height of 200, this
			// gives y=29 and height 170.
			headerRect = new Rectangle(0, headerRect.Bottom - 1, headerRect.Width, clientRect.Height - headerRect.Bottom);

			NUxTheme.DrawThemeBackground(WindowClass.ExplorerBar, g, 5, 1, headerRect);
		}
		/// <summary>
		/// Draws the background of the header without the image and text.
		/// </summary>

		protected internal override void DrawHeaderBackground(Graphics g)
		{
			Rectangle headerRect = expander.ElementBounds;

			// draw the background using NUxTheme
			NUxTheme.DrawThemeBackground(WindowClass.ExplorerBar, g, 8, 1, headerRect);
		}
		
		protected override void DrawHeaderText(Graphics g)
		{
			// Text bounds, font and text all come from the header element's render cache for this
			// Graphics.
			NUIItemRenderCache renderCache = expander.HeaderElement.GetRenderCache(g);
			Rectangle renderRect = renderCache.TextBounds;
			
			Color color = NUxTheme.GetThemeColor(WindowClass.ExplorerBar, 8, 2, 3803);

			// MouseOver and MouseDown lighten the theme color with NColorHelper.LightLight; all
			// other states keep the theme color unchanged.
			switch (expander.HeaderElement.ItemState)
			{
				case ItemState.MouseOver:
				case ItemState.MouseDown:
					color = NColorHelper.LightLight(color);
					break;
			}

			NTextRenderer.DrawText(g, renderCache.Font, renderRect, renderCache.Text, 
				color, NGdiTextFormat.Default.FormatMask, TextOrientation.Horizontal);
		}
		#endregion
	}
	#endregion
}
