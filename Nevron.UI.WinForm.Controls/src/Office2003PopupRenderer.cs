/*
 * Draws an Office 2003 style gripper strip: a vertical gradient from the palette's gripper light
 * color to its gripper color, with a 36×6 double-centered gripper centered horizontally 3 px below
 * the top. For example, r from x 0 with width 200 puts the gripper at x 82.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	internal class Office2003PopupRenderer : NPopupNotifyRenderer
	{
		internal Office2003PopupRenderer() : base ()
		{
		}

		#region Internal methods
		internal void RenderGripper(Graphics g, Rectangle r)
		{
			// Define the colors
			Color startColor = Palette.m_ColorTable.Gripper.Light; 
			Color endColor = Palette.m_ColorTable.Gripper.Color;

			// Draw the caption's background
			LinearGradientBrush brush = new LinearGradientBrush(r, startColor, endColor,90.0f);
			g.FillRectangle(brush, r);
			brush.Dispose();

			// Calculate the gripper's bounds
			int gripWidth = 36;
			int left = r.Left + (r.Width-gripWidth)/2;

			Rectangle gripBounds = new Rectangle(left , r.Top + 3, gripWidth, 6);

			// Finally draw the gripper
			NGripperRenderer.DrawGripper(g, gripBounds, startColor, GripperStyle.DoubleCentered, System.Windows.Forms.Orientation.Vertical);
		}
		#endregion
	}
}
