// A page of the example: the main window is an NForm whose frame the library paints; buttons
// here give it a predefined frame appearance or change its palette (the frame repaints), dock a
// desktop toolbar at the right screen edge, and a status bar at the bottom shows a text panel, an
// image panel and an owner-drawn panel in its palette.
namespace ControlsExample {
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        /// <summary>
        /// Builds the page. Every button looks up the page's form when it is clicked, so by then
        /// the page must sit inside an NForm, or the cast throws.
        /// </summary>
        internal static Control BuildFormPage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            Label label = new Label { Text = "The window frame, its caption and buttons are painted by the library:", Location = new Point(10, 10), AutoSize = true };
            page.Controls.Add(label);

            PredefinedFrame[] frames = { PredefinedFrame.None, PredefinedFrame.Office2007Blue, PredefinedFrame.Office2007Aqua, PredefinedFrame.Simple };
            for (int i = 0; i < frames.Length; i++) {
                // Declared inside the loop body, so each click handler keeps its own frame.
                // Capturing the shared loop index i would give every handler the value left after
                // the loop ends.
                PredefinedFrame frame = frames[i];
                // The x positions step by 130 (10, 140, 270, 390) with width 120, leaving a
                // 10-pixel gap. None is labelled "Default frame"; every other frame uses its enum
                // name.
                Button button = new Button { Text = frame == PredefinedFrame.None ? "Default frame" : frame.ToString(), Location = new Point(10 + i * 130, 36), Width = 120 };
                button.Click += delegate { ((NForm)page.FindForm()).FrameAppearance = NFrameAppearance.GetPredefinedFrame(frame); };
                page.Controls.Add(button);
            }

            Color[] captions = { Color.SteelBlue, Color.SeaGreen, Color.Firebrick };
            // The click handler below captures and shares this counter, so it persists from one
            // click to the next.
            int next = 0;
            Button palette = new Button { Text = "Change palette", Location = new Point(10, 70), Width = 120 };
            palette.Click += delegate {
                NUIPalette changed = new NUIPalette { ColorScheme = ColorScheme.Custom };
                // The post-increment reads next and then raises it. Clicks one to three pick
                // SteelBlue, SeaGreen and Firebrick; on the fourth click next is 3, and 3 % 3 = 0
                // brings SteelBlue back.
                changed.ColorTable.Caption = captions[next++ % captions.Length];
                changed.ColorTable.CaptionText = Color.White;
                ((NForm)page.FindForm()).ApplyPalette(changed);
            };
            page.Controls.Add(palette);

            // Captured by the click handler: it stays null until the first click and afterwards
            // holds the one toolbar.
            NDesktopToolbar toolbar = null;
            Button dock = new Button { Text = "Dock a desktop toolbar", Location = new Point(140, 70), Width = 250 };
            dock.Click += delegate {
                // Runs on the first click, and again once the toolbar has been closed and
                // disposed. Either way a fresh toolbar is created. Any other click only toggles
                // its edge between Right and Top.
                if (toolbar == null || toolbar.IsDisposed) {
                    toolbar = new NDesktopToolbar { Text = "Desktop toolbar", Width = 120, Dock = DockStyle.Right };
                    toolbar.Controls.Add(new Label { Text = "Docked at the right screen edge", Dock = DockStyle.Fill });
                    toolbar.Show();
                } else
                    toolbar.Dock = toolbar.Dock == DockStyle.Right ? DockStyle.Top : DockStyle.Right;
            };
            page.Controls.Add(dock);

            // The status bar: a text panel, an image panel and an owner-drawn panel.
            NStatusBar status = new NStatusBar { Dock = DockStyle.Bottom, ImageList = new ImageList() };
            // This image becomes index 0, the index that the "Image" panel below refers to.
            status.ImageList.Images.Add(PaintStatusImage());
            NUIPalette statusPalette = new NUIPalette { ColorScheme = ColorScheme.Custom };
            statusPalette.ColorTable.Control = Color.LightSteelBlue;
            status.ApplyPalette(statusPalette);
            // With inheritance turned off, the status bar keeps the palette applied just above
            // instead of taking its parent's.
            status.PaletteInheritance = PaletteInheritance.None;
            // Spring gives this panel whatever width the two fixed-width panels leave over.
            status.Panels.Add(new NStatusBarPanel("Ready") { AutoSize = StatusBarPanelAutoSize.Spring, BorderStyle = Nevron.UI.BorderStyle3D.Sunken });
            status.Panels.Add(new NStatusBarPanel("Image", 0) { Width = 90 });
            NStatusBarPanel drawn = new NStatusBarPanel { Style = StatusBarPanelStyle.OwnerDraw, Width = 120 };
            status.Panels.Add(drawn);
            // Handles the painting of the owner-drawn panel. For bounds 20 pixels high, the circle
            // is 16 pixels across at X+2, and the text starts at X+22, just past it.
            status.DrawItem += delegate(object sender, StatusBarDrawItemEventArgs e) {
                using (Brush brush = new SolidBrush(Color.Orange))
                    e.Graphics.FillEllipse(brush, e.Bounds.X + 2, e.Bounds.Y + 2, e.Bounds.Height - 4, e.Bounds.Height - 4);
                TextRenderer.DrawText(e.Graphics, "Owner drawn", e.Font, new Point(e.Bounds.X + e.Bounds.Height + 2, e.Bounds.Y + 2), e.ForeColor);
            };
            page.Controls.Add(status);
            return page;
        }

        /// <summary>
        /// Returns a 16 by 16 image: transparent except for a 12 by 12 green square inset 2 pixels.
        /// </summary>
        private static Bitmap PaintStatusImage() {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap)) {
                g.Clear(Color.Transparent);
                g.FillRectangle(Brushes.SeaGreen, 2, 2, 12, 12);
            }
            return bitmap;
        }
    }
}
