/*
 * Checks the fill, shadow, image and palette settings objects on their own, without a control.
 * Fill asks an NFillInfo for a brush over a whole bitmap and paints with it, so pixel reads show
 * what each fill style produces. Distance compares colours loosely where gradients make exact
 * matches impossible. Other cases inspect brush properties, change events, copying and bitmap
 * loading directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class RenderInfoTests
    {
        private static readonly Color Light = Color.FromArgb(250, 240, 200);
        private static readonly Color Dark = Color.FromArgb(20, 40, 120);

        /// <summary>
        /// The brush is made for the full bitmap rectangle with zero rounding and no rounded edges,
        /// so every pixel comes from the brush.
        /// </summary>
        private static Bitmap Fill(NFillInfo fill, int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush brush = fill.CreateBrush(new Rectangle(0, 0, width, height), 0, RoundingEdges.None))
                g.FillRectangle(brush, 0, 0, width, height);
            return bitmap;
        }

        /// <summary>
        /// Sum of the absolute red, green and blue differences, with alpha ignored; the tests
        /// accept values under 40 as close.
        /// </summary>
        private static int Distance(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B);
        }

        [Fact]
        public void FillInfoPaintsItsGradientFromTheFirstColourToTheSecond()
        {
            NFillInfo fill = new NFillInfo { Gradient1 = Light, Gradient2 = Dark };

            using (Bitmap bitmap = Fill(fill, 20, 100))
            {
                // In the 100-row bitmap the first row is near Gradient1 and the last near
                // Gradient2, so the gradient runs top to bottom, and row 50 is darker than row 10.
                Assert.True(Distance(Light, bitmap.GetPixel(10, 0)) < 40);
                Assert.True(Distance(Dark, bitmap.GetPixel(10, 99)) < 40);
                Assert.True(bitmap.GetPixel(10, 50).GetBrightness() < bitmap.GetPixel(10, 10).GetBrightness());
            }
        }

        [Fact]
        public void FillStylesPaintSolidHatchAndTiledTexture()
        {
            NFillInfo fill = new NFillInfo { FillStyle = FillStyle.Solid, Color = Dark };
            using (Bitmap bitmap = Fill(fill, 10, 10))
                Assert.Equal(Dark.ToArgb(), bitmap.GetPixel(7, 3).ToArgb());

            fill = new NFillInfo { FillStyle = FillStyle.Hatch, HatchStyle = HatchStyle.Cross, Gradient1 = Light, Gradient2 = Dark };
            using (Bitmap bitmap = Fill(fill, 16, 16))
            {
                HashSet<int> colours = new HashSet<int>();
                for (int x = 0; x < 16; x++)
                    colours.Add(bitmap.GetPixel(x, 3).ToArgb());
                // A cross hatch along 16 pixels of row 3 uses exactly two colours, Gradient1 and
                // Gradient2, with no blended values in between.
                Assert.Equal(new HashSet<int> { Light.ToArgb(), Dark.ToArgb() }, colours);
            }
            // Left at their defaults, the gradient colours give the hatch its colours.
            using (Bitmap bitmap = Fill(new NFillInfo { FillStyle = FillStyle.Hatch }, 16, 16))
                Assert.Equal(255, bitmap.GetPixel(3, 3).A);

            // Only the top-left pixel of this 4-by-4 tile is Dark.
            Bitmap tile = new Bitmap(4, 4);
            tile.SetPixel(0, 0, Dark);
            fill = new NFillInfo { FillStyle = FillStyle.Texture, TextureMode = TextureMode.Tile, Texture = tile };
            using (Bitmap bitmap = Fill(fill, 12, 12))
            {
                // Tiling repeats the tile every 4 pixels, so (8, 4) is the top-left pixel of a
                // tile and (9, 4) is its neighbour.
                Assert.Equal(Dark.ToArgb(), bitmap.GetPixel(8, 4).ToArgb());
                Assert.NotEqual(Dark.ToArgb(), bitmap.GetPixel(9, 4).ToArgb());
            }

            // No brush without an area, nor for a texture without an image.
            Assert.Null(new NFillInfo().CreateBrush(new Rectangle(0, 0, 0, 10), 0, RoundingEdges.None));
            Assert.Null(new NFillInfo { FillStyle = FillStyle.Texture }.CreateBrush(new Rectangle(0, 0, 10, 10), 0, RoundingEdges.None));
        }

        [Fact]
        public void RenderInfosReportOnlyRealChangesWhileEventsAreNotLocked()
        {
            NFillInfo fill = new NFillInfo();
            List<string> changed = new List<string>();
            fill.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            // Setting Glass twice raises a single event, because the second assignment does not
            // change the value.
            fill.FillStyle = FillStyle.Glass;
            fill.FillStyle = FillStyle.Glass;
            fill.SigmaFocus = 3f;
            // Once events are locked, setting Color still stores the value but raises no event.
            fill.LockEventFiring = true;
            fill.Color = Dark;

            Assert.Equal(new[] { "FillStyle", "SigmaFocus" }, changed);
            // SigmaFocus was reported as changed, yet it reads back as 1 after being set to 3.
            Assert.Equal(1f, fill.SigmaFocus);
            Assert.Equal(Dark, fill.Color);
        }

        [Fact]
        public void ShadowInfoPaintsFromItsColourAtTheLitCornerToTheBlurColour()
        {
            NShadowInfo shadow = new NShadowInfo { Color = Dark };
            Rectangle r = new Rectangle(0, 0, 50, 50);
            using (Bitmap bitmap = new Bitmap(50, 50))
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddRectangle(r);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    // The path and the bounds are the same 50-by-50 rectangle, so the brush covers
                    // the whole bitmap.
                    using (Brush brush = shadow.CreateShadowBrush(path, r))
                        g.FillPath(brush, path);
                }

                // Near the top-left corner the pixel is closer to Dark than to white, while at the
                // opposite corner it is within 40 of the white background.
                Assert.True(Distance(Dark, bitmap.GetPixel(1, 1)) < Distance(Color.White, bitmap.GetPixel(1, 1)));
                Assert.True(Distance(Color.White, bitmap.GetPixel(48, 48)) < 40);
            }
        }

        [Fact]
        public void ShadowOffsetsPlaceTheCentreOppositeTheLightAndSetTheFocus()
        {
            NShadowInfo shadow = new NShadowInfo { Color = Dark, BlurColor = Color.Empty };
            Assert.Equal(5, shadow.OffsetX);
            Assert.Equal(Color.Transparent, shadow.BlurColor);

            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddRectangle(new Rectangle(0, 0, 100, 50));
                using (PathGradientBrush brush = shadow.CreateShadowBrush(path, new Rectangle(0, 0, 100, 50)))
                {
                    // With the default offsets, the centre sits at the top-left corner (0, 0) and
                    // takes the shadow colour.
                    Assert.Equal(new PointF(0, 0), brush.CenterPoint);
                    Assert.Equal(new PointF(0.9f, 0.8f), brush.FocusScales);
                    Assert.Equal(Dark.ToArgb(), brush.CenterColor.ToArgb());
                }

                shadow.OffsetX = -10;
                shadow.OffsetY = -5;
                using (PathGradientBrush brush = shadow.CreateShadowBrush(path, new Rectangle(0, 0, 100, 50)))
                {
                    Assert.Equal(new PointF(100, 50), brush.CenterPoint);
                    // Negative offsets move the centre to the opposite corner (100, 50). Both
                    // scales are 0.8 because the offsets, 10 across 100 pixels and 5 across 50,
                    // are the same share of each side.
                    Assert.Equal(new PointF(0.8f, 0.8f), brush.FocusScales);
                }
            }
        }

        [Fact]
        public void BitmapHelperLoadsABitmapFileUpright()
        {
            // A unique name in the temp folder, so separate runs do not collide.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bmp");
            using (Bitmap source = new Bitmap(3, 2))
            {
                source.SetPixel(0, 0, Dark);
                source.SetPixel(2, 1, Light);
                // Dark goes at the top-left and Light at the bottom-right of a 3-by-2 image. BMP
                // rows are stored bottom to top, so the reads below catch a flipped load.
                source.Save(file, ImageFormat.Bmp);
            }
            try
            {
                using (Bitmap bitmap = NBitmapHelper.FromFile(file))
                {
                    Assert.Equal(new Size(3, 2), bitmap.Size);
                    Assert.Equal(Dark.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Light.ToArgb(), bitmap.GetPixel(2, 1).ToArgb());
                }
            }
            finally
            {
                // Deletes the temp file even when an assertion above fails.
                File.Delete(file);
            }
            // With the file gone, loading throws ArgumentException.
            Assert.Throws<ArgumentException>(() => NBitmapHelper.FromFile(file));
        }

        [Fact]
        public void DrawImageInfoCopiesAllItsSettings()
        {
            Bitmap image = new Bitmap(2, 2);
            NDrawImageInfo info = new NDrawImageInfo { Alpha = 1.5f, Image = image, Shadow = true, DestinationRect = new Rectangle(1, 2, 3, 4) };
            NDrawImageInfo copy = NDrawImageInfo.Default;
            copy.Copy(info);

            // Alpha 1.5 comes across as 1, the copy holds the very same image object, and the
            // rectangle is unchanged.
            Assert.Equal(1f, copy.Alpha);
            Assert.Same(image, copy.Image);
            Assert.True(copy.Shadow);
            Assert.Equal(new Rectangle(1, 2, 3, 4), copy.DestinationRect);
        }

        [Fact]
        public void PaletteCopyTakesOverTheColourTableAndRaisesPaletteChanged()
        {
            NUIPalette source = new NUIPalette();
            source.ColorTable.Control = Dark;
            source.ColorTable.Border = Light;
            // Only the default colour of loadedPaneHeaderBorder is set, yet after the copy its
            // Color reads as Light.
            source.ColorTable.loadedPaneHeaderBorder.DefaultColor = Light;
            NPalette palette = new NPalette();
            int changes = 0;
            palette.PaletteChanged += delegate { changes++; };

            palette.Copy(source);

            // One Copy raises PaletteChanged exactly once, not once per colour.
            Assert.Equal(1, changes);
            Assert.Equal(Dark, palette.ColorTable.Control);
            Assert.Equal(Light, palette.ColorTable.Border);
            Assert.Equal(Light, palette.ColorTable.loadedPaneHeaderBorder.Color);
            Assert.Equal(source.ColorTable, palette.ColorTable);
        }
    }
}
