/*
 * Drives a notification popup with scripted real mouse input. Each case presses on the popup's
 * gripper or caption and drags by a fixed offset, then checks that the window followed. It then
 * hides and reshows the popup to check that the dragged position is kept.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    // A notification popup dragged by its gripper (Office2003) or caption (Shaped) with real input.
    public class PopupDragTests : System.IDisposable
    {
        /// <summary>
        /// No animation and a 60-second visible span keep the window still and on screen for the
        /// whole drag.
        /// </summary>
        private readonly NPopupNotify popup = new NPopupNotify { Animation = PopupAnimation.None, VisibleSpan = 60000 };

        public void Dispose()
        {
            popup.Dispose();
        }

        [Theory]
        [InlineData(PredefinedPopupStyle.Office2003, 6)]
        [InlineData(PredefinedPopupStyle.Shaped, 15)]
        public void ThePopupMovesWithTheMouseAndShowsAgainWhereItWasDragged(PredefinedPopupStyle style, int y)
        {
            popup.PredefinedStyle = style;
            if (style == PredefinedPopupStyle.Shaped)
            {
                popup.Shape = new Bitmap(200, 120);
                // A Shaped popup needs a shape and a caption area to grab; y = 15 falls inside
                // these caption rows, which run from 8 to 30.
                popup.CaptionBounds = popup.MoveableBounds = new Rectangle(10, 8, 180, 22);
            }
            popup.Show();
            NPopupNotifyWindow window = popup.PopupWindow;
            Point press = window.PointToScreen(new Point(60, y));
            Point moved = new Point(window.Left - 200, window.Top - 150);
            // The press point moves by (-100, -50) and then by (-200, -150), so the window should
            // end at its start plus (-200, -150). The delegate checks for that and for the button
            // being up.
            ToolbarDragTests.Drive("mousemove " + press.X + " " + press.Y + " sleep 0.3 mousedown 1 sleep 0.3 mousemove " + (press.X - 100) + " " + (press.Y - 50)
                + " sleep 0.3 mousemove " + (press.X - 200) + " " + (press.Y - 150) + " sleep 0.3 mouseup 1", delegate { return window.Location == moved && Control.MouseButtons == MouseButtons.None; });
            Assert.Equal(moved, window.Location);

            // Show on a visible popup hides it, and the next Show brings it back.
            popup.Show();
            Assert.False(window.Visible);
            popup.Show();
            Assert.True(window.Visible);
            Assert.Equal(moved, window.Location);
        }
    }
}
