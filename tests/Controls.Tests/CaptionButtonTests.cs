/*
 * Checks popup renderers by drawing into bitmaps and reading pixels back. The first test gives a
 * palette distinct colours and puts three caption buttons into a caption element: one normal, one
 * hot with a custom size, and one hidden. It renders the caption, then samples the caption fill,
 * the normal button, and the hot button's background and border. It then renders again with a
 * state image on the normal button. The second test draws the Office 2003 renderer's gripper into
 * a band and checks its vertical gradient and that its dots sit only in the middle.
 */
using System.Drawing;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class CaptionButtonTests
    {
        [Fact]
        public void PopupRendererDrawsCaptionFillAndEachButtonForItsState()
        {
            // Each palette entry gets a colour no other entry uses, so a sampled pixel tells which
            // entry painted it. Hot start and end are equal, so the hot background is flat orange
            // rather than a gradient.
            NPalette palette = new NUIPalette();
            palette.ColorTable.m_Control.DefaultColor = Color.White;
            palette.ColorTable.GlyphNormal.DefaultColor = Color.Black;
            palette.ColorTable.HotBackStart.DefaultColor = palette.ColorTable.HotBackEnd.DefaultColor = Color.Orange;
            palette.ColorTable.ButtonBorder.DefaultColor = Color.Navy;
            NPopupNotifyRenderer renderer = new NPopupNotifyRenderer { Palette = palette };

            NCaptionElement caption = new NCaptionElement();
            NFrameCaptionButton close = new NFrameCaptionButton { Glyph = CommonGlyphs.Close };
            NFrameCaptionButton hot = new NFrameCaptionButton { Glyph = CommonGlyphs.Minimize, ItemState = ItemState.Hot, CustomSize = new Size(20, 18) };
            // An invisible child is included, so layout and rendering run with a button whose
            // Visible is false among the drawn ones.
            NFrameCaptionButton hidden = new NFrameCaptionButton { Glyph = CommonGlyphs.Maximize, Visible = false };
            caption.AddChild(hidden);
            caption.AddChild(hot);
            caption.AddChild(close);
            // Setting the caption's bounds lays out its children, which is why hot's size can be
            // asserted straight after.
            caption.Bounds = new Rectangle(0, 0, 100, 20);
            Assert.Equal(new Size(20, 18), hot.Bounds.Size);

            NFillInfo fill = new NFillInfo { FillStyle = FillStyle.Solid, Color = Color.LightGreen };
            using (Bitmap bitmap = new Bitmap(100, 20))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    renderer.RenderCaption(g, fill, caption);

                // Point (5,10) is at the left end, away from the buttons, so it shows the caption
                // fill alone.
                Assert.Equal(Color.LightGreen.ToArgb(), bitmap.GetPixel(5, 10).ToArgb());
                // The normal button: no background, its glyph centred in black.
                Point c = new Point(close.Bounds.X + 8, close.Bounds.Y + 8);
                // One pixel in from the normal button's corner is still the caption fill, so a
                // normal button draws no background of its own.
                Assert.Equal(Color.LightGreen.ToArgb(), bitmap.GetPixel(close.Bounds.X + 1, close.Bounds.Y + 1).ToArgb());
                // At offset (8,8), the button's centre, the glyph must be dark. A brightness
                // threshold is used instead of exact black, since glyph pixels may be blended.
                Assert.True(bitmap.GetPixel(c.X, c.Y).GetBrightness() < 0.5f);
                // The hot button: its background and border.
                Assert.Equal(Color.Orange.ToArgb(), bitmap.GetPixel(hot.Bounds.X + 3, hot.Bounds.Y + 3).ToArgb());
                // The hot button's left column carries the navy border, while (3,3) inside it
                // shows the orange back.
                Assert.Equal(Color.Navy.ToArgb(), bitmap.GetPixel(hot.Bounds.X, hot.Bounds.Y + 3).ToArgb());
            }

            // An image for the state replaces background and glyph.
            Bitmap image = new Bitmap(4, 4);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.Magenta);
            // The close button is in the normal state, so its NormalImage is the image the
            // renderer picks.
            close.ImageSet.NormalImage = image;
            using (Bitmap bitmap = new Bitmap(100, 20))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    renderer.RenderCaption(g, null, caption);
                Assert.Equal(Color.Magenta.ToArgb(), bitmap.GetPixel(close.Bounds.X + 8, close.Bounds.Y + 8).ToArgb());
            }
        }

        [Fact]
        public void Office2003RendererDrawsGradientBandWithCentredGripper()
        {
            // The shared Office2003 renderer is cast to reach RenderGripper. Its palette is set on
            // that shared instance, not on a copy made for this test.
            Office2003PopupRenderer renderer = (Office2003PopupRenderer)NPopupNotifyRenderer.Office2003;
            NPalette palette = new NUIPalette();
            palette.ColorTable.Gripper.DefaultColor = Color.SteelBlue;
            renderer.Palette = palette;
            using (Bitmap bitmap = new Bitmap(100, 12))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    renderer.RenderGripper(g, new Rectangle(0, 0, 100, 12));

                // Column 2 lies left of the dots, so it samples the bare band. Top brighter than
                // bottom means the gradient darkens downward.
                Color top = bitmap.GetPixel(2, 0), bottom = bitmap.GetPixel(2, 11);
                Assert.True(top.GetBrightness() > bottom.GetBrightness());
                // Dots only in the 36-pixel middle.
                bool dots = false;
                // Columns 32 to 67 are the middle 36 of 100 pixels, since (100 - 36) / 2 = 32. Row
                // 5 is near the middle of the 12-pixel band.
                for (int x = 32; x < 68; x++)
                    dots |= bitmap.GetPixel(x, 5).ToArgb() != bitmap.GetPixel(2, 5).ToArgb();
                Assert.True(dots);
                // Column 20 is outside the middle strip, so on the same row it must match the bare
                // band at column 2.
                Assert.Equal(bitmap.GetPixel(2, 5).ToArgb(), bitmap.GetPixel(20, 5).ToArgb());
            }
        }
    }
}
