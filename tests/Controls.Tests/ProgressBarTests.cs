/*
 * Renders progress and waiting bars to bitmaps and checks sampled pixels against known colours.
 * MakeBar builds a 104-by-24 bar with a range of 100 to 300, a value of 150 and fixed fill and
 * back colours. It lets each case change properties, then shows the bar on the shared form, and
 * Paint captures what the control draws.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;
using ProgressBarStyle = Nevron.UI.WinForm.Controls.ProgressBarStyle;

namespace Controls.Tests
{
    public class ProgressBarTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(300, 200) };
        private static readonly Color Fill = Color.FromArgb(30, 90, 200), Back = Color.FromArgb(250, 250, 230);

        public void Dispose()
        {
            form.Dispose();
        }

        private static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        private NProgressBar MakeBar(Action<NProgressBarProperties> setup)
        {
            NProgressBar bar = new NProgressBar { Size = new Size(104, 24) };
            bar.Palette.ColorTable.Highlight = Fill;
            // Both the custom and the default back colour are set, so the background is Back
            // whichever of the two the bar paints with.
            bar.Palette.ColorTable.BackColor.CustomColor = Back;
            bar.Palette.ColorTable.BackColor.DefaultColor = Back;
            bar.Properties.Minimum = 100;
            bar.Properties.Maximum = 300;
            bar.Properties.Value = 150;
            // Runs after the defaults, so a case can override the range, value, style or
            // orientation.
            setup(bar.Properties);
            form.Controls.Add(bar);
            form.Show();
            return bar;
        }

        [Fact]
        public void ProgressBarFillsTheShareOfValueBetweenMinimumAndMaximumInEachStyle()
        {
            // Solid: a quarter of the 104 pixels is filled.
            using (Bitmap bitmap = Paint(MakeBar(p => p.Style = ProgressBarStyle.Solid)))
            {
                // (150 - 100) / (300 - 100) = 0.25, and a quarter of 104 is 26 pixels, so x = 20
                // lies in the fill and x = 30 beyond it.
                Assert.Equal(Fill.ToArgb(), bitmap.GetPixel(20, 12).ToArgb());
                Assert.Equal(Back.ToArgb(), bitmap.GetPixel(30, 12).ToArgb());
            }
            // Gradient: the fill fades from its edges to the back colour in the middle.
            using (Bitmap bitmap = Paint(MakeBar(p => p.Style = ProgressBarStyle.Gradient)))
            {
                // Row 4, near the top edge, must differ from middle row 12, and column 30 is still
                // past the 26 filled pixels.
                Assert.NotEqual(bitmap.GetPixel(20, 4).ToArgb(), bitmap.GetPixel(20, 12).ToArgb());
                Assert.NotEqual(Back.ToArgb(), bitmap.GetPixel(20, 4).ToArgb());
                Assert.Equal(Back.ToArgb(), bitmap.GetPixel(30, 4).ToArgb());
            }
            // Segments: a line in the back colour ends each 10-pixel segment.
            using (Bitmap bitmap = Paint(MakeBar(p => { p.Segments = true; p.SegmentStep = 10; })))
            {
                // Column 9 is the last of the first 10-pixel segment, so it holds the dividing
                // line; column 12 is inside the second segment.
                Assert.Equal(Back.ToArgb(), bitmap.GetPixel(9, 12).ToArgb());
                Assert.Equal(Fill.ToArgb(), bitmap.GetPixel(12, 12).ToArgb());
            }
            // A maximum equal to the minimum shows no progress, as a value at the minimum does.
            using (Bitmap atMinimum = Paint(MakeBar(p => { p.ShowText = true; p.Value = 100; })))
            using (Bitmap noRange = Paint(MakeBar(p => { p.ShowText = true; p.Maximum = 100; })))
                for (int x = 0; x < atMinimum.Width; x++)
                    for (int y = 0; y < atMinimum.Height; y++)
                        Assert.Equal(atMinimum.GetPixel(x, y), noRange.GetPixel(x, y));
        }

        [Fact]
        public void VerticalProgressGrowsFromTheBottom()
        {
            NProgressBar bar = MakeBar(p => p.Orientation = Orientation.Vertical);
            // Switching to vertical swaps the 104-by-24 size to 24-by-104.
            Assert.Equal(new Size(24, 104), bar.Size);
            using (Bitmap bitmap = Paint(bar))
            {
                // The bottom 26 of the 104 rows are filled, rows 78 to 103, so row 90 is fill and
                // row 60 is background.
                Assert.Equal(Fill.ToArgb(), bitmap.GetPixel(12, 90).ToArgb());
                Assert.Equal(Back.ToArgb(), bitmap.GetPixel(12, 60).ToArgb());
            }
        }

        [Fact]
        public void WaitingBarMovesItsBlockWhileRunningAndStops()
        {
            NWaitingBar bar = new NWaitingBar { Size = new Size(160, 24) };
            bar.Properties.Interval = 20;
            form.Controls.Add(bar);
            form.Show();

            bar.BeginWait();
            int start = bar.Properties.Position;
            FormTests.Pump(() => false, 300);
            Assert.NotEqual(start, bar.Properties.Position);
            bar.EndWait();
            using (Bitmap bitmap = Paint(bar))
            {
                // The block (a quarter of the bar) ends at the position.
                int position = bar.Properties.Position;
                Color back = bar.Palette.ColorTable.BackColor.Color;
                // The block is a quarter of 160, so 40 pixels ending at the position, and three
                // pixels before the position is inside it; Math.Max keeps x at 1 or more.
                Assert.NotEqual(back.ToArgb(), bitmap.GetPixel(Math.Max(position, 4) - 3, 12).ToArgb());
                // Background lies beyond the block: 20 pixels after the position when there is
                // room, otherwise 60 before it, which is 20 before the block starts.
                Assert.Equal(back.ToArgb(), bitmap.GetPixel(position < 100 ? position + 20 : position - 60, 12).ToArgb());
            }

            int stopped = bar.Properties.Position;
            // After EndWait the position must not advance any more.
            FormTests.Pump(() => false, 200);
            Assert.Equal(stopped, bar.Properties.Position);
        }
    }
}
