// Makes a form with the controls library's controls in code, as a user of the library does: a
// tab control with a page per group of controls. The first holds a splitter between a list and the rest, line
// controls in palette colours, fills and a shadow painted by the library's render infos and a
// data grid whose date column edits in a date picker; a layered popup window shows beside it. An optional argument closes the program after that many seconds.
// Without a licence the first control shows the evaluation screen: press Evaluate to go on (Exit ends
// the program). Ctrl+Shift+E opens the command bars' Customize window; its Toolbars page's New... adds a toolbar.
namespace ControlsExample {
    using System;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.Windows.Forms;
    using Nevron.UI;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        [STAThread]
        private static void Main(string[] args) {
            Application.EnableVisualStyles();
            NForm form = new NForm { Text = "Controls example", ClientSize = new Size(760, 480), StartPosition = FormStartPosition.Manual, Location = new Point(20, 20) };

            // One tab page per group of controls.
            NTabControl tabs = new NTabControl { Dock = DockStyle.Fill };
            form.Controls.Add(tabs);
            AddPage(tabs, "Basics", BuildBasicsPage());
            AddPage(tabs, "Scroll, group, tabs", BuildScrollGroupTabsPage());
            AddPage(tabs, "Decorators, track bar", BuildDecoratorsPage());
            AddPage(tabs, "Expander, explorer bar", BuildExplorerBarPage());
            AddPage(tabs, "Text, lists, combo, panel", BuildListsPage());
            AddPage(tabs, "Buttons, bars, tree, lists", BuildButtonsPage());
            AddPage(tabs, "Navigation pane, popups", BuildNavigationPanePage());
            AddPage(tabs, "Option buttons", BuildOptionButtonsPage());
            AddPage(tabs, "Form, status bar", BuildFormPage());
            AddPage(tabs, "MDI", BuildMdiPage());

            // Command bars (menu bar, toolbar, context menu) of the main form.
            AddCommandBars(form, tabs);

            // A layered popup window showing its background image next to the form.
            NLayeredWindow popup = new NLayeredWindow { BackgroundImage = PaintPopup() };
            form.Shown += delegate { popup.ShowWindow(form.PointToScreen(new Point(form.ClientSize.Width + 10, 300))); };
            form.FormClosed += delegate { popup.Dispose(); };

            if (args.Length > 0) {
                Timer timer = new Timer { Interval = (int)(double.Parse(args[0], CultureInfo.InvariantCulture) * 1000) };
                timer.Tick += delegate { form.Close(); };
                timer.Start();
            }
            Application.Run(form);
        }

        private static void AddPage(NTabControl tabs, string title, Control content) {
            NTabPage page = new NTabPage { Text = title };
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            tabs.TabPages.Add(page);
        }

