// A page of the example: a navigation pane with five bands (the last ones do not fit and sit in
// the pane's toolbar), a label logging the selected band; buttons that show a popup notification
// in each style, logging its events; and the global menu options, with a context menu to try them.
namespace ControlsExample {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildNavigationPanePage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

            NNavigationPane pane = new NNavigationPane { Location = new Point(10, 10), Size = new Size(220, 250) };
            string[] names = { "Mail", "Calendar", "Contacts", "Tasks", "Notes" };
            Color[] colors = { Color.AliceBlue, Color.Honeydew, Color.LavenderBlush, Color.LightYellow, Color.MintCream };
            foreach (string name in names) {
                // The names are unique, so IndexOf pairs each band with the colour at the same
                // position.
                Color color = colors[Array.IndexOf(names, name)];
                // The darker shade makes the image stand out on the band's light back colour; the
                // large image is 24 px and the small one 16 px.
                NNavigationPaneBand band = new NNavigationPaneBand { Text = name, BackColor = color, Image = BandImage(ControlPaint.Dark(color), 24), SmallImage = BandImage(ControlPaint.Dark(color), 16) };
                band.Controls.Add(new Label { Text = name + " content", Location = new Point(10, 10), AutoSize = true });
                pane.Controls.Add(band);
            }
            page.Controls.Add(pane);
            // ActiveBand is read here, once all bands are added and before any selection change.
            Label log = new Label { Location = new Point(10, 270), Size = new Size(220, 40), Text = "Selected: " + pane.ActiveBand.Text };
            pane.SelectedBandChanged += delegate { log.Text = "Selected: " + pane.ActiveBand.Text; };
            page.Controls.Add(log);

            // Popup notifications of each style.
            Label events = new Label { Location = new Point(260, 130), Size = new Size(300, 60) };
            page.Controls.Add(events);
            int top = 10;
            foreach (PredefinedPopupStyle style in new[] { PredefinedPopupStyle.Office2003, PredefinedPopupStyle.Messenger, PredefinedPopupStyle.Shaped }) {
                // Each popup is made once and shown again on every click. VisibleSpan is 4000 ms,
                // and the two flags combine slide and fade.
                NPopupNotify popup = new NPopupNotify { PredefinedStyle = style, VisibleSpan = 4000, Animation = PopupAnimation.Slide | PopupAnimation.Fade };
                popup.Caption.Content.Text = style + " popup";
                popup.Content.Text = "You have a new message. It closes by itself, or on its close button.";
                if (style == PredefinedPopupStyle.Shaped) {
                    popup.Shape = PaintShape();
                    // Magenta must match the background that PaintShape clears to, so that only
                    // the ellipse remains visible.
                    popup.ShapeTransparentColor = Color.Magenta;
                    popup.CaptionBounds = new Rectangle(10, 8, 180, 22);
                    // The moveable area equals the caption, so dragging the caption moves the
                    // popup.
                    popup.MoveableBounds = popup.CaptionBounds;
                    popup.ContentBounds = new Rectangle(10, 34, 180, 80);
                }
                popup.Displayed += delegate { events.Text = style + ": displayed"; };
                // The text is appended, so after a close the label reads, for example, "Messenger:
                // displayed, closed".
                popup.Closed += delegate { events.Text += ", closed"; };
                popup.CaptionButtonClick += delegate(object sender, NUIItemEventArgs e) { events.Text += ", caption button " + ((NCaptionButtonItem)e.Item).Id; };
                Button show = new Button { Text = "Show " + style, Location = new Point(260, top), Width = 160 };
                show.Click += delegate { popup.Show(); };
                page.Controls.Add(show);
                top += 32;
            }

            // The global menu options reach every menu: edit them, then open a menu.
            Button options = new Button { Text = "Menu options...", Location = new Point(260, 200), Width = 160 };
            options.Click += delegate { NUIManager.MenuSettings.ShowEditor(); };
            Button menuButton = new Button { Text = "Open a menu", Location = new Point(260, 232), Width = 160 };
            NContextMenu menu = new NContextMenu();
            foreach (string text in new[] { "New", "Open", "Save" })
                menu.Commands.Add(new NCommand { Properties = { Text = text } });
            // Point (0, Height) is the button's bottom-left corner, so the menu opens just below
            // the button.
            menuButton.Click += delegate { menu.Show(menuButton, menuButton.PointToScreen(new Point(0, menuButton.Height))); };
            page.Controls.AddRange(new Control[] { options, menuButton });
            return page;
        }

        private static Bitmap BandImage(Color color, int size) {
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        // An ellipse on a magenta (transparent) background: the shape of the shaped popup.
        private static Bitmap PaintShape() {
            Bitmap bitmap = new Bitmap(200, 120);
            using (Graphics g = Graphics.FromImage(bitmap)) {
                // This colour is the ShapeTransparentColor set on the shaped popup.
                g.Clear(Color.Magenta);
                using (Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, 200, 120), Color.LightSkyBlue, Color.White, 90f))
                    g.FillEllipse(brush, 0, 0, 199, 119);
            }
            return bitmap;
        }
    }
}
