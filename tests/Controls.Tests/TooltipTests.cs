/*
 * Shows an NTooltip for a label on a real form, moving the cursor in code, and checks its delay,
 * position, size and hiding, and that empty text shows nothing.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class TooltipTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        [Fact]
        public void TooltipShowsItsTextAtTheMouseAfterTheDelayAndHidesWhenTheMouseLeaves()
        {
            Label label = new Label { Location = new Point(20, 20), Size = new Size(150, 40) };
            form.Controls.Add(label);
            form.Show();
            FormTests.Pump(() => false, 100);
            // Puts the cursor at (30, 10) inside the label before the tooltip is attached.
            Cursor.Position = label.PointToScreen(new Point(30, 10));
            FormTests.Pump(() => false, 100);

            using (NTooltip tooltip = new NTooltip())
            {
                TooltipControl window = tooltip.TooltipWindow;
                tooltip.SetTooltip(label, "Title", "Body text");
                // Nothing shows at once; the window appears only after the delay, waited for up to
                // 5 s.
                Assert.False(window.IsShown);
                Assert.True(FormTests.Pump(() => window.IsShown, 5000));
                Assert.True(window.Visible);
                Point mouse = Control.MousePosition;
                Assert.Equal(mouse.X, window.Left);
                // The top sits three quarters of the cursor's height below the mouse, in integer
                // steps: a 32-pixel cursor gives 32 / 4 = 8, times 3 = 24.
                Assert.Equal(mouse.Y + 3 * (Cursor.Current.Size.Height / 4), window.Top);
                Size title = TextRenderer.MeasureText("Title", window.TitleItem.Font), body = TextRenderer.MeasureText("Body text", window.BodyItem.Font);
                // Width is the wider of the two measured texts plus 10, height both texts stacked
                // plus 10.
                Assert.Equal(new Size(Math.Max(title.Width, body.Width) + 10, title.Height + body.Height + 10), window.Size);
                Assert.Equal(window.TitleItem.Bottom, window.BodyItem.Bounds.Top);

                // (300, 250) lies outside the label, which covers (20, 20) to (170, 60).
                Cursor.Position = form.PointToScreen(new Point(300, 250));
                Assert.True(FormTests.Pump(() => !window.IsShown, 5000));
                Assert.False(window.Visible);

                // Nothing to show: no tooltip.
                tooltip.SetTooltip(label, "", "");
                // Waits 700 ms, then checks that no window appeared for an empty title and body.
                FormTests.Pump(() => false, 700);
                Assert.False(window.IsShown);
            }
        }
    }
}
