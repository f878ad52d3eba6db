/*
 * Scrolls an NUIPanel whose content is taller than the panel, in three ways. It sends non-client
 * clicks on its scroll buttons, WM_VSCROLL messages, and real xdotool drags of either thumb. Each
 * check is that the scroll value moved and the child controls moved with it. The constructor shows
 * the shared form with a panel holding a label at the top and one at y = 390, so every test starts
 * with a vertical bar.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;
using Xunit;

namespace Controls.Tests
{
    public class UIPanelTests : IDisposable
    {
        private const int WM_NCLBUTTONDOWN = 0x00A1, WM_NCLBUTTONUP = 0x00A2, WM_VSCROLL = 0x0115;
        private const int SB_PAGEDOWN = 3, SB_TOP = 6;
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };
        /// <summary>
        /// Content reaching y = 390 in a 150-high panel makes AutoScroll show a vertical bar.
        /// </summary>
        private readonly NUIPanel panel = new NUIPanel { Location = new Point(10, 10), Size = new Size(200, 150), AutoScroll = true };
        private readonly Label first = new Label { Text = "First", Location = new Point(10, 10), AutoSize = true };

        public UIPanelTests()
        {
            panel.Controls.Add(first);
            panel.Controls.Add(new Label { Text = "Last", Location = new Point(10, 390), AutoSize = true });
            form.Controls.Add(panel);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Presses and releases the mouse at a point of the panel's window (non-client area).
        /// </summary>
        private void PressAt(int x, int y)
        {
            Point screen = form.PointToScreen(new Point(panel.Left + x, panel.Top + y));
            // Packs screen coordinates for the non-client messages, y in the high 16 bits and x in
            // the low: screen (30, 60) gives 60 << 16 | 30 = 0x003C001E.
            int at = (screen.Y << 16) | screen.X;
            // Down and up go straight to the panel's window, then pending messages are pumped.
            NUser32.SendMessage(panel.Handle, WM_NCLBUTTONDOWN, 7, at);
            NUser32.SendMessage(panel.Handle, WM_NCLBUTTONUP, 7, at);
            Application.DoEvents();
        }

        [Fact]
        public void PanelScrollsItsContentWithItsScrollButtons()
        {
            Assert.True(panel.VScroll.IsVisible());
            // An x at the middle of the vertical bar's column, inside the right border.
            int bar = panel.Width - panel.BorderWidth - SystemInformation.VerticalScrollBarWidth / 2;

            // 3 px above the bottom border is the bar's down button: one small step.
            PressAt(bar, panel.Height - panel.BorderWidth - 3);
            Assert.Equal(panel.VScroll.SmallChange, panel.VScroll.Value);
            // The content moves up by that step from its starting top of 10.
            Assert.Equal(10 - panel.VScroll.SmallChange, first.Top);

            // 3 px below the top border is the up button, which returns to 0.
            PressAt(bar, panel.BorderWidth + 3);
            Assert.Equal(0, panel.VScroll.Value);
            Assert.Equal(10, first.Top);
        }

        [Fact]
        public void ScrollingStopsAtTheEndOfTheRangeLessOnePage()
        {
            // Ten page-downs are more than the range needs, so the last ones are held at the end.
            for (int i = 0; i < 10; i++)
                NUser32.SendMessage(panel.Handle, WM_VSCROLL, SB_PAGEDOWN, 0);
            NScrollInfo v = panel.VScroll;
            // The end is Max - Page + 1, the last value that still fills a page, and the page is
            // the client height.
            Assert.Equal(v.m_Max - v.m_Page + 1, v.Value);
            Assert.Equal(panel.ClientSize.Height, v.m_Page);
            Assert.Equal(10 - v.Value, first.Top);

            // SB_TOP returns to 0 and the content to its first place.
            NUser32.SendMessage(panel.Handle, WM_VSCROLL, SB_TOP, 0);
            Assert.Equal(0, v.Value);
            Assert.Equal(10, first.Top);
        }

        // Drags the bar's thumb by (dx, dy) with real input (xdotool) and pumps until done and the
        // release is taken (a button left down breaks later hover tests), or 10 seconds pass.
        private void DragThumb(Nevron.UI.NScrollBarElement bar, int dx, int dy, Func<bool> done)
        {
            Rectangle thumb = bar.Thumb.Bounds;
            // Thumb bounds are in the panel's window, so the panel's location turns them into form
            // client and then screen coordinates.
            Point at = form.PointToScreen(new Point(panel.Left + thumb.X + thumb.Width / 2, panel.Top + thumb.Y + thumb.Height / 2));
            // Moves half the way first, then the rest, then releases.
            ToolbarDragTests.Drive("mousemove " + at.X + " " + at.Y + " sleep 0.3 mousedown 1 sleep 0.3 mousemove " + (at.X + dx / 2) + " " + (at.Y + dy / 2)
                + " sleep 0.3 mousemove " + (at.X + dx) + " " + (at.Y + dy) + " sleep 0.3 mouseup 1", () => done() && Control.MouseButtons == MouseButtons.None);
        }

        [Fact]
        public void DraggingEitherThumbScrollsTheContent()
        {
            // A label at x = 390 makes the content wider than the 200-wide panel, so a horizontal
            // bar appears too.
            panel.Controls.Add(new Label { Text = "Wide", Location = new Point(390, 10), AutoSize = true });
            Application.DoEvents();

            DragThumb(panel.PanelController.m_VScrollBar, 0, 20, delegate { return panel.VScroll.Value > 0; });
            Assert.True(panel.VScroll.Value > 0);
            Assert.Equal(10 - panel.VScroll.Value, first.Top);

            DragThumb(panel.PanelController.m_HScrollBar, 20, 0, delegate { return panel.HScroll.Value > 0; });
            Assert.True(panel.HScroll.Value > 0);
            // The content moves left by the horizontal value as it moved up by the vertical one.
            Assert.Equal(10 - panel.HScroll.Value, first.Left);
        }
    }
}
