/*
 * Drives desktop toolbars as real top-level windows on the primary screen. The tests check the
 * bounds a toolbar takes when docked to a screen edge or floating, and how a docked toolbar
 * affects other windows. Messages are pumped with FormTests.Pump and the real pointer is driven
 * through FormTests.Mouse, so the window manager and timing take part. Screen pixels read after a
 * redock show which window painted a spot.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class DesktopToolbarTests
    {
        [Fact]
        public void DesktopToolbarDocksAtAScreenEdgeAndFloatsAgain()
        {
            using (NDesktopToolbar toolbar = new NDesktopToolbar { Width = 120, Dock = DockStyle.Right })
            {
                toolbar.Show();
                FormTests.Pump(() => false, 200);
                Rectangle screen = Screen.PrimaryScreen.Bounds;
                Assert.True(toolbar.IsDocked);
                // Docked at the right, the toolbar spans the full screen height, and its Width of
                // 120 becomes its thickness.
                Assert.Equal(new Rectangle(screen.Right - 120, screen.Top, 120, screen.Height), toolbar.Bounds);
                Assert.False(toolbar.SystemMenu);

                // Another edge: the thickness is kept, across the top of the screen.
                DockStyle changing = DockStyle.None;
                // The handler records the edge that the event reports.
                toolbar.DockEdgeChanging += delegate(object sender, DockEdgeChangingEventArgs e) { changing = e.NewDockEdge; };
                toolbar.Dock = DockStyle.Top;
                Assert.Equal(DockStyle.Top, changing);
                // The thickness of 120 is kept and becomes the height across the top edge.
                Assert.Equal(new Rectangle(screen.Left, screen.Top, screen.Width, 120), toolbar.Bounds);

                // Floating: centred at its default size, no longer an application bar.
                toolbar.Dock = DockStyle.None;
                Assert.True(toolbar.IsFloating);
                Assert.False(toolbar.IsDocked);
                // 400x400 is the floating default size.
                Assert.Equal(new Size(400, 400), toolbar.Size);
                // Fill is not a screen edge, so it is refused with an ArgumentException.
                Assert.Throws<System.ArgumentException>(() => toolbar.Dock = DockStyle.Fill);
            }
        }

        [Fact]
        public void DockedToolbarStaysAtItsEdgeWhenItsCaptionIsDragged()
        {
            using (NDesktopToolbar toolbar = new NDesktopToolbar { Width = 120, Dock = DockStyle.Top })
            {
                toolbar.Show();
                FormTests.Pump(() => false, 200);
                Rectangle docked = toolbar.Bounds;
                int x = docked.Left + docked.Width / 2, y = docked.Top + 15;
                // Presses 15 pixels below the docked toolbar's top and drags down by 40 and then
                // 200 pixels, with pauses so each step is taken. The bounds must not change.
                FormTests.Mouse("mousemove " + x + " " + y + " mousedown 1 sleep 0.2 mousemove " + x + " " + (y + 40) + " sleep 0.2 mousemove " + x + " " + (y + 200) + " sleep 0.2 mouseup 1");
                Assert.Equal(docked, toolbar.Bounds);
            }
        }

        [Fact]
        public void MaximizedFormLeavesOutTheStripOfADockedToolbarAndFillsTheWorkingAreaOnceItCloses()
        {
            using (NForm form = FormTests.ShowForm())
            {
                Rectangle work = Screen.GetWorkingArea(form);
                NDesktopToolbar toolbar = new NDesktopToolbar { Width = 120, Dock = DockStyle.Right };
                toolbar.Show();
                FormTests.Pump(() => false, 200);
                // Maximizes the form while the toolbar is docked.
                Nevron.Utility.NUser32.ShowWindow(form.Handle, 3);
                // The maximized form stops at the toolbar's left edge: the working area less the
                // strip the docked toolbar holds.
                Assert.Equal(Rectangle.FromLTRB(work.Left, work.Top, toolbar.Left, work.Bottom), form.Bounds);

                toolbar.Close();
                // Once the toolbar closes, the strip is given back and the form grows to the full
                // working area. The pump waits up to 2 seconds, and the message reports the bounds
                // actually reached.
                Assert.True(FormTests.Pump(() => form.Bounds == work, 2000), form.Bounds.ToString());
            }
        }

        [Fact]
        public void RedockedToolbarPaintsItsFrameInItsOwnWindowAndTheFormItUncoversRepaintsItsFrame()
        {
            using (NForm form = FormTests.ShowForm())
            using (NDesktopToolbar toolbar = new NDesktopToolbar { Width = 120, Dock = DockStyle.Right })
            {
                // The form gets a blue caption and the toolbar a red one, so a screen pixel tells
                // which window painted there.
                NUIPalette blue = new NUIPalette { ColorScheme = ColorScheme.Custom };
                blue.ColorTable.Caption = Color.FromArgb(0, 0, 255);
                form.ApplyPalette(blue);
                NUIPalette red = new NUIPalette { ColorScheme = ColorScheme.Custom };
                red.ColorTable.Caption = Color.FromArgb(255, 0, 0);
                toolbar.ApplyPalette(red);
                toolbar.Show();
                FormTests.Pump(() => false, 200);

                // Over the form's caption at the top edge, then back at the right edge.
                Func<Point, bool> isRed = pt => { Color c = FormTests.ScreenPixel(pt); return c.R > 200 && c.G < 100 && c.B < 100; };
                foreach (DockStyle edge in new[] { DockStyle.Top, DockStyle.Right })
                {
                    toolbar.Dock = edge;
                    // After each redock, the pixel 60 in and 1 down from the toolbar's top must
                    // turn red within 2 seconds, showing that the toolbar painted its own frame
                    // there.
                    Assert.True(FormTests.Pump(() => isRed(new Point(toolbar.Left + 60, toolbar.Top + 1)), 2000), edge.ToString());
                }
                // The form's caption that the toolbar covered while docked at the top must show
                // blue again at 120 in and 1 down, so the uncovered form repainted its frame.
                Assert.True(FormTests.Pump(() => { Color c = FormTests.ScreenPixel(new Point(form.Left + 120, form.Top + 1)); return c.B > 200 && c.R < 100; }, 2000));
            }
        }
    }
}
