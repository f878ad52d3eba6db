/*
 * These tests drive a popup notification through its show and hide cycle. Each test configures the
 * popup built in the field initializer, shows it, and then advances its timers by calling the
 * window's timer callback directly, without waiting for real time. It then checks bounds, opacity,
 * visibility and the order of the raised events. Because xUnit makes a new instance for every
 * test, each test starts with a fresh popup and an empty event log.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class PopupNotifyTests : IDisposable
    {
        // Timers here tick only through Tick below: the real ones are far off and no messages
        // are pumped.
        private readonly NPopupNotify popup = new NPopupNotify { AnimationSteps = 4, AnimationInterval = 1000, VisibleSpan = 60000 };
        /// <summary>
        /// Each event appends a word followed by a space, so a whole sequence can be checked at
        /// once, for example "displayed button0 closed ".
        /// </summary>
        private string events = "";

        public PopupNotifyTests()
        {
            popup.Displayed += delegate { events += "displayed "; };
            popup.Closed += delegate { events += "closed "; };
            // The clicked caption button's Id goes into the log, so the tests can tell which
            // button fired.
            popup.CaptionButtonClick += delegate(object sender, NUIItemEventArgs e) { events += "button" + ((NCaptionButtonItem)e.Item).Id + " "; };
            // The cursor starts at the screen origin so it lies outside the popup, and hover does
            // not hold the popup open unless a test moves the cursor there.
            Cursor.Position = Point.Empty;
        }

        public void Dispose()
        {
            popup.Dispose();
        }

        private NPopupNotifyWindow Window
        {
            get { return popup.PopupWindow; }
        }

        // A tick of the window's timer of this code (0 show step, 1 hide step, 2 display time).
        private void Tick(int code)
        {
            // The non-public constructor builds a timer that carries the code. OnTimerTick chooses
            // the show step, hide step or display timeout from that code. The timer is disposed
            // right after the single tick.
            ConstructorInfo ctor = typeof(NTimer).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(INTimerCallBack), typeof(int), typeof(object) }, null);
            using (NTimer timer = (NTimer)ctor.Invoke(new object[] { Window, code, null }))
                ((INTimerCallBack)Window).OnTimerTick(timer, EventArgs.Empty);
        }

        // The corner above the task bar (here: the bottom right of the screen).
        private static Rectangle Corner(Size size)
        {
            Rectangle screen = SystemInformation.VirtualScreen;
            // As an example, with a 1024-pixel-wide screen, a task bar top of 738 and size
            // 200x120, this gives (823, 617, 200, 120).
            return new Rectangle(screen.Right - size.Width - 1, NShell32.GetTaskBarBounds().Top - size.Height - 1, size.Width, size.Height);
        }

        [Fact]
        public void ShowOpensTheWindowAtTheScreenCornerAndItsCloseButtonClosesItRaisingTheEvents()
        {
            popup.PredefinedStyle = PredefinedPopupStyle.Office2003;
            popup.Animation = PopupAnimation.None;
            // Without auto-hide it stays past its display time.
            popup.AutoHide = false;
            popup.VisibleSpan = 100;
            popup.Show();
            // Waiting well past the 100 ms display time must leave the window visible.
            Assert.False(FormTests.Pump(() => !Window.Visible, 600));
            Assert.Equal(Corner(new Size(200, 120)), Window.Bounds);
            Assert.Equal("displayed ", events);

            // The close button is the caption's second child, at its right end.
            NCaptionButtonItem close = (NCaptionButtonItem)popup.Caption.GetChildAt(1);
            Assert.True(close.Visible);
            Assert.False(popup.Caption.GetChildAt(2).Visible);
            Rectangle r = close.Bounds;
            Point pt = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            // Move, down and up at the button's centre go through Control's protected handlers.
            // The click therefore passes through the window's own hit testing without real input.
            foreach (string method in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Window, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
            Assert.False(Window.Visible);
            Assert.Equal("displayed button0 closed ", events);
        }

        [Fact]
        public void WithoutAutoHideAPopupWhoseShowAnimationADragEndsStays()
        {
            popup.AutoHide = false;
            popup.VisibleSpan = 100;
            popup.Animation = PopupAnimation.Slide;
            popup.AnimationInterval = 10;
            popup.Show();
            // The drag's start (WM_ENTERSIZEMOVE) ends the animation; the mouse is off the popup.
            Cursor.Position = new Point(300, 300);
            NUser32.SendMessage(Window.Handle, 0x0231, IntPtr.Zero, IntPtr.Zero);
            Assert.False(FormTests.Pump(() => !Window.Visible, 600));
        }

        [Fact]
        public void SlideAndFadeAnimateStepByStepThenTheDisplayTimeoutHidesTheWindowTheSameWay()
        {
            popup.Animation = PopupAnimation.Slide | PopupAnimation.Fade;
            popup.Opacity = 200;
            popup.Show();
            Rectangle target = Corner(new Size(200, 120));

            // It rises out of the task bar's edge with rising opacity.
            Assert.Equal(new Rectangle(target.X, target.Bottom, 200, 0), Window.Bounds);
            Tick(0);
            // With 4 steps, each show tick adds 120/4 = 30 pixels of height and 200/4 = 50 of
            // opacity, while the bottom edge stays fixed.
            Assert.Equal(new Rectangle(target.X, target.Bottom - 30, 200, 30), Window.Bounds);
            Assert.Equal(50, Window.LayeredOpacity);
            Assert.Equal("", events);
            Tick(0);
            Tick(0);
            Tick(0);
            Assert.Equal(target, Window.Bounds);
            Assert.Equal(200, Window.LayeredOpacity);
            // Displayed is raised only after the last show step, not when Show is called.
            Assert.Equal("displayed ", events);

            // The display time is up: it sinks and fades away, then closes.
            Tick(2);
            Tick(1);
            Assert.Equal(new Rectangle(target.X, target.Y + 30, 200, 90), Window.Bounds);
            Assert.Equal(150, Window.LayeredOpacity);
            Tick(1);
            Tick(1);
            Assert.True(Window.Visible);
            Tick(1);
            // Only the fourth hide tick, where the height would reach 0, hides the window and
            // raises Closed.
            Assert.False(Window.Visible);
            Assert.Equal("displayed closed ", events);
        }

        [Fact]
        public void PlacementFollowsPreferredBoundsThenTheLastBoundsAndAMouseOverKeepsThePopup()
        {
            popup.Animation = PopupAnimation.None;
            popup.PreferredBounds = new Rectangle(40, 50, 220, 100);
            popup.Show();
            Assert.Equal(new Rectangle(40, 50, 220, 100), Window.Bounds);

            // While the mouse is over it, the display time does not hide it.
            Cursor.Position = new Point(100, 90);
            // (100, 90) lies inside the bounds (40..260, 50..150), so the timeout leaves the popup
            // open. With Animation None, the same tick hides it at once once the cursor is away.
            Tick(2);
            Assert.True(Window.Visible);
            Cursor.Position = Point.Empty;
            Tick(2);
            Assert.False(Window.Visible);

            // The last bounds are kept; without keeping them it goes to the corner at its size.
            popup.Show();
            Assert.Equal(new Point(40, 50), Window.Location);
            popup.Show();
            popup.PreserveLastBounds = false;
            // With an empty location, only the size of PreferredBounds is used, and the window
            // goes to the corner.
            popup.PreferredBounds = new Rectangle(Point.Empty, new Size(220, 100));
            popup.Show();
            Assert.Equal(Corner(new Size(220, 100)), Window.Bounds);
        }

        [Fact]
        public void StylesGiveTheirSizeAndAShapedPopupIsCutToItsShape()
        {
            popup.PredefinedStyle = PredefinedPopupStyle.Messenger;
            // The Messenger style sets the size to 200x150, even before the popup is shown.
            Assert.Equal(new Size(200, 150), Window.GetSize());

            Bitmap shape = new Bitmap(60, 40);
            using (Graphics g = Graphics.FromImage(shape))
            {
                g.Clear(Color.Magenta);
                // Only the blue 30x20 block at (10, 5) stays opaque. So (15, 10) falls inside the
                // region and (5, 10), which is magenta, falls outside it.
                g.FillRectangle(Brushes.Blue, 10, 5, 30, 20);
            }
            popup.PredefinedStyle = PredefinedPopupStyle.Shaped;
            popup.Shape = shape;
            popup.ShapeTransparentColor = Color.Magenta;
            // For a shaped popup, the caption takes exactly the bounds given here.
            popup.CaptionBounds = new Rectangle(10, 5, 30, 8);
            popup.Animation = PopupAnimation.None;
            popup.Show();
            Assert.Equal(new Size(60, 40), Window.Size);
            Assert.True(Window.Region.IsVisible(15, 10));
            Assert.False(Window.Region.IsVisible(5, 10));
            Assert.Equal(new Rectangle(10, 5, 30, 8), popup.Caption.Bounds);
        }
    }
}
