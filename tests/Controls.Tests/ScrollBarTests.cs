/*
 * Exercises a horizontal scroll bar through its mouse handlers and its value properties.
 * MouseScrollBar exposes the protected handlers, each sent at the bar's vertical middle, so the
 * first test can click the arrows and the shaft and drag the thumb without real input. The second
 * test checks how Value, Minimum, Maximum and LargeChange keep one another in range.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class ScrollBarTests : System.IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        private class MouseScrollBar : NHScrollBar
        {
            public void Press(int x)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, Height / 2, 0));
            }

            public void Move(int x)
            {
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, x, Height / 2, 0));
            }

            public void Release(int x)
            {
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, Height / 2, 0));
            }

            public void Click(int x)
            {
                Press(x);
                Release(x);
            }
        }

        [Fact]
        public void ArrowsShaftClicksAndThumbDraggingScrollWithinTheRange()
        {
            MouseScrollBar bar = new MouseScrollBar { Width = 200 };
            form.Controls.Add(bar);
            form.Show();
            List<ScrollBarEventArgs> events = new List<ScrollBarEventArgs>();
            bar.ValueChanged += delegate(object sender, ScrollBarEventArgs e) { events.Add(e); };
            int arrow = SystemInformation.HorizontalScrollBarArrowWidth;

            // x = Width - 2 lies in the right arrow, giving one small step to 1. Width - arrow - 3
            // is shaft to the right of the thumb, giving a large step to 11. x = 2 is in the left
            // arrow, giving a step back to 10.
            bar.Click(bar.Width - 2);
            Assert.Equal(1, bar.Value);
            bar.Click(bar.Width - arrow - 3);
            Assert.Equal(11, bar.Value);
            bar.Click(2);
            Assert.Equal(10, bar.Value);
            Assert.Equal(new[] { 0, 1, 11 }, events.ConvertAll(e => e.OldValue));

            // The thumb follows the mouse, keeping the point where it was taken.
            Rectangle thumb = bar.ThumbButton.Bounds;
            int grip = thumb.Left + thumb.Width / 2;
            bar.Press(grip);
            bar.Move(grip + 40);
            // The thumb's left edge, moved 40 pixels, is taken as a share of the shaft between the
            // two arrows and scaled to the 0 to 100 range.
            int expected = (int)System.Math.Round(100.0 * (thumb.Left + 40 - arrow) / (bar.Width - 2 * arrow));
            Assert.Equal(expected, bar.Value);
            bar.Move(grip + 500);
            // Dragging far to the right stops at 90, which is Maximum less LargeChange, and
            // dragging far to the left stops at 0.
            Assert.Equal(90, bar.Value);
            bar.Move(grip - 500);
            bar.Release(grip - 500);
            Assert.Equal(0, bar.Value);
            Assert.Equal(0, events[events.Count - 1].NewValue);
        }

        [Fact]
        public void ValueStaysBetweenMinimumAndMaximumLessLargeChange()
        {
            NHScrollBar bar = new NHScrollBar();

            bar.Value = 500;
            Assert.Equal(90, bar.Value);
            bar.Value = -5;
            Assert.Equal(0, bar.Value);

            bar.Value = 80;
            bar.Maximum = 50;
            // 80 is pulled down to the new limit of 50 - 10 = 40.
            Assert.Equal(40, bar.Value);
            bar.Minimum = 45;
            Assert.Equal(45, bar.Value);
            bar.LargeChange = 100;
            // LargeChange cannot exceed the range, which is 50 - 45 = 5.
            Assert.Equal(5, bar.LargeChange);
            bar.Maximum = 30;
            // A Maximum set below Minimum drags Minimum down with it.
            Assert.Equal(30, bar.Minimum);
        }
    }
}
