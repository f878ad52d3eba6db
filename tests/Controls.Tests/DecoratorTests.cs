/*
 * Exercises container controls and an element host. Painting is checked through DrawToBitmap via
 * Paint, layout through DisplayRectangle and child bounds, and mouse handling through Host, which
 * feeds synthetic events into the protected handlers. Most tests add a control to the shared form,
 * show it and pump with Application.DoEvents so handles and layout exist before asserting. Dispose
 * disposes the form after each test.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class DecoratorTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Draws the control's full size into a new bitmap of the same size. The caller owns the
        /// bitmap and disposes it.
        /// </summary>
        private static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        private class Host : NUIElementHost
        {
            /// <summary>
            /// Replays one pointer position. The move always comes first, so hit testing and the
            /// hot state update before the optional press and release, in the order a real click
            /// delivers them.
            /// </summary>
            public void Mouse(Point pt, bool down, bool up)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0);
                OnMouseMove(e);
                if (down) OnMouseDown(e);
                if (up) OnMouseUp(e);
            }
        }

        [Fact]
        public void DecoratorPaintsFillAndRoundedBorderAndLaysOutItsChildInside()
        {
            NDecorator decorator = new NDecorator { Size = new Size(100, 60) };
            decorator.FillInfo.FillStyle = FillStyle.Solid;
            decorator.FillInfo.Color = Color.Red;
            decorator.StrokeInfo.Color = Color.Blue;
            decorator.StrokeInfo.Rounding = 10;
            // Anti-aliasing is off so the border pixels are exactly blue and the corner pixel is
            // not blended.
            decorator.GraphicsOptions.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            decorator.ClientPadding.All = 5;
            Panel child = new Panel { Dock = DockStyle.Fill };
            decorator.Controls.Add(child);
            form.Controls.Add(decorator);
            form.Show();
            Application.DoEvents();

            // Render rect (0,0,99,59) less the padding of 5, less half the rounding and the stroke.
            Assert.Equal(new Rectangle(11, 11, 78, 38), decorator.DisplayRectangle);
            // The panel docked to Fill takes exactly the display rectangle, so the padding,
            // rounding and stroke insets reach child layout.
            Assert.Equal(decorator.DisplayRectangle, child.Bounds);

            // The panel is removed before painting so it does not cover the fill sampled at the
            // centre.
            decorator.Controls.Remove(child);
            using (Bitmap bitmap = Paint(decorator))
            {
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(50, 30).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(50, 0).ToArgb());
                // The corner (0,0) lies outside the border rounded by 10, so it is neither stroke
                // nor fill.
                Assert.NotEqual(Color.Blue.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
            }
        }

        [Fact]
        public void ShadowDecoratorPaintsItsShadowBesideTheShrunkContent()
        {
            NShadowDecorator decorator = new NShadowDecorator { Size = new Size(100, 60) };
            decorator.FillInfo.FillStyle = FillStyle.Solid;
            decorator.FillInfo.Color = Color.Yellow;
            // With the stroke off, the only black pixels can come from the shadow.
            decorator.StrokeInfo.Draw = false;
            decorator.ShadowInfo.Style = ShadowStyle.Solid;
            decorator.ShadowInfo.Color = Color.Black;
            decorator.ShadowInfo.OffsetX = 6;
            decorator.ShadowInfo.OffsetY = 6;
            form.Controls.Add(decorator);
            form.Show();
            Application.DoEvents();

            using (Bitmap bitmap = Paint(decorator))
            {
                // With the shadow offset by 6, the content shrinks to leave room. (96,30) falls in
                // the right shadow strip and (50,57) in the bottom strip. (2,57), at the
                // bottom-left, is left uncovered because the shadow is shifted 6 to the right.
                Assert.Equal(Color.Yellow.ToArgb(), bitmap.GetPixel(40, 30).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(96, 30).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(50, 57).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), bitmap.GetPixel(2, 57).ToArgb());
            }
        }

        [Fact]
        public void GroupBoxHeaderSitsOnTheFrameAndFollowsItsText()
        {
            NGroupBoxEx box = new NGroupBoxEx { Size = new Size(300, 150) };
            form.Controls.Add(box);
            form.Show();
            box.HeaderItem.Text = "Short";
            Application.DoEvents();
            // The header is checked through shadowDecorator's bounds.
            Rectangle header = box.shadowDecorator.Bounds;
            Assert.Equal(new Point(10, 0), header.Location);
            // The content starts at least half the header's height down, so the header straddles
            // the frame's top line.
            Assert.True(box.DisplayRectangle.Top >= header.Height / 2);

            box.HeaderItem.Text = "A much longer header text";
            // The new text resizes the header at once, without pumping messages, and the width
            // equals its preferred width.
            Assert.True(box.shadowDecorator.Width > header.Width);
            Assert.Equal(box.shadowDecorator.CalculatePreferredSize().Width, box.shadowDecorator.Width);

            // The header never reaches past the margins.
            box.HeaderItem.Text = new string('W', 200);
            // Two hundred W's are far wider than 300 pixels, so the width is capped to end at
            // least 10 pixels before the box's right edge.
            Assert.True(box.shadowDecorator.Right <= box.Width - 10);
        }

        [Fact]
        public void GrouperPlacesHeaderAndFooterAndItsControlsBetweenThem()
        {
            NGrouper grouper = new NGrouper { Size = new Size(200, 160) };
            grouper.HeaderItem.Text = "Header";
            grouper.FooterItem.Text = "Footer";
            // Mono's multiline text box takes back its asked height when its window is made.
            TextBox child = new TextBox { Dock = DockStyle.Fill, Multiline = true };
            grouper.Controls.Add(child);
            form.Controls.Add(grouper);
            form.Show();
            Application.DoEvents();
            // The filling text box takes exactly the display rectangle between header and footer.
            Assert.Equal(grouper.DisplayRectangle, child.Bounds);

            Rectangle header = grouper.HeaderItem.Bounds, footer = grouper.FooterItem.Bounds;
            Rectangle element = grouper.ElementBounds;
            // The header is flush with the top of the element bounds, and the footer with its
            // bottom.
            Assert.Equal(element.Top, header.Top);
            Assert.Equal(element.Bottom, footer.Bottom);
            Assert.True(header.Height > 0 && footer.Height > 0);
            Assert.True(child.Top >= header.Bottom && child.Bottom <= footer.Top);

            // A hidden footer gives its room to the controls.
            int bottom = child.Bottom;
            grouper.FooterItem.Visible = false;
            // Layout is forced so the child's new bounds can be read without pumping messages.
            grouper.PerformLayout();
            Assert.True(child.Bottom > bottom);
        }

        [Fact]
        public void HostHitTestsItsElementsMakesThemHotAndClicksOnRelease()
        {
            // The host is never added to a form; the Mouse calls go straight to its handlers.
            Host host = new Host { Size = new Size(100, 20) };
            NCaptionElement caption = new NCaptionElement();
            NCaptionButtonItem first = new NCaptionButtonItem(), second = new NCaptionButtonItem();
            caption.AddChild(first);
            caption.AddChild(second);
            host.Element = caption;
            int clicks = 0;
            first.Click += delegate { clicks++; };

            // Buttons sit at the right end, the last one rightmost.
            Assert.Equal(new Rectangle(84, 2, 16, 16), second.Bounds);
            // The buttons are 16x16 and are placed right to left: second at 100 - 16 = 84, first
            // at 84 - 16 - 2 = 66, and both at y 2 within the height of 20.
            Assert.Equal(new Rectangle(66, 2, 16, 16), first.Bounds);

            // x 70 falls inside first (66 to 81) and x 90 inside second (84 to 99), so moving
            // between them hands the hot state across.
            host.Mouse(new Point(70, 10), false, false);
            Assert.Equal(ItemState.Hot, first.ItemState);
            host.Mouse(new Point(90, 10), false, false);
            Assert.Equal(ItemState.Normal, first.ItemState);
            Assert.Equal(ItemState.Hot, second.ItemState);

            // A press and a release at the same point on first give exactly one click.
            host.Mouse(new Point(70, 10), true, false);
            Assert.Equal(ItemState.Pressed, first.ItemState);
            host.Mouse(new Point(70, 10), false, true);
            Assert.Equal(1, clicks);

            // Released away from the pressed button: no click.
            host.Mouse(new Point(70, 10), true, false);
            // Released at x 10, off both buttons: no click is raised and first falls back to
            // Normal, not Hot.
            host.Mouse(new Point(10, 10), false, true);
            Assert.Equal(1, clicks);
            Assert.Equal(ItemState.Normal, first.ItemState);
            host.Dispose();
        }
    }
}
