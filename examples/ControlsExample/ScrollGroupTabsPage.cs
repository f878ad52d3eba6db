// A page of the example: a horizontal scroll bar reporting its value, group boxes in their two
// styles, a tab control with its tabs at the bottom reporting its selection, and an up-down
// control whose spin buttons the library's up-down renderer draws.
namespace ControlsExample {
    using System.Drawing;
    using System.Windows.Forms;
    using Nevron.UI;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildScrollGroupTabsPage() {
            Panel panel = new Panel();

            Label scrollLabel = new Label { Location = new Point(10, 10), AutoSize = true, Text = "Value 0" };
            NHScrollBar scrollBar = new NHScrollBar { Location = new Point(10, 30), Width = 300, Maximum = 110 };
            scrollBar.ValueChanged += delegate(object sender, ScrollBarEventArgs e) { scrollLabel.Text = "Value " + e.NewValue + " (was " + e.OldValue + ")"; };

            NGroupBox line = new NGroupBox { Text = "Line at top", Location = new Point(10, 70), Size = new Size(220, 90) };
            line.Controls.Add(new Label { Text = "The caption sits in the line.", Location = new Point(10, 30), AutoSize = true });
            ImageList images = new ImageList();
            images.Images.Add(PaintSwatch(Color.OrangeRed));
            images.Images.Add(PaintSwatch(Color.SeaGreen));
            NGroupBox framed = new NGroupBox { Text = "Framed and filled", Style = GroupBoxStyle.Default, BackColor = Color.LightYellow, ImageList = images, ImageIndex = 0, Location = new Point(240, 70), Size = new Size(220, 90) };

            Label tabLabel = new Label { Location = new Point(10, 175), AutoSize = true, Text = "Click a tab below" };
            NTabControl tabs = new NTabControl { TabAlign = TabAlign.Bottom, ImageList = images, Location = new Point(10, 195), Size = new Size(450, 130) };
            for (int i = 1; i <= 3; i++) {
                // With i - 2, page 1 gets -1 (no image), page 2 gets the OrangeRed swatch at 0,
                // and page 3 gets the SeaGreen swatch at 1.
                NTabPage page = new NTabPage { Text = "Page " + i, ImageIndex = i - 2 };
                page.Controls.Add(new Label { Text = "This is page " + i + ".", Location = new Point(10, 10), AutoSize = true });
                tabs.TabPages.Add(page);
            }
            tabs.SelectedTabChanged += delegate { tabLabel.Text = tabs.SelectedTab.Text + " selected"; };

            NumericUpDown upDown = new NumericUpDown { Location = new Point(480, 30), Width = 80 };
            DrawSpinButtons(upDown);

            panel.Controls.AddRange(new Control[] { scrollLabel, scrollBar, line, framed, tabLabel, tabs, upDown });
            return panel;
        }

        // The up-down renderer paints the up and down spin buttons over the control's own
        // spinner; they hover and press with the mouse.
        private static void DrawSpinButtons(NumericUpDown upDown) {
            // The up-down holds an edit box and a spinner. If no child other than the TextBox
            // exists, spinner stays null and the Paint subscription below throws.
            Control spinner = null;
            foreach (Control child in upDown.Controls)
                if (!(child is TextBox))
                    spinner = child;
            NUpDownRenderer renderer = new NUpDownRenderer(upDown);
            NSpinButton up = new NSpinButton(spinner) { m_Direction = Direction.Up };
            NSpinButton down = new NSpinButton(spinner) { m_Direction = Direction.Down };
            // The bounds are recomputed on every paint, so they follow the spinner's current size.
            spinner.Paint += delegate(object sender, PaintEventArgs e) {
                // The down button takes the odd pixel: a height of 21 gives 10 px up and 11 px
                // down.
                int half = spinner.Height / 2;
                up.hitBounds = new Rectangle(0, 0, spinner.Width, half);
                down.hitBounds = new Rectangle(0, half, spinner.Width, spinner.Height - half);
                // The arrows sit 3 px in from the sides and 2 px in from the top and bottom of
                // each half.
                up.arrowBounds = Rectangle.Inflate(up.hitBounds, -3, -2);
                down.arrowBounds = Rectangle.Inflate(down.hitBounds, -3, -2);
                renderer.DrawButton(e.Graphics, up);
                renderer.DrawButton(e.Graphics, down);
            };
            MouseEventHandler track = delegate(object sender, MouseEventArgs e) {
                // Capture is cleared first so that at most one button is held. Any point outside
                // the up half, even one outside the spinner, captures the down button.
                up.mouseCaptured = down.mouseCaptured = false;
                if (e.Button == MouseButtons.Left)
                    (up.hitBounds.Contains(e.Location) ? up : down).mouseCaptured = true;
                up.UpdateStateFromMouse();
                down.UpdateStateFromMouse();
            };
            spinner.MouseDown += track;
            spinner.MouseMove += track;
            // Releasing the mouse drops capture on both buttons before their states are updated.
            spinner.MouseUp += delegate { up.mouseCaptured = down.mouseCaptured = false; up.UpdateStateFromMouse(); down.UpdateStateFromMouse(); };
            // Leaving the spinner resets both buttons to Default without reading the mouse.
            spinner.MouseLeave += delegate { up.State = down.State = InteractiveState.Default; };
        }

        private static Bitmap PaintSwatch(Color color) {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap)) {
                g.Clear(color);
                // The outline is drawn at 15 x 15 so it stays inside the 16 x 16 bitmap.
                g.DrawRectangle(Pens.Black, 0, 0, 15, 15);
            }
            return bitmap;
        }
    }
}
