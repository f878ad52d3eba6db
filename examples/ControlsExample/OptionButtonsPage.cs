// The option buttons of the example: an option button whose arrow drops down a menu of commands
// (its face clicks as a plain button) and one that shows its options modally; a colour button
// that picks a colour from its drop-down, or from the colour dialog in modal mode; and a button
// that drops down a hosted list, closed with Enter (taking its item) or Escape. A label logs the events.
namespace ControlsExample {
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildOptionButtonsPage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            Label log = new Label { Location = new Point(10, 200), Size = new Size(500, 60), Text = "Click a button or its arrow." };

            NOptionButton save = new NOptionButton { Text = "Save", Location = new Point(10, 10), Size = new Size(110, 26) };
            foreach (string text in new[] { "Save", "Save As...", "Save All" })
                save.Commands.Add(new NCommand { Properties = { Text = text } });
            save.Click += delegate { log.Text = "Save clicked"; };
            save.CommandClick += delegate(object sender, CommandEventArgs e) { log.Text = "Command: " + e.Command.Properties.Text; };
            save.CloseDropDown += delegate { log.Text += " (drop-down closed)"; };

            NOptionButton browse = new NOptionButton { Text = "Browse", Mode = OptionButtonMode.Modal, Location = new Point(130, 10), Size = new Size(110, 26) };
            browse.ArrowClick += delegate { log.Text = "Browse: options requested"; };

            NColorButton color = new NColorButton { Color = Color.SteelBlue, Location = new Point(10, 50), Size = new Size(110, 26) };
            color.ColorChanged += delegate { log.Text = "Colour: " + color.Color.Name; };
            NColorButton modalColor = new NColorButton { Mode = OptionButtonMode.Modal, Color = Color.Orange, Location = new Point(130, 50), Size = new Size(110, 26) };
            modalColor.ColorChanged += delegate { log.Text = "Colour (dialog): " + modalColor.Color.Name; };

            ListBox sizes = new ListBox { Size = new Size(120, 60) };
            sizes.Items.AddRange(new object[] { "Small", "Medium", "Large" });
            NControlDropDownButton size = new NControlDropDownButton { Text = "Size", DropDownControl = sizes, Location = new Point(10, 90), Size = new Size(110, 26) };
            size.CloseDropDown += delegate {
                if (size.DialogResult == DialogResult.OK && sizes.SelectedItem != null)
                    size.Text = sizes.SelectedItem.ToString();
                log.Text = "Size drop-down closed: " + size.DialogResult;
            };

            page.Controls.AddRange(new Control[] { save, browse, color, modalColor, size, log });
            return page;
        }
    }
}
