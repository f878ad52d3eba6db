// A page of the example: an expander whose header collapses and expands its body (animated),
// with controls inside that hide and show with it and a label that logs its state events; and an
// explorer bar (keeping its own gradient colour scheme) stacking four expanders, relaying them out when one
// collapses and scrolling them with its vertical scroll bar when they do not fit.
namespace ControlsExample {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildExplorerBarPage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

            // A single expander with a few controls; the label below logs its events.
            NExpander expander = new NExpander { Text = "Click the header", Location = new Point(10, 10), Size = new Size(220, 150) };
            expander.Controls.Add(new Button { Text = "A button inside", Location = new Point(10, 40), Width = 140 });
            expander.Controls.Add(new CheckBox { Text = "A check box inside", Location = new Point(10, 75), Width = 160 });
            expander.Controls.Add(new TextBox { Text = "A text box", Location = new Point(10, 105), Width = 180 });
            page.Controls.Add(expander);
            Label log = new Label { Location = new Point(10, 300), Size = new Size(220, 60), Text = "State: Expanded" };
            page.Controls.Add(log);
            expander.StateChanged += delegate { log.Text = "State: " + expander.State; };
            expander.AnimationEnd += delegate { log.Text += Environment.NewLine + "Animation ended, height " + expander.Height; };

            // An explorer bar with four expanders in a gradient scheme of its own (not inherited
            // from the tab control); they do not fit at first.
            NExplorerBar bar = new NExplorerBar { Location = new Point(260, 10), Size = new Size(260, 360) };
            bar.PaletteInheritance = PaletteInheritance.None;
            bar.Palette.ColorScheme = ColorScheme.LunaBlue;
            string[] titles = { "File and folder tasks", "Other places", "Details", "Notes" };
            int[] heights = { 120, 100, 120, 100 };
            for (int i = 0; i < titles.Length; i++) {
                NExpander item = new NExpander { Text = titles[i], Height = heights[i], DrawBorder = true };
                for (int line = 0; line * 22 + 32 < heights[i] - 10; line++)
                    item.Controls.Add(new Label { Text = titles[i] + " item " + (line + 1), Location = new Point(12, 32 + line * 22), AutoSize = true, ForeColor = Color.Navy });
                bar.Controls.Add(item);
            }
            page.Controls.Add(bar);
            return page;
        }
    }
}
