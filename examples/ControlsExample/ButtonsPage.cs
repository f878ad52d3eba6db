// A page of the example: a button counting its clicks, check boxes and a group of radio
// buttons; progress bars in their styles driven by an up-down, a waiting bar started and stopped
// by a check box; a tree view; an entry box; the colour, font, drag-select and command lists and
// the font combo boxes, each reporting what is selected in the label beside the combo boxes.
namespace ControlsExample {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        /// <summary>
        /// Builds the page and returns it without adding it anywhere. Every control is placed at
        /// fixed coordinates, so resizing one means moving its neighbours by hand.
        /// </summary>
        internal static Control BuildButtonsPage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            // All handlers below write into this one label, so it shows whichever event fired
            // last.
            Label status = new Label { Location = new Point(430, 347), Size = new Size(310, 20), Text = "Select something" };
            page.Controls.Add(status);

            // Buttons, check boxes and a group of radio buttons.
            int clicks = 0;
            NButton button = new NButton { Text = "Click me", Location = new Point(10, 10), Size = new Size(100, 26) };
            // The delegate captures clicks, so the count persists between clicks. The
            // pre-increment makes the first click read "1 times".
            button.Click += delegate { status.Text = "Button clicked " + ++clicks + " times"; };
            NButton disabled = new NButton { Text = "Disabled", Location = new Point(10, 42), Size = new Size(100, 26), Enabled = false };
            NCheckBox check = new NCheckBox { Text = "Check box", Location = new Point(10, 74), Width = 110 };
            NCheckBox threeState = new NCheckBox { Text = "Three states", Location = new Point(10, 98), Width = 110, ThreeState = true, CheckState = CheckState.Indeterminate };
            // Only this two-state box reports; the three-state box has no handler.
            check.CheckedChanged += delegate { status.Text = "Check box: " + check.CheckState; };
            Panel radios = new Panel { Location = new Point(10, 124), Size = new Size(110, 74) };
            for (int i = 0; i < 3; i++) {
                // The radios are stacked 24 pixels apart (y = 0, 24, 48) inside the 74-pixel
                // panel, and only the first starts checked.
                NRadioButton radio = new NRadioButton { Text = "Option " + (i + 1), Location = new Point(0, i * 24), Width = 100, Checked = i == 0 };
                // radio is declared inside the loop body, so each delegate captures its own
                // button. The Checked test skips the event from the button being unchecked, so one
                // switch reports once.
                radio.CheckedChanged += delegate { if (radio.Checked) status.Text = radio.Text + " chosen"; };
                radios.Controls.Add(radio);
            }
            page.Controls.AddRange(new Control[] { button, disabled, check, threeState, radios });

            // Progress bars in their styles, set by an up-down; a waiting bar run by a check box.
            NNumericUpDown value = new NNumericUpDown { Location = new Point(130, 10), Width = 80, Maximum = 100, Value = 40, Increment = 10 };
            NProgressBar solid = new NProgressBar { Location = new Point(130, 40), Size = new Size(160, 20) };
            NProgressBar gradient = new NProgressBar { Location = new Point(130, 66), Size = new Size(160, 20) };
            // The name is qualified because System.Windows.Forms, also imported here, has its own
            // ProgressBarStyle, which would make the plain name ambiguous.
            gradient.Properties.Style = Nevron.UI.WinForm.Controls.ProgressBarStyle.Gradient;
            gradient.Properties.ShowText = true;
            NProgressBar segments = new NProgressBar { Location = new Point(130, 92), Size = new Size(160, 20) };
            segments.Properties.Segments = true;
            segments.Properties.SegmentStep = 10;
            NProgressBar vertical = new NProgressBar { Location = new Point(296, 10) };
            vertical.Properties.Orientation = Orientation.Vertical;
            // A height of 102 from y = 10 ends at 112, the bottom of the segments bar (92 + 20).
            vertical.Size = new Size(20, 102);
            NProgressBar[] bars = { solid, gradient, segments, vertical };
            // Copies the up-down's decimal value, cast to int, into all four bars. With Maximum
            // 100 and Increment 10, the arrows step it in tens.
            EventHandler setValue = delegate { foreach (NProgressBar bar in bars) bar.Properties.Value = (int)value.Value; };
            value.ValueChanged += setValue;
            // Called once by hand so the bars show the starting 40 before any change; the
            // arguments are unused.
            setValue(null, EventArgs.Empty);
            NWaitingBar waiting = new NWaitingBar { Location = new Point(130, 122), Size = new Size(186, 20) };
            NCheckBox wait = new NCheckBox { Text = "Waiting", Location = new Point(130, 148), Width = 100 };
            // Every check change starts or stops the bar, so checking starts it and unchecking
            // ends it.
            wait.CheckedChanged += delegate { if (wait.Checked) waiting.BeginWait(); else waiting.EndWait(); };
            page.Controls.AddRange(new Control[] { value, solid, gradient, segments, vertical, waiting, wait });

