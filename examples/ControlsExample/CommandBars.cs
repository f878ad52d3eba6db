// Command bars of the example's main form: a command bars manager hosting a menu bar (File, Edit
// and View with sub-menus, one of them a command group of colours; Save has the shortcut Ctrl+S) and
// a toolbar with commands, a combo box command and a control-host command (a track bar); a status
// label shows the last clicked command, and a context menu opens on right-click in the area of the
// "Command bars" page, whose buttons save the bars' state to a file and load it back.
namespace ControlsExample {
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static NCommandBarsManager AddCommandBars(Form form, NTabControl tabs) {
            Label status = new Label { Dock = DockStyle.Bottom, Height = 22, Text = "Last command: none", TextAlign = ContentAlignment.MiddleLeft };
            form.Controls.Add(status);
            NCommandBarsManager manager = new NCommandBarsManager(form);
            manager.CommandClicked += delegate(object sender, CommandEventArgs e) { status.Text = "Last command: " + e.Command.Properties.Text; };

            // Images: three for the toolbar, then six colour swatches.
            ImageList images = new ImageList();
            Color[] colours = { Color.White, Color.Goldenrod, Color.SteelBlue, Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Orange, Color.Purple };
            foreach (Color colour in colours) {
                Bitmap image = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(image)) {
                    g.FillRectangle(new SolidBrush(colour), 2, 2, 12, 12);
                    g.DrawRectangle(Pens.DimGray, 2, 2, 11, 11);
                }
                images.Images.Add(image);
            }
            // The manager's image lists are the ones its saved state keeps.
            manager.ImageLists.Add(images);

            NMenuBar menu = new NMenuBar(manager) { Text = "Menu" };
            NCommand file = Command("&File", 100, Command("&New", 101), Command("&Open", 102), Command("&Save", 103), Command("E&xit", 104));
            file.Commands[3].Properties.BeginGroup = true;
            file.Commands[2].Properties.Shortcut = new Nevron.UI.NShortcut(Keys.S, Keys.Control);
            NCommand edit = Command("&Edit", 200, Command("Cu&t", 201), Command("&Copy", 202), Command("&Paste", 203));
            // A command group: a pane of colour swatches in three columns, in the Colour sub-menu.
            NCommandGroup swatches = new NCommandGroup { Columns = 3 };
            for (int i = 3; i < colours.Length; i++) {
                NCommand swatch = Command(colours[i].Name, 320 + i);
                swatch.Properties.ImageList = images;
                swatch.Properties.ImageIndex = i;
                swatch.Properties.Style = CommandStyle.Image;
                swatches.Commands.Add(swatch);
            }
            NCommand view = Command("&View", 300, Command("&Toolbar", 301), Command("&Status bar", 302), Command("&Zoom", 310, Command("Zoom &in", 311), Command("Zoom &out", 312)), Command("&Colour", 320, swatches));
            menu.Commands.AddRange(new[] { file, edit, view });
            manager.Toolbars.Add(menu);

            // The toolbar: image commands, a combo box command and a command hosting a track bar.
            NDockingToolbar toolbar = new NDockingToolbar(manager) { Text = "Standard", ImageList = images };
            NComboBoxCommand combo = new NComboBoxCommand();
            combo.Properties.Text = "Size";
            foreach (string size in new[] { "Small", "Medium", "Large" })
                combo.Items.Add(size);
            NControlHostCommand host = new NControlHostCommand();
            host.Properties.Text = "Zoom";
            host.Properties.ID = 5;
            host.SetControl(ZoomBar());
            toolbar.Commands.AddRange(new[] { Command("New", 1), Command("Open", 2), Command("Save", 3), combo, host });
            for (int i = 0; i < 3; i++)
                toolbar.Commands[i].Properties.ImageIndex = i;
            toolbar.Commands[2].Properties.Style = CommandStyle.ImageAndText;
            manager.Toolbars.Add(toolbar);

            // A page whose area opens a context menu on right-click; the manager's CommandClicked
            // shows its clicked command in the status label too.
            NContextMenu context = new NContextMenu(manager);
            context.Commands.AddRange(new[] { Command("Cu&t", 401), Command("&Copy", 402), Command("&Paste", 403) });
            Panel page = new Panel { BackColor = Color.White };
            page.Controls.Add(new Label { Text = "Right-click here for a context menu.", Location = new Point(10, 10), AutoSize = true });
            page.MouseUp += delegate(object sender, MouseEventArgs e) {
                if (e.Button == MouseButtons.Right)
                    context.Show(page, page.PointToScreen(e.Location));
            };
            // The bars' state saved to a file and loaded back: the bars are made again from it.
            string stateFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ControlsExample.bars");
            Button save = new Button { Text = "Save the bars' state", Location = new Point(10, 40), AutoSize = true };
            save.Click += delegate { status.Text = "Bars' state saved: " + new NCommandBarsState(manager).Save(stateFile); };
            Button load = new Button { Text = "Load it back", Location = new Point(180, 40), AutoSize = true };
            load.Click += delegate {
                status.Text = "Bars' state loaded: " + new NCommandBarsState(manager).Load(stateFile);
                // A state keeps no hosted control: the loaded Zoom command gets a new track bar.
                NControlHostCommand zoom = manager.Toolbars[1].Commands.GetCommandById(5) as NControlHostCommand;
                if (zoom == null)
                    return;
                zoom.SetControl(ZoomBar());
                manager.Toolbars[1].UpdateCommands(true, true);
            };
            page.Controls.AddRange(new Control[] { save, load });
            AddPage(tabs, "Command bars", page);
            return manager;
        }

        private static TrackBar ZoomBar() {
            return new TrackBar { AutoSize = false, Size = new Size(100, 22), Minimum = 1, Maximum = 10, TickStyle = TickStyle.None };
        }

        private static NCommand Command(string text, int id, params NCommand[] subCommands) {
            NCommand command = new NCommand();
            command.Properties.Text = text;
            command.Properties.ID = id;
            command.Commands.AddRange(subCommands);
            return command;
        }
    }
}
