/*
 * Exercises NListBox mostly through messages sent straight to its window handle. Click sends a
 * button-down or double-click followed by a button-up, with the point packed into one int, and
 * Middle picks an item's centre. ShowList builds a four-item list with check boxes on a shared 400
 * by 300 form. Its items are built with indexes 0 to 3, and only 0 to 2 have an image in the
 * class's image list. Dispose frees the form and the image list after each test.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;
using Xunit;

namespace Controls.Tests
{
    public class ListBoxTests : IDisposable
    {
        /// <summary>
        /// Win32 message ids for a key press and for left-button down, up and double click. They
        /// are sent with SendMessage, so no real mouse is needed.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100, WM_LBUTTONDOWN = 0x0201, WM_LBUTTONUP = 0x0202, WM_LBUTTONDBLCLK = 0x0203;
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };
        private readonly ImageList images = new ImageList();

        public ListBoxTests()
        {
            // Three solid 16 by 16 squares become images 0, 1 and 2.
            foreach (Color color in new[] { Color.Red, Color.Green, Color.Blue })
            {
                Bitmap bitmap = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                images.Images.Add(bitmap);
            }
        }

        public void Dispose()
        {
            form.Dispose();
            images.Dispose();
        }

        /// <summary>
        /// Each call adds a new list to the same form, so each test calls it once.
        /// </summary>
        private NListBox ShowList(SelectionMode mode, CheckStyle style)
        {
            NListBox list = new NListBox { Location = new Point(10, 10), Size = new Size(160, 120), ImageList = images, CheckBoxes = true, CheckStyle = style, SelectionMode = mode };
            string[] names = { "Red", "Green", "Blue", "None" };
            for (int i = 0; i < names.Length; i++)
                list.Items.Add(new NListBoxItem(i, names[i]));
            form.Controls.Add(list);
            form.Show();
            Application.DoEvents();
            return list;
        }

        private static void Click(Control control, Point pt, bool twice = false)
        {
            // Mouse messages carry the point with y in the high 16 bits and x in the low 16. For
            // example, (80, 30) packs to 30 × 65536 + 80 = 1966160.
            int at = (pt.Y << 16) | pt.X;
            // SendMessage runs the list's handler before returning, and the button-up follows so
            // the list sees a whole click. DoEvents then handles anything that was queued
            // meanwhile.
            NUser32.SendMessage(control.Handle, twice ? WM_LBUTTONDBLCLK : WM_LBUTTONDOWN, 1, at);
            NUser32.SendMessage(control.Handle, WM_LBUTTONUP, 0, at);
            Application.DoEvents();
        }

        private static Point Middle(Rectangle r)
        {
            return new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
        }

        [Fact]
        public void ListSelectsAndChecksItemsByMouseAndKeysAndImageIndexListListsTheImages()
        {
            NListBox list = ShowList(SelectionMode.One, CheckStyle.Standard);
            NListBoxItem[] changed = new NListBoxItem[1];
            // The handler stores the item it was given in a one-slot array, which is read after
            // the click.
            list.CheckedChanged += delegate(object sender, NListBoxItemCheckEventArgs e) { changed[0] = e.Item; };

            // Each item is drawn with its image.
            Assert.NotNull(list.GetImage(list.Items[2]));
            // Item 3 was built with index 3, past the three images, so it has no image.
            Assert.Null(list.GetImage(list.Items[3]));

            // A click in the item's middle lands off the check box: it selects item 1 and leaves
            // it unchecked.
            Click(list, Middle(list.GetItemRectangle(1)));
            Assert.Equal(1, list.SelectedIndex);
            Assert.False(list.Items[1].Checked);

            NUser32.SendMessage(list.Handle, WM_KEYDOWN, (int)Keys.Down, 0);
            Application.DoEvents();
            Assert.Equal(2, list.SelectedIndex);

            // A single click inside the check rectangle checks item 0 and raises CheckedChanged
            // with that item. Item 0 is then the only checked item.
            Click(list, Middle(list.GetCheckRect(list.Items[0])));
            Assert.True(list.Items[0].Checked);
            Assert.Same(list.Items[0], changed[0]);
            Assert.Equal(new object[] { list.Items[0] }, list.CheckedItems);

            // The image-index list: "(None)", then one row per image of the list's image list.
            NImageIndexListBox imageIndexes = new NImageIndexListBox(list) { Location = new Point(200, 10) };
            form.Controls.Add(imageIndexes);
            Application.DoEvents();
            // The list has four rows: "(None)" first, then rows 1 to 3 with image indexes 0 to 2.
            // It uses the very ImageList of the list it was built from.
            Assert.Equal(4, imageIndexes.Items.Count);
            Assert.Equal("(None)", imageIndexes.Items[0].Text);
            Assert.Null(imageIndexes.GetImage(imageIndexes.Items[0]));
            Assert.Equal(Enumerable.Range(0, 3), Enumerable.Range(1, 3).Select(i => imageIndexes.Items[i].ImageIndex));
            Assert.Same(images, imageIndexes.ImageList);
        }

        [Fact]
        public void SelectionModeDecidesWhetherAClickAddsToTheSelection()
        {
            NListBox list = ShowList(SelectionMode.MultiSimple, CheckStyle.Standard);
            Click(list, Middle(list.GetItemRectangle(0)));
            Click(list, Middle(list.GetItemRectangle(2)));
            // In MultiSimple mode each click toggles that item's selection. Items 0 and 2 are both
            // selected, and a second click on 0 drops it.
            Assert.Equal(new[] { 0, 2 }, list.SelectedIndices.Cast<int>());
            Click(list, Middle(list.GetItemRectangle(0)));
            Assert.Equal(new[] { 2 }, list.SelectedIndices.Cast<int>());

            list.SelectionMode = SelectionMode.One;
            Application.DoEvents();
            Click(list, Middle(list.GetItemRectangle(1)));
            Click(list, Middle(list.GetItemRectangle(3)));
            // In single selection a click replaces the selection, leaving only the last item
            // clicked.
            Assert.Equal(new[] { 3 }, list.SelectedIndices.Cast<int>());
        }

        [Fact]
        public void PlainObjectsAddedToTheItemsBecomeListItems()
        {
            NListBox list = ShowList(SelectionMode.One, CheckStyle.Standard);
            list.Items.AddRange(new object[] { "Cyan", "Magenta" });
            list.Items.Insert(0, "White");
            // Strings added through AddRange and Insert are wrapped as items whose Text is the
            // string. Inserting at 0 shifts the four built items down by one.
            Assert.Equal(new[] { "White", "Red", "Green", "Blue", "None", "Cyan", "Magenta" }, Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Text));
        }

        [Fact]
        public void ChecksToggleOnTheBoxOnDoubleClickOrOnClickAndRadioChecksOnlyOne()
        {
            NListBox list = ShowList(SelectionMode.One, CheckStyle.Standard);

            // A click beside the box does not check; a double click anywhere on the item does.
            Click(list, new Point(list.GetCheckRect(list.Items[1]).Right + 60, Middle(list.GetItemRectangle(1)).Y));
            Assert.False(list.Items[1].Checked);
            Click(list, Middle(list.GetItemRectangle(1)), true);
            Assert.True(list.Items[1].Checked);

            // With CheckOnClick set, a single click on the item toggles its check, so item 1,
            // checked by the double click, is unchecked again.
            list.CheckOnClick = true;
            Click(list, Middle(list.GetItemRectangle(1)));
            Assert.False(list.Items[1].Checked);

            // The handler may refuse the change.
            NListBoxItemCheckedEventHandler refuse = delegate(object sender, NListBoxItemCheckEventArgs e) { e.Checked = false; };
            // Setting e.Checked to false in the handler overrides the toggle. The handler is
            // removed afterwards so the radio part runs without it.
            list.CheckedChanged += refuse;
            Click(list, Middle(list.GetItemRectangle(2)));
            Assert.False(list.Items[2].Checked);
            list.CheckedChanged -= refuse;

            // Radio checks: checking one unchecks the others, clicking the checked one keeps it.
            list.CheckStyle = CheckStyle.Radio;
            Click(list, Middle(list.GetItemRectangle(0)));
            Click(list, Middle(list.GetItemRectangle(2)));
            Click(list, Middle(list.GetItemRectangle(2)));
            Assert.Equal(new[] { false, false, true, false }, list.Items.Cast<NListBoxItem>().Select(i => i.Checked));
        }
    }
}
