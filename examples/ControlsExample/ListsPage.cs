// A page of the example: the command core's text, list, combo and panel controls. Text boxes
// (plain, shortcut and rich) take typed text and show their border and, on a right click, their
// context menu; a list box of items with images and check boxes selects and checks them; an
// image-index list lists an image list's images; a combo box drops down its list and takes the
// chosen item; a UI panel scrolls content larger than itself with its scroll buttons. The label at
// the bottom logs what happens.
namespace ControlsExample {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildListsPage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            Label log = new Label { Dock = DockStyle.Bottom, Height = 20 };
            page.Controls.Add(log);

            // Text entry: a text box, one that takes a key combination, and a rich text box.
            NTextBox text = new NTextBox { Location = new Point(10, 10), Size = new Size(200, 22), Text = "Type here" };
            NShortcutTextBox shortcut = new NShortcutTextBox { Location = new Point(10, 40), Size = new Size(200, 22) };
            shortcut.SetShortcut(new Nevron.UI.NShortcut(Keys.S, Keys.Control));
            NRichTextBox rich = new NRichTextBox { Location = new Point(10, 70), Size = new Size(200, 80), Text = "A rich text box\nwith two lines" };
            text.TextChanged += delegate { log.Text = "Text: " + text.Text; };
            shortcut.TextChanged += delegate { log.Text = "Shortcut: " + shortcut.Text; };
            page.Controls.AddRange(new Control[] { text, shortcut, rich });

            // A list of items with images and check boxes, several selectable.
            ImageList images = new ImageList { ImageSize = new Size(16, 16) };
            Color[] colors = { Color.Red, Color.Green, Color.Blue, Color.Orange, Color.Purple };
            foreach (Color color in colors)
                images.Images.Add(Swatch(color));
            NListBox list = new NListBox { Location = new Point(230, 10), Size = new Size(180, 140), ImageList = images, CheckBoxes = true, SelectionMode = SelectionMode.MultiExtended };
            string[] names = { "Red", "Green", "Blue", "Orange", "Purple" };
            for (int i = 0; i < names.Length; i++)
                list.Items.Add(new NListBoxItem(i, names[i], i == 1));
            list.CheckedChanged += delegate(object sender, NListBoxItemCheckEventArgs e) { log.Text = "Checked: " + e.Item.Text + " " + e.Checked; };
            list.SelectedIndexChanged += delegate { log.Text = "Selected items: " + list.SelectedIndices.Count; };
            page.Controls.Add(list);

            // The images of the list's image list, one row each after "(None)".
            NImageIndexListBox imageIndexes = new NImageIndexListBox(list) { Location = new Point(430, 10) };
            page.Controls.Add(imageIndexes);

            // A combo box dropping down its list.
            NComboBox combo = new NComboBox { Location = new Point(550, 10), Size = new Size(170, 22), ImageList = images };
            for (int i = 0; i < names.Length; i++)
                combo.Items.Add(new NListBoxItem(i, names[i]));
            combo.SelectedIndex = 0;
            combo.SelectedIndexChanged += delegate { log.Text = "Combo: " + combo.Text; };
            page.Controls.Add(combo);

            // A panel whose content is larger than itself, scrolled by its scroll bars.
            NUIPanel panel = new NUIPanel { Location = new Point(10, 170), Size = new Size(300, 176), AutoScroll = true };
            for (int i = 0; i < 12; i++)
                panel.Controls.Add(new Label { Text = "Panel row " + (i + 1), Location = new Point(10 + i * 20, 10 + i * 30), AutoSize = true });
            page.Controls.Add(panel);
            return page;
        }

    }
}
