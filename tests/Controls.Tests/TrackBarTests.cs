/*
 * Checks NTrackBar and its NTrackBarElement: dragging, page clicks and keys change the value
 * within its range and raise Scroll and ValueChanged. The tests also check that Value, Minimum and
 * Maximum keep their order, that the control's thickness follows tick style and orientation, and
 * that each renderer paints thumb and ticks. Input goes straight into the control's protected
 * handlers through a small subclass, not through window messages. Rendering is checked on bitmaps,
 * not the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class TrackBarTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Exposes the control's protected mouse and key handlers, so input goes straight into them
        /// without window messages or a real pointer.
        /// </summary>
        private class TrackBar : NTrackBar
        {
            /// <summary>
            /// Always moves to pt, pressing before the move and releasing after it when asked; the
            /// button is always the left one.
            /// </summary>
            public void Mouse(Point pt, bool down, bool up)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                if (down) OnMouseDown(e);
                OnMouseMove(e);
                if (up) OnMouseUp(e);
            }

            public void Key(Keys key)
            {
                OnKeyDown(new KeyEventArgs(key));
            }
        }

        private TrackBar Show()
        {
            // Only the width is set; the height is the control's own.
            TrackBar track = new TrackBar { Width = 200 };
            form.Controls.Add(track);
            form.Show();
            Application.DoEvents();
            return track;
        }

        private static Point Center(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void DraggingTheThumbChangesTheValueWithinItsRangeAndRaisesEvents()
        {
            TrackBar track = Show();
            NTrackBarElement element = track.TrackBarElement;
            int scrolls = 0, changes = 0;
            element.Scroll += delegate { scrolls++; };
            element.ValueChanged += delegate { changes++; };

            // The range is 0 to 10 and the value starts at 0, as the other tests show.
            Point start = Center(element.Thumb.Bounds);
            track.Mouse(start, true, false);
            Assert.Equal(ItemState.Pressed, element.Thumb.ItemState);
            // A move far past the right end clamps to Maximum, 10, and leaves the thumb 2 px
            // inside the element's right edge.
            track.Mouse(new Point(start.X + 1000, start.Y), false, true);
            Assert.Equal(10, element.Value);
            Assert.Equal(element.Bounds.Right - 2, element.Thumb.Bounds.Right);

            track.Mouse(Center(element.Thumb.Bounds), true, false);
            // Drags the thumb back to the element's middle: with range 0 to 10 that is about 5,
            // give or take one for the thumb's width.
            track.Mouse(new Point(element.Bounds.Left + element.Bounds.Width / 2, start.Y), false, true);
            Assert.InRange(element.Value, 4, 6);
            // The press half of each drag moves to where it pressed, so two drags raise each event
            // twice, once per value change.
            Assert.Equal(2, scrolls);
            Assert.Equal(2, changes);

            // A click on the shaft beside the thumb moves a page towards it.
            track.Mouse(new Point(element.Bounds.Left + 3, start.Y), true, true);
            // From about 5, one page towards the left end lands on 0 or 1.
            Assert.InRange(element.Value, 0, 1);
        }

        [Fact]
        public void ArrowKeysStepTheValueAndStopAtTheEnds()
        {
            TrackBar track = Show();
            NTrackBarElement element = track.TrackBarElement;
            int scrolls = 0;
            element.Scroll += delegate { scrolls++; };

            // Keys go straight to OnKeyDown; the value starts at 0.
            track.Key(Keys.Right);
            track.Key(Keys.Right);
            Assert.Equal(2, element.Value);
            track.Key(Keys.Left);
            Assert.Equal(1, element.Value);
            track.Key(Keys.End);
            track.Key(Keys.Right);
            Assert.Equal(10, element.Value);
            // Right, Right, Left and End each changed the value; the last Right, at 10, changed
            // nothing and raised no Scroll, so the count is four.
            Assert.Equal(4, scrolls);
        }

        [Fact]
        public void ValueIsClampedToTheRangeAndTheRangeStaysOrdered()
        {
            // A bare element with no control around it; its range starts as 0 to 10.
            NTrackBarElement element = new NTrackBarElement();
            element.Value = 50;
            Assert.Equal(10, element.Value);
            element.Value = -3;
            Assert.Equal(0, element.Value);

            element.Value = 8;
            // Lowering Maximum below Value pulls Value down to it.
            element.Maximum = 5;
            Assert.Equal(5, element.Value);
            // A Minimum above Maximum raises Maximum to match, and Value with it, so Minimum <=
            // Value <= Maximum still holds.
            element.Minimum = 7;
            Assert.Equal(7, element.Maximum);
            Assert.Equal(7, element.Value);
        }

        [Fact]
        public void TrackBarSizesItsThicknessToThumbAndTicksAndSwapsWithOrientation()
        {
            TrackBar track = Show();
            NTrackBarElement element = track.TrackBarElement;
            // Height with the default tick style, the baseline for the growth below.
            int height = track.Height;
            element.TickStyle = TickStyle.Both;
            // Ticks on both sides add TickHeight plus 3 to the thickness, and the length stays
            // 200.
            Assert.Equal(height + element.TickHeight + 3, track.Height);
            Assert.Equal(200, track.Width);

            element.Orientation = Orientation.Vertical;
            // Going vertical swaps the two: the thickness becomes the width and the 200 becomes
            // the height.
            Assert.Equal(new Size(height + element.TickHeight + 3, 200), track.Size);
        }

        [Fact]
        public void RenderersDrawShaftThumbAndTicks()
        {
            // One element drawn by each renderer on a fresh white 120 × 40 bitmap; value 5 puts
            // the thumb mid-shaft.
            NTrackBarElement element = new NTrackBarElement { Bounds = new Rectangle(0, 0, 120, 40), Value = 5 };
            NPalette palette = new NUIPalette();
            int[] thumbs = new int[3];
            NTrackBarRenderer[] renderers = { NTrackBarRenderer.ClassicRenderer, NTrackBarRenderer.XpRenderer, NTrackBarRenderer.Default };
            for (int i = 0; i < renderers.Length; i++)
            {
                using (Bitmap bitmap = new Bitmap(120, 40))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.Clear(Color.White);
                        renderers[i].Render(g, element, palette);
                    }
                    Rectangle thumb = element.Thumb.Bounds;
                    // Samples inside the thumb, 3 px right and 5 px down from its corner, using
                    // bounds read after rendering.
                    thumbs[i] = bitmap.GetPixel(thumb.X + 3, thumb.Y + 5).ToArgb();
                    Assert.NotEqual(Color.White.ToArgb(), thumbs[i]);

                    // A tick under each end of the shaft, none between two ticks.
                    int tickY = thumb.Bottom + 3;
                    Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(2 + thumb.Width / 2, tickY).ToArgb());
                    Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(2 + thumb.Width / 2 + 116 - thumb.Width, tickY).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(2 + thumb.Width / 2 + 5, tickY).ToArgb());
                }
            }
            // The classic and XP renderers must paint the thumb in different colours at that
            // point.
            Assert.NotEqual(thumbs[0], thumbs[1]);
        }
    }
}