            // A tree view and an entry box.
            NTreeView tree = new NTreeView { Location = new Point(330, 10), Size = new Size(180, 180) };
            TreeNode documents = tree.Nodes.Add("Documents");
            documents.Nodes.Add("Letters").Nodes.Add("To the bank");
            documents.Nodes.Add("Reports");
            tree.Nodes.Add("Pictures").Nodes.Add("Holidays");
            documents.Expand();
            // FullPath joins the node texts with the tree's path separator, for example
            // "Documents\Letters\To the bank" with the default backslash.
            tree.AfterSelect += delegate { status.Text = "Tree node: " + tree.SelectedNode.FullPath; };
            NEntryBox entry = new NEntryBox { Text = "Name:", Location = new Point(130, 176), Size = new Size(186, 30) };
            page.Controls.AddRange(new Control[] { tree, entry });

            // Lists and combo boxes.
            NColorListBox colors = new NColorListBox { Location = new Point(10, 214), Size = new Size(140, 120), ColumnOnLeft = true };
            colors.PopulateKnownColors();
            NFontListBox fonts = new NFontListBox { Location = new Point(160, 214), Size = new Size(160, 120) };
            fonts.Initialize();
            DragSelectListBox drag = new DragSelectListBox { Location = new Point(330, 214), Size = new Size(80, 120) };
            foreach (string text in new[] { "1 row", "2 rows", "3 rows", "4 rows", "5 rows" })
                drag.Items.Add(text);
            NCommandListBox commands = new NCommandListBox { Location = new Point(420, 214), Size = new Size(130, 120) };
            foreach (string text in new[] { "New", "Open", "Save" }) {
                NCommand command = new NCommand();
                command.Properties.Text = text;
                commands.Items.Add(new NListBoxItem(command) { Text = text });
            }
            ((NCommand)commands.Items[1].TagObject).Commands.Add(new NCommand());
            NCommandContextListBox contexts = new NCommandContextListBox { Location = new Point(560, 214), Size = new Size(130, 120) };
            foreach (string text in new[] { "Edit", "View" }) {
                NCommandContext context = new NCommandContext();
                context.Properties.Text = text;
                contexts.Items.Add(new NListBoxItem(context) { Text = text });
            }
            NFontComboBox fontCombo = new NFontComboBox { Location = new Point(10, 344), Width = 200 };
            SortedFontComboBox sortedCombo = new SortedFontComboBox(new NComboBoxCommand()) { Location = new Point(220, 344), Width = 200 };
            page.Controls.AddRange(new Control[] { colors, fonts, drag, commands, contexts, fontCombo, sortedCombo });
            // One shared handler serves all five lists, telling them apart by sender, for example
            // "NColorListBox: " followed by the selected text. The combo boxes are not in this
            // array and get their own handlers.
            foreach (NListBox list in new NListBox[] { colors, fonts, drag, commands, contexts })
                list.SelectedIndexChanged += delegate(object sender, EventArgs e) { status.Text = sender.GetType().Name + ": " + ((NListBox)sender).Text; };
            fontCombo.SelectedIndexChanged += delegate { status.Text = "Font: " + fontCombo.Text; };
            sortedCombo.SelectedIndexChanged += delegate { status.Text = "Sorted font: " + sortedCombo.Text; };
            return page;
        }
    }
}
