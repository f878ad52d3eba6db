/*
 * Tests an NNavigationPane with four bands on a shown form. It covers selecting bands by their
 * buttons, overflow of buttons into the pane's toolbar, the configure commands, and the options
 * dialog. Button clicks are made by calling Control's protected mouse handlers through reflection,
 * while the dialog test uses real input. At 200 by 400, all four buttons fit until a test shrinks
 * the pane or asks for fewer.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class NavigationPaneTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 500) };
        private readonly NNavigationPane pane = new NNavigationPane { Size = new Size(200, 400) };
        private readonly NNavigationPaneBand[] bands = new NNavigationPaneBand[4];

        public NavigationPaneTests()
        {
            string[] names = { "Mail", "Calendar", "Contacts", "Tasks" };
            for (int i = 0; i < bands.Length; i++)
            {
                bands[i] = new NNavigationPaneBand { Text = names[i] };
                pane.Controls.Add(bands[i]);
            }
            form.Controls.Add(pane);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static void Mouse(Control control, string method, Point pt)
        {
            // OnMouseMove, OnMouseDown and OnMouseUp are protected on Control, so they are looked
            // up by name with non-public instance binding and invoked with one left-button event
            // at pt.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
        }

        // Clicks a band's button where the button host shows it.
        private void ClickButton(NNavigationPaneBand band)
        {
            // The button's Bounds are in the button container's coordinates, so the events go to
            // pane.ButtonContainer at that centre, with the move first as a pointer would arrive.
            Rectangle r = band.bandButton.Bounds;
            Point pt = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
            foreach (string method in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                Mouse(pane.ButtonContainer, method, pt);
        }

        [Fact]
        public void ClickingABandButtonSelectsTheBandShowsItsContentAndRaisesSelectedBandChanged()
        {
            Assert.Same(bands[0], pane.ActiveBand);
            int changes = 0;
            pane.SelectedBandChanged += delegate { changes++; };

            ClickButton(bands[2]);

            Assert.Same(bands[2], pane.ActiveBand);
            Assert.Equal(2, pane.SelectedIndex);
            Assert.Equal(1, changes);
            Assert.True(bands[2].Visible);
            Assert.False(bands[0].Visible);
            Assert.Equal("Contacts", pane.CaptionItem.Text);
            Assert.Equal(pane.DisplayRectangle, bands[2].Bounds);

            // Clicking the selected band again changes nothing.
            ClickButton(bands[2]);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void BandsWhoseButtonsDoNotFitGoToThePaneToolbarWhereClickingOneSelectsIt()
        {
            // Room for the caption, the minimum client area and two buttons.
            pane.Height = pane.CaptionItem.Height + 2 + 32 + 6 + 32 + 2 * 32;
            Application.DoEvents();
            CommandToolbar toolbar = pane.ButtonContainer.commandToolbar;

            // The toolbar holds the configure command and the two bands that do not fit (last first).
            Assert.Equal(3, toolbar.CommandItems.Count);
            // Item 0 is the configure command, and the overflow bands follow from the last band
            // down, so band 3 comes before band 2; each item points at its band button through
            // m_Properties.Item.
            Assert.Same(bands[3].bandButton, toolbar.CommandItems[1].m_Properties.Item);
            Assert.Same(bands[2].bandButton, toolbar.CommandItems[2].m_Properties.Item);
            Assert.False(bands[1].bandButton.Bounds.Bottom > pane.ButtonContainer.ElementBounds.Bottom);

            // OnCommandClick is called directly with the item, as a click on it would; it selects
            // band 3 and checks that item.
            toolbar.OnCommandClick(new CommandEventArgs(toolbar.CommandItems[1]));
            Assert.Same(bands[3], pane.ActiveBand);
            Assert.True(toolbar.CommandItems[1].isChecked);
        }

        [Fact]
        public void ConfigureCommandsShowFewerAndMoreButtonsAndHideABand()
        {
            CommandToolbar toolbar = pane.ButtonContainer.commandToolbar;
            Assert.Equal(1, toolbar.CommandItems.Count);

            NCommand[] commands = pane.GetConfigureCommands();
            // commands[0] shows more buttons and is disabled while none are hidden; commands[1]
            // shows fewer, and after PerformLayout band 3 sits on the toolbar.
            Assert.False(commands[0].isEnabled);
            pane.OnConfigureCommandClicked(new CommandEventArgs(commands[1]));
            pane.PerformLayout();
            Assert.Equal(2, toolbar.CommandItems.Count);
            Assert.Same(bands[3].bandButton, toolbar.CommandItems[1].m_Properties.Item);

            // Fetched again after the change: show-more is now enabled, and using it brings band 3
            // back.
            commands = pane.GetConfigureCommands();
            Assert.True(commands[0].isEnabled);
            pane.OnConfigureCommandClicked(new CommandEventArgs(commands[0]));
            pane.PerformLayout();
            Assert.Equal(1, toolbar.CommandItems.Count);

            // Hiding the selected band selects the first visible one.
            pane.SelectedIndex = 1;
            // Band 1 was selected, so hiding it moves the selection to band 0 and hides band 1's
            // button too.
            bands[1].IsVisible = false;
            Assert.Same(bands[0], pane.ActiveBand);
            Assert.False(bands[1].bandButton.Visible);
        }

        [Fact]
        public void TheOptionsDialogFromTheConfigureButtonShowsEachBandsNameBesideItsCheckBox()
        {
            // Once the dialog is open, each row's text part shows something other than its back; Escape closes it.
            int named = -1;
            NavigationPaneEditor shown = null;
            Timer timer = EvaluationScreen.WhenShown<NavigationPaneEditor>(200, delegate(NavigationPaneEditor editor)
            {
                shown = editor;
                NListBox list = editor.m_ButtonsListBox;
                using (Bitmap bitmap = new Bitmap(list.Width, list.Height))
                {
                    list.DrawToBitmap(bitmap, new Rectangle(Point.Empty, list.Size));
                    named = 0;
                    foreach (NListBoxItem item in list.Items)
                    {
                        Rectangle r = item.ItemRect;
                        bool text = false;
                        // Rows 3 pixels in from each item's top and bottom, at columns 22 to 79
                        // from its left, are compared with the pixel 4 in from the item's right on
                        // the same row; any difference counts as a name drawn beside the check
                        // box.
                        for (int y = r.Y + 3; y < r.Bottom - 3; y++)
                            for (int x = r.X + 22; x < r.X + 80; x++)
                                text |= bitmap.GetPixel(x, y) != bitmap.GetPixel(r.Right - 4, y);
                        named += text ? 1 : 0;
                    }
                }
            });
            CommandToolbar toolbar = pane.ButtonContainer.commandToolbar;
            Rectangle bounds = toolbar.CommandItems[0].m_State.m_Bounds;
            Point at = toolbar.PointToScreen(new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
            // The click opens the configure button's menu, Up Up Return picks the entry that opens
            // the dialog, and Escape closes it; the drive ends once the callback has counted and
            // the dialog is hidden.
            ToolbarDragTests.Drive("mousemove " + at.X + " " + at.Y + " click 1 sleep 0.5 key Up Up Return sleep 1 key Escape mousemove 700 600", delegate { return named >= 0 && !shown.Visible; });
            timer.Dispose();
            shown.Dispose();
            Assert.Equal(bands.Length, named);
        }
    }
}
