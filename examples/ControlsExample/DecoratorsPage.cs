// A page of the example: decorators and group boxes made in code, painted in their fills,
// borders, rounded corners and shadows with child controls laid out inside; track bars to drag or
// step with the arrow keys; caption buttons drawn by the popup renderers; and a tooltip shown at
// the mouse over a label.
namespace ControlsExample {
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Nevron.Dom;
    using Nevron.UI;
    using Nevron.UI.WinForm.Controls;

    internal static partial class Program {
        internal static Control BuildDecoratorsPage() {
            Panel page = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };

            // A decorator: gradient fill, thick rounded border, padding around its child button.
            NDecorator decorator = new NDecorator { Location = new Point(10, 10), Size = new Size(170, 90) };
            decorator.FillInfo.FillStyle = FillStyle.Gradient;
            decorator.FillInfo.Gradient1 = Color.LightSkyBlue;
            decorator.FillInfo.Gradient2 = Color.SteelBlue;
            decorator.StrokeInfo.Color = Color.Navy;
            decorator.StrokeInfo.Width = 2;
            decorator.StrokeInfo.Rounding = 12;
            decorator.ClientPadding.All = 6;
            decorator.Controls.Add(new Button { Text = "Inside the decorator", Dock = DockStyle.Fill });
            page.Controls.Add(decorator);

            // A shadow decorator with a label inside.
            NShadowDecorator shadowed = new NShadowDecorator { Location = new Point(200, 10), Size = new Size(170, 90) };
            shadowed.FillInfo.FillStyle = FillStyle.Solid;
            shadowed.FillInfo.Color = Color.LightYellow;
            shadowed.StrokeInfo.Color = Color.DarkGoldenrod;
            shadowed.StrokeInfo.Rounding = 8;
            shadowed.ShadowInfo.Style = ShadowStyle.Solid;
            shadowed.ShadowInfo.Color = Color.FromArgb(120, Color.Black);
            shadowed.ShadowInfo.OffsetX = 6;
            shadowed.ShadowInfo.OffsetY = 6;
            shadowed.ClientPadding.All = 4;
            shadowed.Controls.Add(new Label { Text = "A shadow decorator", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.Transparent });
            page.Controls.Add(shadowed);

            // A group box with a header item (text and image) and a check box inside.
            NGroupBoxEx groupBox = new NGroupBoxEx { Location = new Point(10, 115), Size = new Size(200, 120) };
            groupBox.HeaderItem.Text = "Group box";
            groupBox.HeaderItem.Image = Swatch(Color.OrangeRed);
            groupBox.HeaderFillInfo.Color = Color.Khaki;
            groupBox.Controls.Add(new CheckBox { Text = "Inside the group", Location = new Point(15, 45), AutoSize = true });
            page.Controls.Add(groupBox);

            // A grouper: header and footer bands, a text box laid out between them.
            NGrouper grouper = new NGrouper { Location = new Point(225, 115), Size = new Size(200, 140) };
            grouper.HeaderItem.Text = "Grouper header";
            grouper.FooterItem.Text = "footer";
            grouper.StrokeInfo.Rounding = 6;
            grouper.HeaderStrokeInfo.Rounding = 6;
            grouper.Controls.Add(new TextBox { Text = "Inside the grouper", Dock = DockStyle.Fill, Multiline = true });
            page.Controls.Add(grouper);

            // Track bars: the palette's (classic) renderer with ticks below, and the plain renderer
            // with ticks on both sides; the label follows the value.
            Label value = new Label { Location = new Point(10, 346), AutoSize = true, Text = "Value: 3" };
            NTrackBar track = new NTrackBar { Location = new Point(10, 250), Width = 200 };
            track.TrackBarElement.Value = 3;
            track.TrackBarElement.ValueChanged += delegate { value.Text = "Value: " + track.TrackBarElement.Value; };
            NTrackBar both = new NTrackBar { Location = new Point(10, 300), Width = 200, Renderer = NTrackBarRenderer.Default };
            both.TrackBarElement.TickStyle = TickStyle.Both;
            both.TrackBarElement.Maximum = 20;
            both.TrackBarElement.TickFrequency = 2;
            both.TrackBarElement.Value = 14;
            page.Controls.AddRange(new Control[] { track, both, value });

            // Caption buttons drawn by the popup renderer, and the Office 2003 gripper band.
            PictureBox caption = new PictureBox { Location = new Point(225, 270), Size = new Size(200, 40), Image = PaintCaption() };
            page.Controls.Add(caption);

            // A tooltip at the mouse over this label.
            NTooltip tooltip = new NTooltip();
            Label hover = new Label { Text = "Hover here for a tooltip", Location = new Point(225, 330), AutoSize = true, BorderStyle = BorderStyle.FixedSingle };
            hover.MouseEnter += delegate { tooltip.SetTooltip(hover, "Tooltip", "Shown at the mouse,\nhidden when it leaves."); };
            page.Disposed += delegate { tooltip.Dispose(); };
            page.Controls.Add(hover);
            return page;
        }

        private static Bitmap Swatch(Color color) {
            Bitmap bitmap = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.Clear(color);
            return bitmap;
        }

        private static Bitmap PaintCaption() {
            Bitmap bitmap = new Bitmap(200, 40);
            NCaptionElement element = new NCaptionElement();
            CommonGlyphs[] glyphs = { CommonGlyphs.Minimize, CommonGlyphs.Maximize, CommonGlyphs.Close };
            ItemState[] states = { ItemState.Normal, ItemState.Hot, ItemState.Pressed };
            for (int i = 0; i < glyphs.Length; i++) {
                NFrameCaptionButton button = new NFrameCaptionButton { Glyph = glyphs[i], ItemState = states[i] };
                element.AddChild(button);
            }
            element.Bounds = new Rectangle(0, 12, 200, 28);
            NPopupNotifyRenderer renderer = new NPopupNotifyRenderer { Palette = new NUIPalette() };
            NFillInfo fill = new NFillInfo { FillStyle = FillStyle.Gradient, Gradient1 = Color.White, Gradient2 = Color.LightSteelBlue };
            using (Graphics g = Graphics.FromImage(bitmap)) {
                g.Clear(Color.White);
                renderer.RenderCaption(g, fill, element);
                g.DrawString("Caption buttons", SystemFonts.DefaultFont, Brushes.Black, 4, 18);
            }
            return bitmap;
        }
    }
}
