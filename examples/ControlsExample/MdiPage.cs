// A page of the example: an MDI container holding three document windows with frames the
// library paints. Click a window to activate it; drag its caption or edges to move or size it
// (windows stick to each other and to the area's edges within the sticky distance); its caption
// buttons minimize, maximize, restore and close it; right-click the active window's caption for
// its system menu. The buttons cascade or tile the windows, and apply a palette to the whole form
// (every control in it, the document windows included, takes it).
namespace ControlsExample {
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildMdiPage() {
            Panel page = new Panel();
            MdiContainer mdi = new MdiContainer { Dock = DockStyle.Fill };
            mdi.StickyOptions.StickDistance = 12;
            page.Controls.Add(mdi);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32 };
            page.Controls.Add(buttons);

            string[] names = { "Notes", "Orders", "Customers" };
            for (int i = 0; i < names.Length; i++) {
                NTextBox text = new NTextBox { Dock = DockStyle.Fill, Multiline = true, Text = "Document " + (i + 1) + ": " + names[i] };
                NUIDocument document = new NUIDocument(names[i], text);
                mdi.AddDocument(document);
                mdi.ActiveChild.Bounds = new Rectangle(10 + i * 200, 10 + i * 30, 190, 150);
            }

            Button cascade = new Button { Text = "Cascade", AutoSize = true };
            cascade.Click += delegate { mdi.LayoutMdi(MdiLayout.Cascade); };
            Button tile = new Button { Text = "Tile", AutoSize = true };
            tile.Click += delegate { mdi.LayoutMdi(MdiLayout.TileVertical); };
            Color[] colors = { Color.SeaGreen, Color.SteelBlue, Color.Firebrick };
            int next = 0;
            Button palette = new Button { Text = "Palette to the whole form", AutoSize = true };
            palette.Click += delegate {
                NUIPalette changed = new NUIPalette { ColorScheme = ColorScheme.Custom };
                changed.ColorTable.Caption = colors[next % colors.Length];
                changed.ColorTable.CaptionText = Color.White;
                changed.ColorTable.Control = ControlPaint.LightLight(colors[next++ % colors.Length]);
                NUIManager.ApplyPalette(page.FindForm(), changed);
            };
            buttons.Controls.AddRange(new Control[] { cascade, tile, palette });
            return page;
        }
    }
}