        // The basics: a splitter between a list and the rest, line controls, fills and a
        // shadow, and the date column grid.
        private static Control BuildBasicsPage() {
            Panel page = new Panel();
            Panel content = new Panel { Dock = DockStyle.Fill };
            ListBox list = new ListBox { Dock = DockStyle.Left, Width = 140 };
            list.Items.AddRange(new object[] { "Drag the splitter", "to resize this list" });
            NSplitter splitter = new NSplitter { Dock = DockStyle.Left, Width = 8 };
            page.Controls.AddRange(new Control[] { content, splitter, list });

            // Line controls in the colours of a palette; it inherits none, so the tab control does not
            // hand them its own when it loads.
            NUIPalette palette = new NUIPalette { PaletteInheritance = PaletteInheritance.None };
            palette.ColorTable.Control = Color.SteelBlue;
            NLineControl line = new NLineControl { Location = new Point(10, 14), Width = 540 };
            NLineControl vertical = new NLineControl { Orientation = Orientation.Vertical, Location = new Point(560, 10), Height = 130 };
            line.ApplyPalette(palette);
            vertical.ApplyPalette(palette);
            content.Controls.AddRange(new Control[] { line, vertical });

            // Fills and a shadow painted by the render infos.
            content.Controls.Add(new PictureBox { Location = new Point(10, 26), Size = new Size(540, 110), Image = PaintFills() });

            // A data grid whose date column shows and edits its dates through a date picker.
            DataTable table = new DataTable("Tasks");
            table.Columns.Add("Task", typeof(string));
            table.Columns.Add("Due", typeof(double));
            table.Rows.Add("Write the report", new DateTime(2024, 3, 15).ToOADate());
            table.Rows.Add("Send the invoices", new DateTime(2024, 4, 2).ToOADate());
            DataGrid grid = new DataGrid { Location = new Point(10, 150), Size = new Size(540, 140), DataSource = table, CaptionText = "Tasks" };
            DataGridTableStyle style = new DataGridTableStyle { MappingName = "Tasks" };
            DataGridTextBoxColumn task = new DataGridTextBoxColumn { MappingName = "Task", HeaderText = "Task", Width = 200 };
            // Mono's grid moves to the next cell on the Tab key's press, then hands the key's character to the
            // task's hidden text box, which takes it as typing: the column's next commit, on another row, would
            // write the box's old text there. The Tab character leaves the box unedited.
            task.TextBox.KeyPress += (sender, e) => { if (e.KeyChar == '\t') ((DataGridTextBox)sender).IsInEditOrNavigateMode = true; };
            style.GridColumnStyles.Add(task);
            style.GridColumnStyles.Add(new NDataGridDateTimeColumnStyle(DataGridDateTimeFormat.LongDate, null, CultureInfo.InvariantCulture) { MappingName = "Due", HeaderText = "Due", Width = 220 });
            grid.TableStyles.Add(style);
            content.Controls.Add(grid);
            return page;
        }

        private static Bitmap PaintFills() {
            Bitmap bitmap = new Bitmap(540, 110);
            using (Graphics g = Graphics.FromImage(bitmap)) {
                g.Clear(Color.White);
                FillStyle[] styles = { FillStyle.Solid, FillStyle.Gradient, FillStyle.Glass, FillStyle.Gel, FillStyle.Hatch };
                for (int i = 0; i < styles.Length; i++) {
                    NFillInfo fill = new NFillInfo { FillStyle = styles[i], Color = Color.Orange, Gradient1 = Color.LightSkyBlue, Gradient2 = Color.Navy };
                    Rectangle r = new Rectangle(10 + i * 90, 10, 80, 40);
                    using (Brush brush = fill.CreateBrush(r, 8, RoundingEdges.All))
                        g.FillRectangle(brush, r);
                    g.DrawString(styles[i].ToString(), SystemFonts.DefaultFont, Brushes.Black, r.X, r.Bottom + 4);
                }

                // As a shadow decorator does: the shape at the origin, its shadow path moved by the offsets.
                NShadowInfo shadow = new NShadowInfo { Color = Color.FromArgb(160, Color.Black), BlurColor = Color.FromArgb(90, Color.Gray), OffsetX = 6, OffsetY = 6 };
                Rectangle box = new Rectangle(0, 0, 50, 50);
                g.TranslateTransform(470, 10);
                using (GraphicsPath path = new GraphicsPath()) {
                    path.AddRectangle(new Rectangle(shadow.OffsetX, shadow.OffsetY, box.Width, box.Height));
                    using (Brush brush = shadow.CreateShadowBrush(path, box))
                        g.FillPath(brush, path);
                }
                g.FillRectangle(Brushes.Gold, box);
                g.DrawString("Shadow", SystemFonts.DefaultFont, Brushes.Black, box.X, box.Bottom + 10);
            }
            return bitmap;
        }

        private static Bitmap PaintPopup() {
            Bitmap bitmap = new Bitmap(140, 60);
            using (Graphics g = Graphics.FromImage(bitmap)) {
                g.Clear(Color.MediumSeaGreen);
                g.DrawRectangle(Pens.DarkGreen, 0, 0, 139, 59);
                g.DrawString("Layered popup", SystemFonts.DefaultFont, Brushes.White, 12, 22);
            }
            return bitmap;
        }
    }
}
