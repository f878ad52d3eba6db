/*
 * Tests the specialised lists: colour, font, drag-select, command and command-context list boxes,
 * plus two font combo boxes. Show sizes any control to 180 by 120, adds it to the shared 400 by
 * 300 form, shows the form and pumps once. It returns the control typed as passed, so a test can
 * keep using its members. Most checks go through properties and direct messages; the last test
 * uses real mouse input through FormTests.Mouse.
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
    public class ListTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        private T Show<T>(T control) where T : Control
        {
            control.Size = new Size(180, 120);
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void ColorListListsColoursAndSelectsByColourWithItsSwatch()
        {
            // PopulateKnownColors adds one item per KnownColor value, so the count matches the
            // enum's length.
            NColorListBox list = Show(new NColorListBox { ColumnOnLeft = true });
            list.PopulateKnownColors();
            Assert.Equal(Enum.GetValues(typeof(KnownColor)).Length, list.Items.Count);

            list.Color = Color.Red;
            Assert.Equal("Red", list.Items[list.SelectedIndex].Text);
            Assert.Equal(Color.Red, list.Color);
            // Scrolling the selected row to the top keeps it visible when the list is drawn into
            // the bitmap.
            list.TopIndex = list.SelectedIndex;
            Application.DoEvents();
            using (Bitmap bitmap = new Bitmap(list.Width, list.Height))
            {
                list.DrawToBitmap(bitmap, new Rectangle(Point.Empty, list.Size));
                Rectangle item = list.GetItemRectangle(list.SelectedIndex);
                // The check scans the first 20 columns of the selected row at its middle line, the
                // swatch's side with ColumnOnLeft set. At least one pixel there must be exact red.
                Assert.Contains(Enumerable.Range(item.Left, 20), x => bitmap.GetPixel(x, item.Top + item.Height / 2).ToArgb() == Color.Red.ToArgb());
            }
        }

        [Fact]
        public void FontListAndFontComboBoxesListTheInstalledFontsAndSelectOne()
        {
            // One item a family name, though Mono lists a family once for each of its faces.
            string[] families = FontFamily.Families.Select(f => f.Name).Distinct().ToArray();
            NFontListBox list = Show(new NFontListBox());
            list.Initialize();
            // Both sequences are sorted before comparing, so only the set of names matters, not
            // the list's own order.
            Assert.Equal(families.OrderBy(n => n), Enumerable.Range(0, list.Items.Count).Select(i => list.Items[i].Text).OrderBy(n => n));
            list.SelectedIndex = 1;
            Assert.Contains(list.Text, families);

            NFontComboBox combo = Show(new NFontComboBox());
            // The combo fills itself with no Initialize call and holds one item per distinct
            // family name.
            Assert.Equal(families.Length, combo.Items.Count);
            combo.SelectedIndex = 0;
            Assert.Contains(combo.Text, families);

            SortedFontComboBox sorted = Show(new SortedFontComboBox(new NComboBoxCommand()));
            string[] names = Enumerable.Range(0, sorted.Items.Count).Select(i => sorted.Items[i].ToString()).ToArray();
            // Comparing the names with a copy sorted by the current culture shows that the sorted
            // combo keeps its items in that order.
            Assert.Equal(names.OrderBy(n => n, StringComparer.CurrentCulture), names);
            sorted.SelectedIndex = 2;
            Assert.Equal(names[2], sorted.Text);
        }

        [Fact]
        public void DragSelectListSelectsFromTheFirstItemToTheOneUnderTheMouse()
        {
            DragSelectListBox list = Show(new DragSelectListBox());
            foreach (string text in new[] { "a", "b", "c", "d", "e" })
                list.Items.Add(text);
            Rectangle third = list.GetItemRectangle(2);

            // The point is packed with y in the high 16 bits and x 5 in the low bits. If third.Top
            // were 34, that gives (36 << 16) | 5 = 2359301. No button message is sent, yet the
            // selection extends to the item under the point.
            NUser32.SendMessage(list.Handle, 0x0200, IntPtr.Zero, new IntPtr(((third.Top + 2) << 16) | 5));
            Assert.Equal(new[] { 0, 1, 2 }, list.SelectedIndices.Cast<int>().ToArray());
            Rectangle first = list.GetItemRectangle(0);
            // Moving back over the first item shrinks the selection to that item, so the range is
            // rebuilt from item 0 on each move.
            NUser32.SendMessage(list.Handle, 0x0200, IntPtr.Zero, new IntPtr(((first.Top + 2) << 16) | 5));
            Assert.Equal(new[] { 0 }, list.SelectedIndices.Cast<int>().ToArray());
        }

        [Fact]
        public void CommandListsListTheirCommandsAndSelectOne()
        {
            NCommandListBox commands = Show(new NCommandListBox());
            foreach (string text in new[] { "New", "Open" })
            {
                NCommand command = new NCommand();
                command.Properties.Text = text;
                command.Properties.BeginGroup = text == "Open";
                // Each item wraps its command, which comes back through TagObject.
                commands.Items.Add(new NListBoxItem(command) { Text = text });
            }
            commands.SelectedIndex = 1;
            Assert.Equal("Open", ((NCommand)commands.Items[commands.SelectedIndex].TagObject).Properties.Text);
            // A command starting a group takes a taller row.
            Assert.Equal(commands.GetItemHeight(0) + 6, commands.GetItemHeight(1));

            NCommandContextListBox contexts = Show(new NCommandContextListBox());
            NCommandContext context = new NCommandContext();
            context.Properties.Text = "Edit";
            contexts.Items.Add(new NListBoxItem(context) { Text = "Edit" });
            contexts.SelectedIndex = 0;
            // The context list hands back the same context instance it was given.
            Assert.Same(context, contexts.Items[contexts.SelectedIndex].TagObject);
        }

        [Fact]
        public void AClickOnACommandContextThatMovesAPixelSelectsItWithoutStartingADrag()
        {
            NCommandContextListBox contexts = Show(new NCommandContextListBox());
            foreach (string text in new[] { "File", "Edit" })
            {
                NCommandContext context = new NCommandContext();
                context.Properties.Text = text;
                contexts.Items.Add(new NListBoxItem(context) { Text = text });
            }
            int changes = 0;
            contexts.SelectedIndexChanged += delegate { changes++; };
            Rectangle item = contexts.GetItemRectangle(1);
            // The point is 40 px into the second item at its vertical middle, converted to screen
            // coordinates for xdotool.
            Point at = contexts.PointToScreen(new Point(item.X + 40, item.Y + item.Height / 2));
            // The pointer moves 2 px right and 1 px down between press and release. This must
            // still count as a click that selects item 1 and raises SelectedIndexChanged exactly
            // once.
            FormTests.Mouse("mousemove " + at.X + " " + at.Y + " mousedown 1 sleep 0.2 mousemove " + (at.X + 2) + " " + (at.Y + 1) + " sleep 0.2 mouseup 1");
            Assert.Equal(1, contexts.SelectedIndex);
            Assert.Equal(1, changes);
        }
    }
}
