/*
 * Tests Nevron buttons, check boxes and radio buttons by placing them on a fresh 300x200 form at
 * the screen origin, showing it, and rendering each control with DrawToBitmap. Each rendering is
 * then checked against palette colours or against the glyph ControlPaint draws. State changes come
 * in three ways: setting properties directly, calling the button info's mouse handlers, or sending
 * mouse messages to the control's handle with Click. Every bitmap is rendered again from the
 * control's current state, so each assertion sees the last change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class ButtonTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own form, and Dispose
        /// frees it along with the controls added to it.
        /// </summary>
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(300, 200) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Renders the whole control at its own size into a new bitmap, which the caller must
        /// dispose.
        /// </summary>
        private static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        /// <summary>
        /// Returns the pixel as a packed ARGB int, so comparing it with Color.ToArgb checks the
        /// exact colour, alpha included.
        /// </summary>
        private static int Pixel(Control control, int x, int y)
        {
            using (Bitmap bitmap = Paint(control))
                return bitmap.GetPixel(x, y).ToArgb();
        }

        [Fact]
        public void ButtonDrawsItsStatesInThePaletteColoursAndRaisesClick()
        {
            // Has no Text, so the sample point (40, 5) in this 80x26 button sits in the
            // background, clear of the frame drawn at (0, 0).
            NButton button = new NButton { Size = new Size(80, 26) };
            NPalette palette = button.Palette;
            palette.ColorTable.Control = Color.FromArgb(200, 190, 180);
            palette.ColorTable.ControlLight = Color.FromArgb(250, 240, 200);
            palette.ColorTable.PressedLight = Color.FromArgb(120, 160, 220);
            palette.ColorTable.ControlText = Color.FromArgb(90, 20, 20);
            form.Controls.Add(button);
            form.Show();
            int clicks = 0;
            button.Click += delegate { clicks++; };

            Assert.Equal(palette.ColorTable.Control.ToArgb(), Pixel(button, 40, 5));
            button.State = InteractiveState.Hovered;
            Assert.Equal(palette.ColorTable.ControlLight.ToArgb(), Pixel(button, 40, 5));
            button.State = InteractiveState.Pressed;
            Assert.Equal(palette.ColorTable.PressedLight.ToArgb(), Pixel(button, 40, 5));
            button.State = InteractiveState.Default;
            // Focused or default: framed in the text colour.
            button.NotifyDefault(true);
            Assert.Equal(Color.FromArgb(90, 20, 20).ToArgb(), Pixel(button, 0, 0));
            button.Enabled = false;
            // A disabled button is expected to fill with the plain Control colour again, not a
            // hover or pressed colour.
            Assert.Equal(palette.ColorTable.Control.ToArgb(), Pixel(button, 40, 5));

            button.Enabled = true;
            // Enabled is turned back on first, and the click must then raise Click exactly once.
            button.PerformClick();
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void MouseMovesPressAndReleaseTheButtonInfo()
        {
            NButton button = new NButton { Size = new Size(80, 26) };
            form.Controls.Add(button);
            form.Show();
            NButtonBaseInfo info = button.ButtonProperties;

            // Calls the button info's handlers directly, bypassing window messages; the arguments
            // are left button, one click, x 5, y 5 and wheel delta 0.
            info.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Equal(InteractiveState.Pressed, button.State);
            info.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.NotEqual(InteractiveState.Pressed, button.State);
            // A right-button press must not put the button into the pressed state.
            info.OnMouseDown(new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            Assert.NotEqual(InteractiveState.Pressed, button.State);
        }

        [Fact]
        public void CheckBoxTogglesAndDrawsTheClassicGlyph()
        {
            NCheckBox check = new NCheckBox { Text = "Check", Size = new Size(100, 24) };
            form.Controls.Add(check);
            form.Show();

            Click(check);
            Assert.True(check.Checked);
            AssertGlyph(check, ButtonState.Checked, true);
            // A second click toggles the box back, so the glyph must be the unchecked (Normal)
            // one.
            Click(check);
            Assert.False(check.Checked);
            AssertGlyph(check, ButtonState.Normal, true);
        }

        [Fact]
        public void RadioButtonsOfOneContainerExcludeEachOther()
        {
            // Both buttons share the form as their container; the second sits 30 pixels below the
            // first, and only the first starts checked.
            NRadioButton first = new NRadioButton { Text = "First", Size = new Size(100, 24), Checked = true };
            NRadioButton second = new NRadioButton { Text = "Second", Location = new Point(0, 30), Size = new Size(100, 24) };
            form.Controls.AddRange(new Control[] { first, second });
            form.Show();

            Click(second);
            Assert.True(second.Checked);
            Assert.False(first.Checked);
            AssertGlyph(second, ButtonState.Checked, false);
            AssertGlyph(first, ButtonState.Normal, false);
        }

        // A left click at the middle of the control, through its window procedure.
        private static void Click(Control control)
        {
            // Packs y into the high 16 bits and x into the low ones; for a 100x24 control, x = 50
            // and y = 12, giving (12 << 16) | 50 = 786482.
            IntPtr point = new IntPtr((control.Height / 2 << 16) | control.Width / 2);
            // 0x0201 is WM_LBUTTONDOWN with wParam 1 (left button held); 0x0202 is WM_LBUTTONUP
            // with no buttons held.
            Nevron.Utility.NUser32.SendMessage(control.Handle, 0x0201, new IntPtr(1), point);
            Nevron.Utility.NUser32.SendMessage(control.Handle, 0x0202, IntPtr.Zero, point);
        }

        // The control's glyph is the classic one ControlPaint draws at the 13-pixel check rectangle
        // (vertically centred on the left).
        private static void AssertGlyph(ButtonBase control, ButtonState state, bool checkBox)
        {
            // For a 24-pixel-high control, top = (24 - 13) / 2 = 5, so the rectangle is (0, 5, 13,
            // 13).
            Rectangle rect = new Rectangle(0, (control.Height - 13) / 2, 13, 13);
            using (Bitmap actual = Paint(control))
            using (Bitmap expected = new Bitmap(control.Width, control.Height))
            {
                using (Graphics g = Graphics.FromImage(expected))
                {
                    // The expected bitmap is filled with the control's own colour at x 14, just
                    // right of the glyph, so the background pixels inside the rectangle match too.
                    g.Clear(actual.GetPixel(rect.Right + 1, 0));
                    if (checkBox)
                        ControlPaint.DrawCheckBox(g, rect, state);
                    else
                        ControlPaint.DrawRadioButton(g, rect, state);
                }
                // Only the 13x13 glyph rectangle is compared; the text and everything else are
                // ignored.
                for (int x = rect.Left; x < rect.Right; x++)
                    for (int y = rect.Top; y < rect.Bottom; y++)
                        Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(x, y).ToArgb());
            }
        }
    }
}
