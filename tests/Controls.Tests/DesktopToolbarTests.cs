using System.Drawing;
using System.Windows.Forms;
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
                Assert.Equal(new Rectangle(screen.Right - 120, screen.Top, 120, screen.Height), toolbar.Bounds);
                Assert.False(toolbar.SystemMenu);

                // Another edge: the thickness is kept, across the top of the screen.
                DockStyle changing = DockStyle.None;
                toolbar.DockEdgeChanging += delegate(object sender, DockEdgeChangingEventArgs e) { changing = e.NewDockEdge; };
                toolbar.Dock = DockStyle.Top;
                Assert.Equal(DockStyle.Top, changing);
                Assert.Equal(new Rectangle(screen.Left, screen.Top, screen.Width, 120), toolbar.Bounds);

                // Floating: centred at its default size, no longer an application bar.
                toolbar.Dock = DockStyle.None;
                Assert.True(toolbar.IsFloating);
                Assert.False(toolbar.IsDocked);
                Assert.Equal(new Size(400, 400), toolbar.Size);
                Assert.Throws<System.ArgumentException>(() => toolbar.Dock = DockStyle.Fill);
            }
        }
    }
}
