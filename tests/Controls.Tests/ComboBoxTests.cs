using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;
using Xunit;

namespace Controls.Tests
{
    public class ComboBoxTests : IDisposable
    {
        private const int WM_MOUSEMOVE = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202;
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };
        private readonly NComboBox combo = new NComboBox { Location = new Point(10, 10), Size = new Size(150, 22) };

        public ComboBoxTests()
        {
            form.Controls.Add(combo);
        }

        public void Dispose()
        {
            form.Dispose();
        }

        private static int At(Point pt)
        {
            return (pt.Y << 16) | pt.X;
        }

        /// <summary>
        /// Presses the arrow; the drop-down's loop runs until the list closes, so act runs on timer
        /// ticks inside it until it returns true (and the loop is left if act does not close the list).
        /// </summary>
        private void DropDown(Func<NListBox, bool> act)
        {
            Rectangle arrow = combo.GetArrowRect();
            Exception failure = null;
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                bool done = true;
                try { done = act(combo.m_List); }
                catch (Exception e) { failure = e; }
                if (done)
                {
                    timer.Stop();
                    combo.ExitLoop();
                }
            };
            timer.Start();
            NUser32.SendMessage(combo.Handle, WM_LBUTTONDOWN, 1, At(new Point(arrow.X + 2, arrow.Y + 2)));
            timer.Dispose();
            if (failure != null)
                throw failure;
        }

        [Fact]
        public void ComboDropsDownItsListAndTakesTheChosenItem()
        {
            foreach (string text in new[] { "One", "Two", "Three" })
                combo.Items.Add(new NListBoxItem(text));
            combo.SelectedIndex = 0;
            int changes = 0;
            combo.SelectedIndexChanged += delegate { changes++; };
            form.Show();
            Application.DoEvents();

            DropDown(list =>
            {
                Assert.True(combo.Dropped);
                Assert.True(list.Visible);
                Point below = combo.PointToScreen(new Point(0, combo.Height));
                Assert.Equal(below.Y, list.Parent.Top);
                Assert.True(list.ClientSize.Height >= 3 * list.ItemHeight);
                // The item under the mouse is selected, and the button's release takes it.
                Point third = list.GetItemRectangle(2).Location + new Size(5, 5);
                NUser32.SendMessage(list.Handle, WM_MOUSEMOVE, 0, At(third));
                NUser32.SendMessage(list.Handle, WM_LBUTTONUP, 0, At(third));
                return true;
            });

            Assert.False(combo.Dropped);
            Assert.Equal(2, combo.SelectedIndex);
            Assert.Equal("Three", combo.Text);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void ComboWithoutItemsDoesNotDropAndAnIndexOutOfRangeClearsTheSelection()
        {
            form.Show();
            Application.DoEvents();
            // No loop is entered, so the press returns at once.
            DropDown(list => { throw new InvalidOperationException("dropped"); });
            Assert.False(combo.Dropped || combo.LoopActive);

            combo.Items.Add(new NListBoxItem("One"));
            combo.SelectedIndex = 0;
            combo.SelectedIndex = 5;
            Assert.Equal(-1, combo.SelectedIndex);
        }

        [Fact]
        public void ClickOnTheOpenListsScrollArrowScrollsItAndLeavesItOpen()
        {
            for (int i = 0; i < 30; i++)
                combo.Items.Add(new NListBoxItem("Item " + i));
            form.Show();
            FormTests.Pump(() => false, 300);

            // Under Mono the list's scroll bar is a child window of the list; a real click on its
            // down arrow (bottom right) goes to that window.
            Process click = null;
            int top = -1, ticks = 0;
            DropDown(list =>
            {
                if (click == null)
                {
                    // The release of the press that opened the list ends the combo's capture.
                    NUser32.SendMessage(combo.Handle, WM_LBUTTONUP, 0, 0);
                    Point arrow = list.PointToScreen(new Point(list.ClientSize.Width - 6, list.ClientSize.Height - 6));
                    click = Process.Start(new ProcessStartInfo("xdotool", "mousemove " + arrow.X + " " + arrow.Y + " click 1") { UseShellExecute = false });
                }
                // A few ticks more after xdotool is done, so the press and release are taken.
                if (!click.HasExited || Control.MouseButtons != MouseButtons.None || ++ticks < 3)
                    return false;
                top = list.TopIndex;
                return true;
            });
            FormTests.Pump(() => click.HasExited && Control.MouseButtons == MouseButtons.None, 3000);
            Assert.True(top > 0, "the list closed or did not scroll");
        }
    }
}
