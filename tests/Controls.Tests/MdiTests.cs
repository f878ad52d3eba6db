/*
 * Drives an MdiContainer's document windows with real pointer input and checks activation, moving,
 * sizing, caption buttons, the system menu, edge sticking and how palettes spread. Each test gets
 * a fresh form at the screen origin. The form holds the container and three children at fixed
 * bounds, with the last one added being active. At and AtButton turn window-relative points into
 * xdotool move commands in screen coordinates, which FormTests.Mouse plays; RunSystemMenu builds
 * on them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;
using Xunit;

namespace Controls.Tests
{
    // An MdiContainer on a form with three document windows, driven with real input (xdotool on
    // the test's X display): frame clicks and drags, caption buttons, the system menu.
    public class MdiTests : IDisposable
    {
        readonly Form form;
        readonly MdiContainer mdi;
        readonly NMdiChild[] children = new NMdiChild[3];

        public MdiTests()
        {
            form = new Form { ClientSize = new Size(640, 420), StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            mdi = new MdiContainer { Dock = DockStyle.Fill };
            form.Controls.Add(mdi);
            form.Show();
            for (int i = 0; i < 3; i++)
            {
                // AddDocument makes the new child active, so ActiveChild read right after it is
                // that document's window, and children[2] ends up active.
                mdi.AddDocument(new NUIDocument("Doc " + i, new NTextBox { Multiline = true, Dock = DockStyle.Fill }));
                children[i] = mdi.ActiveChild;
                // Bounds step 200 right and 40 down: (40,40), (240,80) and (440,120), each 180 by
                // 150, so children[1].Left is 240 and its Right is 420.
                children[i].Bounds = new Rectangle(40 + i * 200, 40 + i * 40, 180, 150);
            }
            FormTests.Pump(() => false, 300);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        // A point of the child's window (frame included), as xdotool moves there.
        static string At(NMdiChild child, int x, int y)
        {
            // Left and Top are in the parent's client coordinates, so the screen point counts from
            // the outer corner of the frame; the tests press the caption at (60,8).
            Point p = child.Parent.PointToScreen(new Point(child.Left + x, child.Top + y));
            return "mousemove " + p.X + " " + p.Y;
        }

        static string AtButton(NMdiChild child, int id)
        {
            // Buttons are matched by Id against the WMAPI hit-test codes, and the point returned
            // is the centre of the button's Bounds, taken relative to the window.
            foreach (NFrameCaptionButton button in child.m_Controller.captionElement.Children)
                if (button.Id == id)
                    return At(child, button.Bounds.X + button.Bounds.Width / 2, button.Bounds.Y + button.Bounds.Height / 2);
            throw new ArgumentException("no caption button " + id);
        }

        [Fact]
        public void ChildrenActivateOnClickAndMoveSizeMinimizeMaximizeAndCloseByTheirFrames()
        {
            NMdiChild child = children[0];
            Assert.Same(children[2], mdi.ActiveChild);

            // The caption click activates children[0] and raises it to child index 0, the front of
            // the z-order. The pause keeps the next press at the same spot from pairing with this
            // click as a double click.
            FormTests.Mouse(At(child, 60, 8) + " click 1 sleep 0.6");
            Assert.Same(child, mdi.ActiveChild);
            Assert.True(child.IsActive);
            Assert.Equal(0, mdi.ClientControl.Controls.GetChildIndex(child));

            // Two moves of 60 carry the window from (40,40) to (40,160).
            FormTests.Mouse(At(child, 60, 8) + " mousedown 1 sleep 0.2 mousemove_relative 0 60 sleep 0.2 mousemove_relative 0 60 sleep 0.3 mouseup 1");
            Assert.Equal(new Point(40, 160), child.Location);
            // Dragging the bottom-right frame pixel by (20,30) resizes rather than moves: 180+20
            // by 150+30 gives 200 by 180.
            FormTests.Mouse(At(child, child.Width - 1, child.Height - 1) + " mousedown 1 sleep 0.2 mousemove_relative 20 30 sleep 0.3 mouseup 1");
            Assert.Equal(new Size(200, 180), child.Size);

            FormTests.Mouse(AtButton(child, WMAPI.HTMAXBUTTON) + " click 1");
            Assert.Equal(FormWindowState.Maximized, child.WindowState);
            // Its frame lies outside the area, which its client fills (no caption to click there).
            Assert.Equal(mdi.ClientControl.ClientRectangle, mdi.ClientControl.RectangleToClient(child.RectangleToScreen(child.ClientRectangle)));
            // Restoring brings back the bounds the mouse gave, (40,160) and 200 by 180, not the
            // constructor's.
            child.WindowState = FormWindowState.Normal;
            Assert.Equal(FormWindowState.Normal, child.WindowState);
            Assert.Equal(new Rectangle(40, 160, 200, 180), child.Bounds);

            // Minimized, the child rests on the bottom of the client area and gives up activation.
            FormTests.Mouse(AtButton(child, WMAPI.HTMINBUTTON) + " click 1");
            Assert.Equal(FormWindowState.Minimized, child.WindowState);
            Assert.Equal(mdi.ClientControl.ClientSize.Height, child.Bottom);
            Assert.NotSame(child, mdi.ActiveChild);

            // Closing children[1] disposes it and leaves children[0] and children[2] in order;
            // activation goes to children[2], not to the minimized children[0].
            NMdiChild other = children[1];
            FormTests.Mouse(At(other, 60, 8) + " click 1 sleep 0.6");
            FormTests.Mouse(AtButton(other, WMAPI.HTCLOSE) + " click 1");
            Assert.True(other.IsDisposed);
            Assert.Equal(new[] { children[0], children[2] }, mdi.ClientControl.MdiChildren);
            Assert.Same(children[2], mdi.ActiveChild);
        }

        // The system menu opens at the mouse; its items lie 22 pixels apart, below a 3-pixel edge.
        void RunSystemMenu(NMdiChild child, int item, string then)
        {
            // The right-click (button 3) opens the menu. The pointer then moves 40 right and 14 +
            // 22 * item down, to the middle of that item: 3 for the edge plus 11, so item 0 is at
            // 14 and item 4 at 102. The then string runs in the same xdotool command.
            FormTests.Mouse(At(child, 60, 8) + " click 3 sleep 0.8 mousemove_relative 40 " + (14 + 22 * item) + " sleep 0.3 click 1 " + then);
        }

        [Fact]
        public void SystemMenuMaximizesRestoresMovesSizesMinimizesAndCloses()
        {
            NMdiChild child = children[2];
            // Menu indexes used here: 0 restore, 1 move, 2 size, 3 minimize, 4 maximize, 5 next
            // window, 6 previous window, 7 close.
            RunSystemMenu(child, 4, "");
            Assert.Equal(FormWindowState.Maximized, child.WindowState);

            // A maximized child has no caption to click: the menu opens from code at the mouse.
            using (System.Diagnostics.Process input = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", "sleep 0.8 mousemove_relative 40 14 sleep 0.3 click 1") { UseShellExecute = false }))
            {
                // xdotool is started first as its own process, so its input reaches the menu while
                // it is open; after 0.8 s it picks item 0 at offset 14, which restores.
                child.ShowSystemMenu();
                input.WaitForExit(5000);
            }
            FormTests.Pump(() => false, 300);
            Assert.Equal(FormWindowState.Normal, child.WindowState);

            // Move and size: the mouse is put on the caption (the bottom-right corner) and carries
            // the window until a click.
            Rectangle bounds = child.Bounds;
            RunSystemMenu(child, 1, "sleep 0.5 mousemove_relative 0 40 sleep 0.3 click 1");
            Assert.Equal(new Point(bounds.X, bounds.Y + 40), child.Location);
            // Item 2 is at offset 58; the -- keeps xdotool from reading -40 and -30 as options.
            RunSystemMenu(child, 2, "sleep 0.5 mousemove_relative -- -40 -30 sleep 0.3 click 1");
            Assert.Equal(new Size(bounds.Width - 40, bounds.Height - 30), child.Size);

            // Item 3 (offset 80) minimizes; the child activated instead is then closed through
            // item 7 (offset 168).
            RunSystemMenu(child, 3, "");
            Assert.Equal(FormWindowState.Minimized, child.WindowState);
            NMdiChild active = mdi.ActiveChild;
            RunSystemMenu(active, 7, "");
            Assert.True(active.IsDisposed);
        }

        [Fact]
        public void SystemMenuNextWindowActivatesTheChildBehindAndPreviousWindowTheOneAtTheBack()
        {
            // Item 5 is at offset 124 and item 6 at offset 146; previous window from children[1]
            // gives children[2], the child at the back.
            RunSystemMenu(children[2], 5, "");
            Assert.Same(children[1], mdi.ActiveChild);
            RunSystemMenu(children[1], 6, "");
            Assert.Same(children[2], mdi.ActiveChild);
        }

        [Fact]
        public void AChangeToAPaletteGivenToAContainerReachesItsChildren()
        {
            NUIPalette custom = new NUIPalette { ColorScheme = ColorScheme.Custom };
            custom.ColorTable.Control = Color.FromArgb(10, 120, 30);
            NUIPanel panel = new NUIPanel();
            NGroupBox group = new NGroupBox();
            NDecorator decorator = new NDecorator();
            foreach (Control container in new Control[] { panel, group, decorator })
            {
                container.Controls.Add(new NLineControl());
                form.Controls.Add(container);
            }
            // Palettes are assigned first, so the change under test is a later Copy into a palette
            // already held, not an assignment.
            panel.Palette = new NUIPalette();
            group.Palette = new NUIPalette();
            decorator.Palette = new NUIPalette();

            panel.Palette.Copy(custom);
            group.Palette.Copy(custom);
            decorator.Palette.Copy(custom);
            foreach (Control container in new Control[] { panel, group, decorator })
                Assert.Equal(custom.ColorTable.Control, ((NLineControl)container.Controls[0]).Palette.ColorTable.Control);
        }

        [Fact]
        public void DraggedEdgesStickWithinTheStickDistanceOfOtherWindowsUnlessStickingIsOff()
        {
            NMdiChild child = children[0];
            // Two moves of 75 bring the window to y 190; its right edge stays at 40 + 180 = 220,
            // which is 20 short of children[1].Left at 240.
            FormTests.Mouse(At(child, 60, 8) + " mousedown 1 sleep 0.2 mousemove_relative 0 75 sleep 0.2 mousemove_relative 0 75 sleep 0.3 mouseup 1");
            Assert.Equal(new Point(40, 190), child.Location);

            // The right edge comes 5 pixels from the next window's left edge: it sticks there.
            FormTests.Mouse(At(child, 60, 8) + " sleep 0.6 mousedown 1 sleep 0.2 mousemove_relative 15 0 sleep 0.3 mouseup 1");
            Assert.Equal(children[1].Left, child.Right);

            // 20 pixels off is beyond the default distance; a larger one makes it stick.
            FormTests.Mouse(At(child, 60, 8) + " sleep 0.6 mousedown 1 sleep 0.2 mousemove_relative -- -20 0 sleep 0.3 mouseup 1");
            Assert.Equal(children[1].Left - 20, child.Right);
            // With a distance of 25, a 2-pixel move leaves the edge at 222, 18 from 240, so it
            // snaps.
            mdi.StickyOptions.StickDistance = 25;
            FormTests.Mouse(At(child, 60, 8) + " sleep 0.6 mousedown 1 sleep 0.2 mousemove_relative 2 0 sleep 0.3 mouseup 1");
            Assert.Equal(children[1].Left, child.Right);

            // With sticking off, 10 left lands at 230, even though 240 is within the stick
            // distance.
            mdi.StickyChildren = false;
            FormTests.Mouse(At(child, 60, 8) + " sleep 0.6 mousedown 1 sleep 0.2 mousemove_relative -- -10 0 sleep 0.3 mouseup 1");
            Assert.Equal(children[1].Left - 10, child.Right);
        }

        [Fact]
        public void AClickOnAChildsCaptionKeepsItsBoundsWithinTheStickDistance()
        {
            // 5 pixels from the next window's right edge and from the area's top: a move would stick there.
            NMdiChild child = children[2];
            child.Location = new Point(children[1].Right + 5, 5);
            Rectangle bounds = child.Bounds;
            FormTests.Mouse(At(child, 60, 8) + " click 1 sleep 0.6 click 1");
            Assert.Equal(bounds, child.Bounds);
        }

        [Fact]
        public void ApplyPaletteReachesEveryPaletteProviderInTheFormUnlessItInheritsNothing()
        {
            NLineControl line = new NLineControl();
            NTextBox own = new NTextBox { PaletteInheritance = PaletteInheritance.None };
            // A plain Panel sits between the form and the line control, so ApplyPalette must reach
            // through ordinary controls; own opts out with PaletteInheritance.None.
            Panel panel = new Panel { Dock = DockStyle.Bottom };
            panel.Controls.AddRange(new Control[] { line, own });
            form.Controls.Add(panel);

            NUIPalette palette = new NUIPalette { ColorScheme = ColorScheme.Custom };
            palette.ColorTable.Control = Color.FromArgb(10, 120, 30);
            palette.ColorTable.Caption = Color.FromArgb(200, 40, 40);
            NUIManager.ApplyPalette(form, palette);

            foreach (NMdiChild child in children)
            {
                Assert.Equal(palette.ColorTable.Caption, child.Palette.ColorTable.Caption);
                Assert.Equal(palette.ColorTable.Control, child.BackColor);
                Assert.Equal(palette.ColorTable.Control, ((NTextBox)child.Document.Client).Palette.ColorTable.Control);
            }
            Assert.Equal(palette.ColorTable.Control, line.Palette.ColorTable.Control);
            Assert.NotEqual(palette.ColorTable.Control, own.Palette.ColorTable.Control);
        }

        [Fact]
        public void AfterAMaximizeACascadeLeavesTheClientBackgroundOutsideTheChildren()
        {
            FormTests.Mouse(AtButton(children[2], WMAPI.HTMAXBUTTON) + " click 1");
            Assert.Equal(FormWindowState.Maximized, children[2].WindowState);
            mdi.LayoutMdi(MdiLayout.Cascade);
            FormTests.Pump(() => false, 300);

            MdiClient2 client = mdi.ClientControl;
            // The capture reads the screen, so the form must be unobscured; bitmap pixels then
            // share the client's coordinates, as the children's Bounds do.
            Rectangle bounds = client.RectangleToScreen(client.ClientRectangle);
            using (Bitmap screen = new Bitmap(bounds.Width, bounds.Height))
            {
                using (Graphics g = Graphics.FromImage(screen))
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                // Every fourth pixel each way that lies outside all children must be the client's
                // BackColor.
                for (int x = 0; x < screen.Width; x += 4)
                    for (int y = 0; y < screen.Height; y += 4)
                        if (!Array.Exists(children, c => c.Bounds.Contains(x, y)))
                            Assert.Equal(client.BackColor.ToArgb(), screen.GetPixel(x, y).ToArgb());
            }
        }

        [Fact]
        public void AMinimizedChildsRestoreButtonGivesBackItsNormalBounds()
        {
            NMdiChild child = children[0];
            Rectangle bounds = child.Bounds;
            // The child is minimized from code and the queue pumped, so activation has left it
            // before its button is clicked.
            child.WindowState = FormWindowState.Minimized;
            FormTests.Pump(() => false, 300);
            Assert.NotSame(child, mdi.ActiveChild);

            // The minimize button of a minimized window restores it.
            FormTests.Mouse(AtButton(child, WMAPI.HTMINBUTTON) + " click 1");
            Assert.Equal(FormWindowState.Normal, child.WindowState);
            Assert.Equal(bounds, child.Bounds);
        }
    }
}
