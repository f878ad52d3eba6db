/*
 * Lays out and paints status bars on shown forms and checks panel bounds and sampled pixels. The
 * first test mixes a text panel, an image panel and an owner-drawn panel under a custom palette.
 * The second checks that a spring panel absorbs width changes beside a fixed panel. The third
 * checks that a panel's hosted control is parented to the bar and leaves the bar when replaced.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class StatusBarTests
    {
        [Fact]
        public void StatusBarDrawsTextImageAndOwnerDrawnPanelsInItsPalette()
        {
            using (Form form = new Form { ClientSize = new Size(400, 100), StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) })
            {
                // The sizing grip is off here, while the spring test below keeps the default and
                // allows for its 16 pixels.
                NStatusBar bar = new NStatusBar { Dock = DockStyle.Bottom, ImageList = new ImageList(), SizingGrip = false };
                Bitmap image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image))
                    g.Clear(Color.FromArgb(0, 255, 0));
                bar.ImageList.Images.Add(image);
                NUIPalette palette = new NUIPalette { ColorScheme = ColorScheme.Custom };
                palette.ColorTable.Control = Color.FromArgb(0, 0, 160);
                bar.ApplyPalette(palette);

                NStatusBarPanel text = new NStatusBarPanel("Ready") { Width = 100 };
                // Empty text with image index 0 shows the green image in this panel.
                NStatusBarPanel picture = new NStatusBarPanel("", 0) { Width = 60 };
                NStatusBarPanel drawn = new NStatusBarPanel { Style = StatusBarPanelStyle.OwnerDraw, Width = 80 };
                bar.Panels.AddRange(new[] { text, picture, drawn });
                Rectangle drawnBounds = Rectangle.Empty;
                // Records the bounds the bar passes for the owner-drawn panel and fills them red,
                // so both the bounds and the painting can be checked.
                bar.DrawItem += delegate(object sender, StatusBarDrawItemEventArgs e) {
                    drawnBounds = e.Bounds;
                    e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                };
                form.Controls.Add(bar);
                form.Show();
                FormTests.Pump(() => false, 200);

                // Panels side by side, one pixel apart, inside the bar.
                Assert.Equal(new Rectangle(0, 0, 100, bar.Height), text.LayoutBounds);
                // The second panel starts at 101, one pixel after the first panel's 100 columns.
                Assert.Equal(new Rectangle(101, 0, 60, bar.Height), picture.LayoutBounds);

                using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                {
                    bar.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bar.Size));
                    // The bar's back and the panels' back: the palette's control colour, lightened.
                    Assert.Equal(ControlPaint.Light(palette.ColorTable.Control).ToArgb(), bar.BackColor.ToArgb());
                    // Column Width - 30 = 370 lies past all three panels, which end near 100 + 1 +
                    // 60 + 1 + 80 = 242, so the bar's own back shows there.
                    Assert.Equal(ControlPaint.Light(palette.ColorTable.Control).ToArgb(), bitmap.GetPixel(bar.Width - 30, bar.Height / 2).ToArgb());
                    // Inside the text panel, near its right edge and away from the text, the panel
                    // back matches the bar back.
                    Assert.Equal(ControlPaint.Light(palette.ColorTable.Control).ToArgb(), bitmap.GetPixel(text.ContentBounds.Right - 4, text.ContentBounds.Top + 3).ToArgb());
                    // The image at the left of its panel, the owner's drawing in the third.
                    Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), bitmap.GetPixel(picture.ContentBounds.X + 8, bar.Height / 2).ToArgb());
                    Assert.Equal(drawn.ContentBounds, drawnBounds);
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(drawnBounds.X + 5, drawnBounds.Y + 5).ToArgb());
                }
            }
        }

        [Fact]
        public void ASpringPanelTakesTheWidthTheOtherPanelsLeave()
        {
            using (Form form = new Form { ClientSize = new Size(400, 100), StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) })
            {
                NStatusBar bar = new NStatusBar { Dock = DockStyle.Bottom };
                NStatusBarPanel spring = new NStatusBarPanel("Ready") { AutoSize = StatusBarPanelAutoSize.Spring };
                NStatusBarPanel fixedPanel = new NStatusBarPanel("Fixed") { Width = 90 };
                bar.Panels.AddRange(new[] { spring, fixedPanel });
                form.Controls.Add(bar);
                form.Show();
                FormTests.Pump(() => false, 200);
                // The fixed panel ends at the sizing grip's 16 pixels.
                Assert.Equal(400 - 16, fixedPanel.LayoutBounds.Right + 1);

                form.ClientSize = new Size(600, 100);
                FormTests.Pump(() => false, 200);
                Assert.Equal(600 - 16, fixedPanel.LayoutBounds.Right + 1);
                // Widening the form by 200 keeps the fixed panel at the right, and the spring
                // panel ends one pixel before it, so the spring took all of the added width.
                Assert.Equal(spring.LayoutBounds.Right + 1, fixedPanel.LayoutBounds.X);
            }
        }

        [Fact]
        public void APanelInsertedAtAnIndexHostsItsControlAndAReplacedControlLeavesTheBar()
        {
            using (Form form = new Form { ClientSize = new Size(400, 100), StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) })
            {
                NStatusBar bar = new NStatusBar { Dock = DockStyle.Bottom };
                bar.Panels.Add(new NStatusBarPanel("Ready") { Width = 100 });
                form.Controls.Add(bar);
                form.Show();
                FormTests.Pump(() => false, 200);

                TextBox first = new TextBox(), second = new TextBox();
                NStatusBarPanel panel = new NStatusBarPanel { Width = 80, Control = first };
                // Inserting at 0 puts the control-hosting panel before the existing Ready panel.
                bar.Panels.Insert(0, panel);
                FormTests.Pump(() => false, 200);
                Assert.Same(bar, first.Parent);

                panel.Control = second;
                FormTests.Pump(() => false, 200);
                Assert.Same(bar, second.Parent);
                Assert.False(bar.Controls.Contains(first));
            }
        }
}
}
