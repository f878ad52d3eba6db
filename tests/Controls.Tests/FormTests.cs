/*
 * Drives an NForm through real screen output and real mouse input. ShowForm opens a window titled
 * "Frame" with a 300 by 200 client area at (40, 40), and Pump keeps the message loop running while
 * a test waits. Mouse feeds xdotool commands and waits for them to take effect, ScreenPixel reads
 * what the display actually shows, and Center turns a caption button's id into a mousemove to its
 * middle. The tests check the frame's size arithmetic, caption painting in the palette colour, the
 * caption buttons, dragging by the caption and the border, and switching frame appearances. The
 * window-manager tests in this document call these internal static helpers too.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class FormTests
    {
        internal static NForm ShowForm()
        {
            // The fixed manual position keeps screen coordinates predictable for xdotool and pixel
            // sampling. The title "Frame" is the name the window-manager tests search for.
            NForm form = new NForm { Text = "Frame", ClientSize = new Size(300, 200), StartPosition = FormStartPosition.Manual, Location = new Point(40, 40) };
            form.Show();
            // Because the predicate never holds, Pump becomes a plain 300 ms wait with the loop
            // running, so the window is painted before any test reads it.
            Pump(() => false, 300);
            return form;
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up.
        /// </summary>
        internal static bool Pump(Func<bool> done, int milliseconds)
        {
            // Polls with Application.DoEvents every 10 ms. The condition is tested once more after
            // time runs out, so a state reached during the last sleep still counts. With a
            // condition that is always false, it spins for the whole period and returns false.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                if (done())
                    return true;
                System.Threading.Thread.Sleep(10);
            }
            return done();
        }

        /// <summary>
        /// Real mouse input through xdotool on the test's display, the loop running meanwhile.
        /// </summary>
        internal static void Mouse(string args)
        {
            // xdotool runs as a separate process while this thread keeps pumping messages, so the
            // form can react to the input as it arrives.
            using (Process process = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
            {
                // Until the release is taken too: a button left down breaks later hover tests.
                Pump(() => process.HasExited && Control.MouseButtons == MouseButtons.None, 5000);
                // The extra 200 ms lets the form finish handling what the input caused, such as a
                // resize or a repaint, before the caller asserts.
                Pump(() => false, 200);
            }
        }

        internal static Color ScreenPixel(Point pt)
        {
            // Copies the single screen pixel at pt into a 1 by 1 bitmap. The colour is what the
            // display shows, including anything that overlaps the form.
            using (Bitmap screen = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(screen))
                    g.CopyFromScreen(pt.X, pt.Y, 0, 0, new Size(1, 1));
                return screen.GetPixel(0, 0);
            }
        }

        internal static string Center(NForm form, int buttonId)
        {
            // Button bounds are relative to the window's top-left corner, so adding form.Left and
            // form.Top gives screen coordinates. For a button at X 250 and width 20 on a form at
            // Left 40, x is 40 + 250 + 10 = 300.
            foreach (NFrameCaptionButton button in form.m_Controller.captionElement.Children)
            {
                if (button.Id == buttonId)
                {
                    Rectangle b = button.Bounds;
                    return "mousemove " + (form.Left + b.X + b.Width / 2) + " " + (form.Top + b.Y + b.Height / 2);
                }
            }
            // An id with no matching caption button fails here rather than sending the pointer
            // somewhere else.
            throw new ArgumentException("no caption button " + buttonId);
        }

        [Fact]
        public void FormPaintsItsFrameInItsPaletteAndItsCaptionButtonsMaximizeRestoreMinimizeAndClose()
        {
            NForm form = ShowForm();
            NFrameAppearance frame = form.CurrentFrameAppearance;
            // The native border is off and the control draws its own frame. The window size is
            // therefore the client size plus the side borders, the caption and the bottom border.
            // With borders of 4 and a caption of 26, it would be 308 by 230.
            Assert.Equal(FormBorderStyle.None, ((Form)form).FormBorderStyle);
            Assert.Equal(new Size(300 + frame.LeftBorder + frame.RightBorder, 200 + frame.CaptionHeight + frame.BottomBorder), form.Size);
            Assert.Equal(new Size(300, 200), form.ClientSize);

            // The caption is painted in the palette's caption colour, and again when it changes.
            NUIPalette palette = new NUIPalette { ColorScheme = ColorScheme.Custom };
            // A pure red caption, and later a pure blue one, keep the two sampled colours easy to
            // tell apart. The thresholds leave room for shading in the drawn caption.
            palette.ColorTable.Caption = Color.FromArgb(255, 0, 0);
            form.ApplyPalette(palette);
            Pump(() => false, 200);
            Color pixel = ScreenPixel(new Point(form.Left + 120, form.Top + 1));
            Assert.True(pixel.R > 200 && pixel.G < 100 && pixel.B < 100, pixel.ToString());
            palette.ColorTable.Caption = Color.FromArgb(0, 0, 255);
            form.ApplyPalette(palette);
            Pump(() => false, 200);
            pixel = ScreenPixel(new Point(form.Left + 120, form.Top + 1));
            Assert.True(pixel.B > 200 && pixel.R < 100, pixel.ToString());

            // Close, maximize and minimize, in that order from the right.
            Assert.Equal(new[] { 20, 9, 8 }, Array.ConvertAll(form.m_Controller.captionElement.Children.ToArray(), b => ((NFrameCaptionButton)b).Id));

            // The normal bounds are saved so the test can check that restore gives back exactly
            // the same rectangle.
            Rectangle normal = form.Bounds;
            // Button 9 maximizes. The 0.2 s pause separates the pointer's arrival on the button
            // from the press.
            Mouse(Center(form, 9) + " sleep 0.2 click 1");
            Assert.Equal(FormWindowState.Maximized, form.m_Controller.windowState);
            // When maximized, the window fills the working area of its screen rather than the
            // whole screen.
            Assert.Equal(Screen.GetWorkingArea(form), form.Bounds);

            // A second click on the same button restores the window, so the button toggles between
            // the two states.
            Mouse(Center(form, 9) + " sleep 0.2 click 1");
            Assert.Equal(FormWindowState.Normal, form.m_Controller.windowState);
            Assert.Equal(normal, form.Bounds);

            // Button 8 minimizes, which hides the window.
            Mouse(Center(form, 8) + " sleep 0.2 click 1");
            Assert.Equal(FormWindowState.Minimized, form.m_Controller.windowState);
            Assert.False(form.Visible);
            // The call with 9 shows the window from outside its own buttons, and the controller's
            // state must still follow it back to Normal.
            Nevron.Utility.NUser32.ShowWindow(form.Handle, 9);
            Assert.True(form.Visible);
            Assert.Equal(FormWindowState.Normal, form.m_Controller.windowState);

            // FormClosed can arrive after the click's own messages are handled, so the flag is
            // polled for up to 2 s rather than checked at once.
            bool closed = false;
            form.FormClosed += delegate { closed = true; };
            Mouse(Center(form, 20) + " sleep 0.2 click 1");
            Assert.True(Pump(() => closed, 2000));
        }

        [Fact]
        public void MaximizeAndRestoreLayTheClientAreaOutAgain()
        {
            using (NForm form = ShowForm())
            {
                // A Fill-docked panel shows whether layout ran: its bounds equal the client
                // rectangle only once the form has laid out its children for the new size.
                Panel docked = new Panel { Dock = DockStyle.Fill };
                form.Controls.Add(docked);
                Rectangle client = form.ClientRectangle;
                Mouse(Center(form, 9) + " sleep 0.2 click 1");
                Assert.Equal(form.ClientRectangle, docked.Bounds);
                Mouse(Center(form, 9) + " sleep 0.2 click 1");
                // Restoring must give back both the original client rectangle and the panel's
                // layout, not only the window bounds.
                Assert.Equal(client, form.ClientRectangle);
                Assert.Equal(client, docked.Bounds);
            }
        }

        [Fact]
        public void FormMovesByItsCaptionAndSizesByItsBorderNoSmallerThanItsFrame()
        {
            using (NForm form = ShowForm())
            {
                Point location = form.Location;
                // A point 100 px in and 10 px below the top edge lies on the caption. Pressing
                // there and moving by (30, 20) must move the window by the same amount.
                int x = form.Left + 100, y = form.Top + 10;
                Mouse("mousemove " + x + " " + y + " sleep 0.2 mousedown 1 sleep 0.2 mousemove " + (x + 30) + " " + (y + 20) + " sleep 0.3 mouseup 1");
                Assert.Equal(new Point(location.X + 30, location.Y + 20), form.Location);

                // The right border, dragged left past the frame: the window keeps its frame's width plus one.
                Size size = form.Size;
                // Right - 2 lies in the last columns of the right border. Dragging it 40 px to the
                // right widens the window by 40.
                x = form.Right - 2; y = form.Top + 100;
                Mouse("mousemove " + x + " " + y + " sleep 0.2 mousedown 1 sleep 0.2 mousemove " + (x + 40) + " " + y + " sleep 0.3 mouseup 1");
                Assert.Equal(size.Width + 40, form.Width);
                // After the first drag the border sits at x + 40. It is now dragged to just inside
                // the left edge, well past the point where no client area is left, and the width
                // stops at the two side borders plus one pixel.
                Mouse("mousemove " + (x + 40) + " " + y + " sleep 0.2 mousedown 1 sleep 0.2 mousemove " + (form.Left + 2) + " " + y + " sleep 0.3 mouseup 1");
                NFrameAppearance frame = form.CurrentFrameAppearance;
                Assert.Equal(frame.LeftBorder + frame.RightBorder + 1, form.Width);
            }
        }

        [Fact]
        public void PredefinedFrameLoadsItsImagesAndGivesTheWindowItsMetrics()
        {
            using (NForm form = ShowForm())
            {
                // Getting a predefined frame loads its images: the active frame image and the
                // close button's hot image. Its top margin of 30 shows up below as the client
                // area's top offset.
                NFrameAppearance blue = NFrameAppearance.GetPredefinedFrame(PredefinedFrame.Office2007Blue);
                Assert.NotNull(blue.FrameActive.Image);
                Assert.NotNull(blue.CloseButtonImageSet.HotImage);
                Assert.Equal(30, blue.FrameActive.Margins.Top);

                // The window keeps its bounds across appearances; the client area follows the frame.
                Rectangle bounds = form.Bounds;
                // Setting an appearance keeps the window's outer bounds and recomputes the client
                // area inside them.
                form.FrameAppearance = blue;
                Pump(() => false, 200);
                Assert.Equal(bounds, form.Bounds);
                Assert.Same(blue, form.m_Controller.appearance);
                Point client = form.PointToScreen(Point.Empty);
                // The client origin sits 3 px in from the left and 30 px down. With a width 6 less
                // and a height 33 less, that means 3 px side and bottom borders under a 30 px
                // caption.
                Assert.Equal(new Point(3, 30), new Point(client.X - form.Left, client.Y - form.Top));
                Assert.Equal(new Size(form.Width - 6, form.Height - 33), form.ClientSize);
                // The close button takes the size of its image.
                Assert.Equal(blue.CloseButtonImageSet.NormalImage.Size, ((NFrameCaptionButton)form.m_Controller.captionElement.Children[0]).Bounds.Size);
                // The bounds are unchanged, so getting back a 300 by 200 client area shows that
                // this frame's borders add up to the same as the starting frame's.
                form.FrameAppearance = NFrameAppearance.GetPredefinedFrame(PredefinedFrame.None);
                Pump(() => false, 200);
                Assert.Equal(bounds, form.Bounds);
                Assert.Equal(new Size(300, 200), form.ClientSize);

                // No appearance: the native border is back.
                form.UseGlobalTemplate = false;
                // With no appearance, the controller unhooks from the window and the native
                // sizable border returns.
                form.FrameAppearance = null;
                Assert.False(form.m_Controller.IsHooked);
                Assert.Equal(FormBorderStyle.Sizable, ((Form)form).FormBorderStyle);
            }
        }
    }
}
