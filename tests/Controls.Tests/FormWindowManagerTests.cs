/*
 * Runs NForm under openbox through the WindowManager class fixture, which is shared by this
 * class's tests. Minimizing, restoring and sizing therefore go through a real window manager.
 * ShowGreenForm paints the client area pure green and waits until the screen shows it and the form
 * is active. IsGreen then samples the screen through FormTests.ScreenPixel to tell whether the
 * form's contents are visible, and all input goes through FormTests.Mouse.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    /// <summary>
    /// An NForm under a window manager (openbox), as on a desktop.
    /// </summary>
    public class FormWindowManagerTests : IClassFixture<WindowManager>
    {
        static NForm ShowGreenForm()
        {
            NForm form = FormTests.ShowForm();
            form.BackColor = Color.FromArgb(0, 255, 0);
            // Shown and active: an activation coming between a press and its release loses the click.
            Assert.True(FormTests.Pump(() => IsGreen(form, new Point(150, 100)) && Form.ActiveForm == form, 5000));
            return form;
        }

        static bool IsGreen(NForm form, Point client)
        {
            Color c = FormTests.ScreenPixel(form.PointToScreen(client));
            return c.G > 200 && c.R < 100 && c.B < 100;
        }

        [Fact]
        public void MinimizedFormIsIconifiedAndTheWindowManagerGivesItBackWithItsBoundsAndContents()
        {
            using (NForm form = ShowGreenForm())
            {
                Rectangle bounds = form.Bounds;
                FormTests.Mouse(FormTests.Center(form, 8) + " sleep 0.2 click 1");
                Assert.Equal(FormWindowState.Minimized, form.m_Controller.windowState);
                // Once the window is iconified it is no longer on screen, so the pixel at that
                // client point stops being green.
                Assert.True(FormTests.Pump(() => !IsGreen(form, new Point(150, 100)), 2000));

                // The window is found by its exact title "Frame" and activated through the window
                // manager, not through the form's own code.
                FormTests.Mouse("search --name ^Frame$ windowactivate");
                // The controller must learn of the restore made by the window manager. The window
                // must come back repainted and at its old bounds.
                Assert.True(FormTests.Pump(() => form.m_Controller.windowState == FormWindowState.Normal && IsGreen(form, new Point(150, 100)), 3000));
                Assert.Equal(bounds, form.Bounds);
            }
        }

        [Fact]
        public void FormSizedByTheWindowManagerRepaintsAndTheNextClickLeavesItAsItIs()
        {
            using (NForm form = ShowGreenForm())
            {
                FormTests.Mouse("search --name ^Frame$ windowsize 500 400");
                Assert.True(FormTests.Pump(() => form.Size == new Size(500, 400), 3000), form.Size.ToString());
                // (450, 320) lies outside the old 300 by 200 client area, so a green pixel there
                // shows the newly exposed part was painted.
                Assert.True(FormTests.Pump(() => IsGreen(form, new Point(450, 320)), 2000));

                Rectangle bounds = form.Bounds;
                FormTests.Mouse("mousemove " + (form.Left + 200) + " " + (form.Top + 200) + " click 1");
                // Pump returns true as soon as the bounds differ. Assert.False therefore means the
                // click inside the client area left the window's size and place alone for the full
                // 500 ms.
                Assert.False(FormTests.Pump(() => form.Bounds != bounds, 500), form.Bounds.ToString());
            }
        }
    }
}
