/*
 * Checks expanders, the explorer bar that stacks them, and the vertical scroll bar. The Expander
 * subclass shortens animation to 3 steps at 1 ms and feeds synthetic clicks to the protected mouse
 * handlers. WaitWhileAnimating pumps messages until an animation ends or 10 seconds pass. Most
 * tests show their control on the shared form and pump with Application.DoEvents, then assert on
 * state, event order, bounds and sampled pixels.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class ExpanderTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 400) };

        public void Dispose()
        {
            form.Dispose();
        }

        private class Expander : NExpander
        {
            public Expander(int height)
            {
                Size = new Size(200, height);
                // Few steps and a short interval keep each collapse or expand brief, so the waits
                // return quickly.
                AnimationInfo.Steps = 3;
                AnimationInfo.Interval = 1;
            }

            public void Click(Point pt)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                OnMouseMove(e);
                OnMouseDown(e);
                OnMouseUp(e);
            }

            public void ClickHeader()
            {
                // Clicks the middle of the header band, whose height is ElementBounds.Height.
                Click(new Point(Width / 2, ElementBounds.Height / 2));
            }
        }

        private static void WaitWhileAnimating(NExpander expander)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The animation advances only while messages are pumped. The 10-second bound keeps a
            // stuck animation from hanging the test, and the assertion then fails it.
            while (expander.Animating && watch.ElapsedMilliseconds < 10000)
                Application.DoEvents();
            Assert.False(expander.Animating);
        }

        [Fact]
        public void HeaderClickCollapsesAndExpandsAnimatedHidingAndShowingTheHostedControls()
        {
            Expander expander = new Expander(150) { Text = "Tasks" };
            Button button = new Button { Dock = DockStyle.Top, Text = "Inside" };
            expander.Controls.Add(button);
            form.Controls.Add(expander);
            form.Show();
            Application.DoEvents();
            int header = expander.ElementBounds.Bottom;
            // The hosted area starts below the header: with a header bottom of h, it is (0, h,
            // 200, 150 - h), and the top-docked button sits at h.
            Assert.Equal(new Rectangle(0, header, 200, 150 - header), button.Parent.DisplayRectangle);
            Assert.Equal(header, button.Top);

            string events = "";
            expander.StateChanged += delegate { events += "state:" + expander.State + " "; };
            expander.AnimationBegin += delegate { events += "begin "; };
            expander.AnimationEnd += delegate { events += "end "; };

            // The state flips at once on the click, while the height follows over the animation.
            // The hosted button is hidden from the start.
            expander.ClickHeader();
            Assert.Equal(ExpanderState.Collapsed, expander.State);
            Assert.True(expander.Animating);
            Assert.False(button.Visible);
            WaitWhileAnimating(expander);
            // A collapsed expander is exactly as tall as its header's bottom.
            Assert.Equal(header, expander.Height);
            Assert.False(button.Visible);

            expander.ClickHeader();
            Assert.Equal(ExpanderState.Expanded, expander.State);
            WaitWhileAnimating(expander);
            Assert.Equal(150, expander.Height);
            Assert.True(button.Visible);
            // Each toggle raises begin, then StateChanged, then end, in that order.
            Assert.Equal("begin state:Collapsed end begin state:Expanded end ", events);

            // The header shows its text and the arrow glyph in the palette's text colour.
            using (Bitmap bitmap = new Bitmap(200, header))
            {
                expander.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, header));
                // The expected text colour is read from the palette's colour table rather than
                // fixed.
                Color text = expander.Palette.ColorTable.lII1l1I11.Color;
                // More than 10 pixels of that colour in the header's left half count as drawn
                // text.
                Assert.True(CountColor(bitmap, text, new Rectangle(0, 0, 100, header)) > 10);
                // The arrow glyph lies in the strip of s_ImageSize width that ends 3 pixels from
                // the right edge, and more than 4 pixels there must have the text colour.
                Assert.True(CountColor(bitmap, text, new Rectangle(200 - NExpander.s_ImageSize.Width - 3, 0, NExpander.s_ImageSize.Width, header)) > 4);
            }
        }

        /// <summary>
        /// Counts the pixels in area whose ARGB equals color exactly. The area must lie inside the
        /// bitmap, or GetPixel throws.
        /// </summary>
        private static int CountColor(Bitmap bitmap, Color color, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        count++;
            return count;
        }

        [Fact]
        public void StateChangesWithoutAnimationSnapAndChangesDuringAnAnimationAreDropped()
        {
            // Not shown: the state changes at once.
            Expander expander = new Expander(150) { Text = "Tasks" };
            int changes = 0;
            expander.StateChanged += delegate { changes++; };
            // Without a handle no animation runs, so the height snaps to the header's bottom at
            // once.
            expander.State = ExpanderState.Collapsed;
            Assert.Equal(expander.ElementBounds.Bottom, expander.Height);
            Assert.False(expander.Animating);
            // Setting the state it already has raises no StateChanged, so only two changes are
            // counted.
            expander.State = ExpanderState.Collapsed;
            expander.State = ExpanderState.Expanded;
            Assert.Equal(150, expander.Height);
            Assert.Equal(2, changes);

            // Shown: a change while animating is ignored.
            form.Controls.Add(expander);
            form.Show();
            Application.DoEvents();
            expander.State = ExpanderState.Collapsed;
            Assert.True(expander.Animating);
            // The Expanded request during the collapse animation is dropped, not queued, so the
            // state stays Collapsed.
            expander.State = ExpanderState.Expanded;
            Assert.Equal(ExpanderState.Collapsed, expander.State);
            WaitWhileAnimating(expander);

            // During initialization the state waits for EndInit, which applies it unanimated.
            expander.BeginInit();
            // Between BeginInit and EndInit the new state is held back.
            expander.State = ExpanderState.Expanded;
            Assert.Equal(ExpanderState.Collapsed, expander.State);
            expander.EndInit();
            Assert.Equal(ExpanderState.Expanded, expander.State);
            // EndInit applies the held state without animating, yet Animate stays true for later
            // changes.
            Assert.False(expander.Animating);
            Assert.Equal(150, expander.Height);
            Assert.True(expander.Animate);
        }

        [Fact]
        public void ExplorerBarStacksExpandersRelaysThemOnCollapseAndScrollsWhenTheyDoNotFit()
        {
            NExplorerBar bar = new NExplorerBar { Size = new Size(250, 300) };
            Expander[] expanders = { new Expander(100) { Text = "One" }, new Expander(100) { Text = "Two" }, new Expander(100) { Text = "Three" } };
            bar.Controls.AddRange(expanders);
            form.Controls.Add(bar);
            form.Show();
            Application.DoEvents();

            // 8 padding + 3 x 100 + 2 x 8 gaps + 8 padding = 332 > 300: the scroll bar shows.
            NVScrollBar scroll = bar.ScrollBar;
            Assert.True(scroll.Visible);
            // Maximum is the content height of 332 and LargeChange the visible height of 300. The
            // bar runs the full height along the right edge.
            Assert.Equal(332, scroll.Maximum);
            Assert.Equal(300, scroll.LargeChange);
            Assert.Equal(new Rectangle(250 - scroll.Width, 0, scroll.Width, 300), scroll.Bounds);
            // The expander width is the client width less the scroll bar, less 1, less 8 of
            // padding on each side.
            int width = 250 - scroll.Width - 1 - 16;
            Assert.Equal(new Rectangle(8, 8, width, 100), expanders[0].Bounds);
            // The third expander's top is 8 + 2 x (100 + 8) = 224.
            Assert.Equal(new Rectangle(8, 224, width, 100), expanders[2].Bounds);

            // Scrolling moves the expanders up, no further than the content's end.
            bar.ScrollPosition = 100;
            // The furthest scroll is 332 - 300 = 32, so 100 is clamped to 32 and the first
            // expander moves from 8 up to -24.
            Assert.Equal(32, bar.ScrollPosition);
            Assert.Equal(8 - 32, expanders[0].Top);

            // Collapsing the first lays the others out under its header; all fits, the bar hides.
            expanders[0].ClickHeader();
            WaitWhileAnimating(expanders[0]);
            Application.DoEvents();
            int header = expanders[0].ElementBounds.Bottom;
            Assert.False(scroll.Visible);
            // With the scroll bar hidden, the width grows to 250 less 16 of padding.
            Assert.Equal(new Rectangle(8, 8, 250 - 16, header), expanders[0].Bounds);
            // Each following expander sits 8 below the one above: the collapsed header, then the
            // 100-pixel second expander.
            Assert.Equal(8 + header + 8, expanders[1].Top);
            Assert.Equal(8 + header + 8 + 100 + 8, expanders[2].Top);

            // The bar accepts only expanders as children, so a Button raises ArgumentException.
            Assert.Throws<ArgumentException>(() => bar.Controls.Add(new Button()));
        }

        [Fact]
        public void ExplorerBarGroupsHoldTheirItems()
        {
            // Two groups of four items, as a program lays them out: each item's top 22 below the last.
            NExplorerBar bar = new NExplorerBar { Size = new Size(250, 200) };
            // last keeps each group's fourth and lowest label, placed at y 32 + 3 x 22 = 98.
            Label[] last = new Label[2];
            for (int i = 0; i < 2; i++)
            {
                NExpander group = new NExpander { Text = "Group", Height = 120, DrawBorder = true };
                for (int line = 0; line < 4; line++)
                    group.Controls.Add(last[i] = new Label { Text = "Item", Location = new Point(12, 32 + line * 22), AutoSize = true });
                bar.Controls.Add(group);
            }
            form.Controls.Add(bar);
            form.Show();
            Application.DoEvents();
            foreach (Label item in last)
                Assert.True(item.Bottom < item.Parent.Height - 1);
        }

        private class VScrollBar : NVScrollBar
        {
            /// <summary>
            /// Sends a press and a release at y in the middle column, with no move before them.
            /// </summary>
            public void Press(int y)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, Width / 2, y, 0);
                OnMouseDown(e);
                OnMouseUp(e);
            }
        }

        [Fact]
        public void VerticalScrollBarStepsWithItsArrowsAndPagesBelowTheThumb()
        {
            VScrollBar bar = new VScrollBar { Size = new Size(17, 200), Maximum = 100, LargeChange = 20 };
            int arrow = SystemInformation.VerticalScrollBarArrowHeight;
            Assert.Equal(Orientation.Vertical, bar.Orientation);
            // The second arrow fills the bottom arrow-height rows, and at Value 0 the thumb starts
            // right below the first arrow.
            Assert.Equal(new Rectangle(0, 200 - arrow, 17, arrow), bar.SecondButton.ButtonRect);
            Assert.Equal(arrow, bar.ThumbButton.ButtonRect.Top);

            // Pressing the middle of the bottom arrow steps the value by 1, from 0 to 1.
            bar.Press(200 - arrow / 2);
            Assert.Equal(1, bar.Value);
            // Just above the bottom arrow and below the thumb, a press pages by LargeChange: 1 +
            // 20 = 21.
            bar.Press(190 - arrow);
            Assert.Equal(21, bar.Value);
            // The thumb's top follows the value: 21 of 100 along the track between the arrows.
            Assert.Equal((int)Math.Round(21 * (200 - 2.0 * arrow) / 100 + arrow), bar.ThumbButton.ButtonRect.Top);
            // The middle of the top arrow steps back by 1, from 21 to 20.
            bar.Press(arrow / 2);
            Assert.Equal(20, bar.Value);
            bar.Dispose();
        }
    }
}
