/*
 * Drags a docking toolbar by its gripper with real mouse input from xdotool, checking where it
 * docks or floats and that a later click still acts. Each test builds a form with an
 * NCommandBarsManager and one toolbar holding a single command, and shows it. Each test then runs
 * xdotool scripts through Drive, which pumps the form's messages while the input plays so the drag
 * is handled live. A subclass reruns every test with a window manager running on the display.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    // A toolbar dragged by its gripper with real input (xdotool on the test's X display).
    public class ToolbarDragTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };
        private readonly NCommandBarsManager manager;
        private readonly NDockingToolbar toolbar;

        public ToolbarDragTests()
        {
            // The manager is tied to the form before the toolbar is built on it and added to its
            // Toolbars.
            manager = new NCommandBarsManager(form);
            toolbar = new NDockingToolbar(manager) { Text = "Standard" };
            NCommand command = new NCommand();
            command.Properties.Text = "New";
            toolbar.Commands.Add(command);
            manager.Toolbars.Add(toolbar);
            form.Show();
            Application.DoEvents();
        }

        // The manager (a component of the form) takes the floating window with it.
        public void Dispose()
        {
            manager.Dispose();
            form.Dispose();
        }

        // Runs the input and pumps until the toolbar is where it should be (or 10 seconds pass).
        internal static void Drive(string xdotool, Func<bool> done)
        {
            // UseShellExecute off starts xdotool directly, with the script as its arguments.
            using (Process input = Process.Start(new ProcessStartInfo("xdotool", xdotool) { UseShellExecute = false }))
            {
                Stopwatch watch = Stopwatch.StartNew();
                // Stops only when the condition holds and the script has finished, so later steps
                // such as a release are not cut off; after 10 s it gives up and leaves the failure
                // to the caller's assertions.
                while (!(done() && input.HasExited) && watch.ElapsedMilliseconds < 10000)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                // A script still running after the timeout is killed so it sends no more input.
                if (!input.HasExited)
                    input.Kill();
            }
        }

        [Fact]
        public void ADraggedToolbarDocksAtTheDockUnderTheMouseAndFloatsAwayFromThem()
        {
            // Presses 3 px in from the toolbar's left edge at half its height, on the gripper.
            Point gripper = toolbar.PointToScreen(new Point(3, toolbar.Height / 2));
            Point left = form.PointToScreen(new Point(4, 200));
            // The button stays down throughout: the toolbar goes first to a point 50 px above and
            // 2 px right of the target, then onto the form's left edge at client (4, 200).
            Drive("mousemove " + gripper.X + " " + gripper.Y + " sleep 0.3 mousedown 1 sleep 0.3 mousemove " + (left.X + 2) + " " + (left.Y - 50) + " sleep 0.3 mousemove " + left.X + " " + left.Y,
                delegate { return toolbar.Dock == DockStyle.Left; });
            Assert.Same(manager.GetDock(DockStyle.Left), toolbar.Parent);
            // Docked at the left, the toolbar is laid out vertically.
            Assert.True(toolbar.Height > toolbar.Width);

            // Still holding the button, moves to screen (700, 500), well outside the 400 × 300
            // form at the screen's corner, so the toolbar floats in a ToolbarHostForm there.
            Drive("mousemove 550 400 sleep 0.3 mousemove 700 500", delegate { return toolbar.Parent is ToolbarHostForm && toolbar.Parent.Bounds.Contains(700, 500); });
            ToolbarHostForm floating = Assert.IsType<ToolbarHostForm>(toolbar.Parent);
            Assert.True(floating.Visible);
            Assert.True(floating.Bounds.Contains(700, 500));
            // The top dock holds no toolbar now, so it has no height.
            Assert.Equal(0, manager.GetDock(DockStyle.Top).Height);

            Point top = form.PointToScreen(new Point(100, 2));
            // Releases on the form's top edge and moves away; the condition also waits until no
            // button is down, so the release has been taken.
            Drive("mousemove " + top.X + " " + top.Y + " sleep 0.3 mouseup 1 mousemove 700 600", delegate { return toolbar.Dock == DockStyle.Top && Control.MouseButtons == MouseButtons.None; });
            Assert.Same(manager.GetDock(DockStyle.Top), toolbar.Parent);
        }

        [Fact]
        public void TheClickAfterADragIntoAnotherDockActs()
        {
            bool clicked = false;
            Button button = new Button { Location = new Point(200, 150) };
            // The button in the form's middle records whether its Click was raised.
            button.Click += delegate { clicked = true; };
            form.Controls.Add(button);
            Point gripper = toolbar.PointToScreen(new Point(3, toolbar.Height / 2));
            Point left = form.PointToScreen(new Point(4, 200));
            // The same drag to the left dock, this time released there.
            Drive("mousemove " + gripper.X + " " + gripper.Y + " sleep 0.3 mousedown 1 sleep 0.3 mousemove " + (left.X + 2) + " " + (left.Y - 50) + " sleep 0.3 mousemove " + left.X + " " + left.Y + " sleep 0.3 mouseup 1",
                delegate { return toolbar.Dock == DockStyle.Left && Control.MouseButtons == MouseButtons.None; });

            Point center = button.PointToScreen(new Point(button.Width / 2, button.Height / 2));
            // The click after the drop must reach the button, and the button must be up again.
            Drive("mousemove " + center.X + " " + center.Y + " sleep 0.3 click 1", delegate { return clicked && Control.MouseButtons == MouseButtons.None; });
            Assert.True(clicked);
        }
    }

    // The same drag with a window manager on the display, which maps the floating window later.
    public class ToolbarDragUnderAWindowManagerTests : ToolbarDragTests, IClassFixture<WindowManager>
    {
        // The drag starts once the window manager has framed and activated the form.
        public ToolbarDragUnderAWindowManagerTests()
        {
            // The base constructor has already shown the form; an empty script lets Drive pump for
            // up to 10 s until some form is active.
            Drive("sleep 0", delegate { return Form.ActiveForm != null; });
        }
    }
}
