/*
 * Draws an up and a pressed down spin button straight onto a 16 × 20 bitmap with NUpDownRenderer,
 * then samples pixels to check the arrows' shape in the colour set as the palette's control text.
 */
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class UpDownRendererTests
    {
        [Fact]
        public void UpDownRendererDrawsTheSpinButtonsArrows()
        {
            Color arrow = Color.FromArgb(0, 0, 200);
            using (NumericUpDown upDown = new NumericUpDown())
            using (Bitmap bitmap = new Bitmap(16, 20))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                NUpDownRenderer renderer = new NUpDownRenderer(upDown);
                renderer.m_Palette.ColorTable.ControlText = arrow;
                // The up button fills the top half and the down one the bottom half, each with a
                // 10 × 6 arrow box inside.
                NSpinButton up = new NSpinButton(upDown) { m_Direction = Direction.Up, hitBounds = new Rectangle(0, 0, 16, 10), arrowBounds = new Rectangle(3, 2, 10, 6) };
                // The down button is pressed, and its arrow must still be drawn in the same
                // colour.
                NSpinButton down = new NSpinButton(upDown) { m_Direction = Direction.Down, hitBounds = new Rectangle(0, 10, 16, 10), arrowBounds = new Rectangle(3, 12, 10, 6), m_State = InteractiveState.Pressed };
                g.Clear(Color.White);
                renderer.DrawButton(g, up);
                renderer.DrawButton(g, down);

                // Each arrow is wide at its base and points away from it.
                Assert.Equal(arrow.ToArgb(), bitmap.GetPixel(5, 6).ToArgb());
                Assert.NotEqual(arrow.ToArgb(), bitmap.GetPixel(4, 3).ToArgb());
                Assert.Equal(arrow.ToArgb(), bitmap.GetPixel(5, 13).ToArgb());
                Assert.NotEqual(arrow.ToArgb(), bitmap.GetPixel(5, 16).ToArgb());
            }
        }
    }
}
