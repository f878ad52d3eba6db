/*
 * Builds a form holding a tab control with three pages in the constructor. The tests then check
 * selection by clicking a tab, the tab colours, and what happens when a page is removed or an
 * unknown selection is requested. ClickTab reaches the internal tab strip and its tab bounds and
 * calls the protected OnMouseDown at a tab's centre. The selections counter counts
 * SelectedTabChanged events for each test.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class TabControlTests : System.IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };
        private readonly NTabControl tabs = new NTabControl { Size = new Size(300, 200) };
        private readonly NTabPage[] pages = { new NTabPage { Text = "One" }, new NTabPage { Text = "Two" }, new NTabPage { Text = "Three" } };
        private int selections;

        public TabControlTests()
        {
            form.Controls.Add(tabs);
            foreach (NTabPage page in pages)
                tabs.TabPages.Add(page);
            form.Show();
            Application.DoEvents();
            // Subscribed only after the pages are added and the form is shown, so the first page's
            // initial selection is not counted.
            tabs.SelectedTabChanged += delegate { selections++; };
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private void ClickTab(int index)
        {
            NTabStrip strip = tabs.tabHost.m_TabStrip;
            Rectangle bounds = strip.m_Tabs[index].m_Bounds;
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            // OnMouseDown is protected, so it is fetched by reflection from Control; invoking it
            // on the strip still dispatches to the strip's override.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(strip, new object[] { e });
        }

        [Fact]
        public void PagesAreDrawnAsTabsAndClickingATabShowsItsPage()
        {
            NUIPalette palette = new NUIPalette();
            palette.ColorTable.Control = Color.FromArgb(120, 160, 200);
            tabs.ApplyPalette(palette);
            Assert.Equal(3, tabs.TabPages.Count);
            Assert.Same(pages[0], tabs.SelectedTab);
            Assert.True(pages[0].Visible);

            ClickTab(1);
            Application.DoEvents();

            Assert.Equal(1, selections);
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.True(pages[1].Visible);
            Assert.False(pages[0].Visible);

            // The selected tab in the palette's control colour, the others a shade darker.
            NTabStrip strip = tabs.tabHost.m_TabStrip;
            using (Bitmap bitmap = new Bitmap(strip.Width, strip.Height))
            {
                strip.DrawToBitmap(bitmap, new Rectangle(Point.Empty, strip.Size));
                Rectangle selected = strip.m_Tabs[1].m_Bounds, other = strip.m_Tabs[2].m_Bounds;
                Assert.Equal(palette.ColorTable.Control.ToArgb(), bitmap.GetPixel(selected.X + 1, 6).ToArgb());
                Assert.Equal(NColorHelper.IncreaseBrightness(palette.ColorTable.Control, -12).ToArgb(), bitmap.GetPixel(other.X + 2, 6).ToArgb());
            }
        }

        [Fact]
        public void RemovingTheSelectedPageSelectsTheFirstAndUnknownSelectionsAreIgnored()
        {
            tabs.SelectedIndex = 2;
            // Removing the selected third page moves the selection to the first page; together
            // with the change above, this brings selections to 2.
            tabs.Controls.Remove(pages[2]);
            Assert.Same(pages[0], tabs.SelectedTab);
            Assert.True(pages[0].Visible);
            Assert.Equal(2, tabs.TabPages.Count);

            // Index 5 is beyond the two remaining pages and pages[2] is no longer in the control,
            // so both requests are ignored and raise no event.
            tabs.SelectedIndex = 5;
            tabs.SelectedTab = pages[2];
            Assert.Same(pages[0], tabs.SelectedTab);
            Assert.Equal(2, selections);

            // Only tab pages are accepted as child controls, and a plain Panel is refused.
            Assert.Throws<System.ArgumentException>(() => tabs.Controls.Add(new Panel()));
        }
    }
}
