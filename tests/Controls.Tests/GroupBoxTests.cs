/*
 * Renders an NGroupBox into a bitmap with DrawToBitmap and checks, pixel by pixel, the caption
 * text colour, the fill and where the border runs. It does this first for the Default style and
 * then for LineAtTop. The border and text colours come from an NUIPalette, so each is a distinct
 * exact colour that HasColor and GetPixel can look for. The class owns a plain 400 by 300 form,
 * which is disposed after each test.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class GroupBoxTests : System.IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Scans every pixel of the area for an exact ARGB match and returns on the first hit.
        /// Smoothed edges in a slightly different shade do not count.
        /// </summary>
        private static bool HasColor(Bitmap bitmap, Rectangle area, Color color)
        {
            for (int x = area.Left; x < area.Right; x++)
                for (int y = area.Top; y < area.Bottom; y++)
                    if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
            return false;
        }

        [Fact]
        public void GroupBoxDrawsItsCaptionBorderAndFillInItsStyle()
        {
            Color border = Color.FromArgb(200, 0, 0), text = Color.FromArgb(0, 0, 200), fill = Color.FromArgb(250, 240, 200);
            NUIPalette palette = new NUIPalette();
            palette.ColorTable.Border = border;
            palette.ColorTable.ControlText = text;
            NGroupBox box = new NGroupBox { Text = "Caption", BackColor = fill, Size = new Size(160, 80), Style = GroupBoxStyle.Default };
            box.ApplyPalette(palette);
            form.Controls.Add(box);
            form.Show();
            // One DoEvents lets the shown form create and lay out the box before it is drawn.
            Application.DoEvents();

            using (Bitmap bitmap = new Bitmap(box.Width, box.Height))
            {
                box.DrawToBitmap(bitmap, new Rectangle(Point.Empty, box.Size));
                // GetTextRect locates the caption text. The pixel at (80, 50) is in the middle of
                // the 160 by 80 box, below the caption, so it must show the fill.
                Rectangle caption = box.GetTextRect();
                Assert.True(HasColor(bitmap, caption, text));
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(80, 50).ToArgb());
                // The frame: left and bottom edges, its top through the caption's middle.
                Assert.Equal(border.ToArgb(), bitmap.GetPixel(0, 50).ToArgb());
                Assert.Equal(border.ToArgb(), bitmap.GetPixel(80, box.Height - 1).ToArgb());
                // The top line runs at the caption's half height, so at x 150 it has the border
                // colour. Across the caption's own width on that row it is broken for the text.
                Assert.Equal(border.ToArgb(), bitmap.GetPixel(150, caption.Height / 2).ToArgb());
                Assert.False(HasColor(bitmap, new Rectangle(caption.X, caption.Height / 2, caption.Width, 1), border));
            }

            // Line at top: only the line right of the caption, no frame.
            box.Style = GroupBoxStyle.LineAtTop;
            using (Bitmap bitmap = new Bitmap(box.Width, box.Height))
            {
                box.DrawToBitmap(bitmap, new Rectangle(Point.Empty, box.Size));
                // In LineAtTop style the line at the caption's half height remains, but the left
                // edge and the bottom row now show the fill colour.
                Assert.Equal(border.ToArgb(), bitmap.GetPixel(150, box.GetTextRect().Height / 2).ToArgb());
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(0, 50).ToArgb());
                Assert.Equal(fill.ToArgb(), bitmap.GetPixel(80, box.Height - 1).ToArgb());
            }
        }
    }
}
