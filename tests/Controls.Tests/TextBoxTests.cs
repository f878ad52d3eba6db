/*
 * Puts NTextBox, NShortcutTextBox and NRichTextBox controls on a real form at the screen's
 * top-left and checks them through their window procedures, pixels read off the screen, and real
 * input. Typed text goes in as WM_CHAR messages sent straight to each handle. Borders are checked
 * by sampling screen pixels around each box's left edge. The key combination and the right click
 * come from xdotool or the FormTests helpers. Context menus are read from inside their own menu
 * loop by a WinForms timer that is started before the menu opens and also ends that loop.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;
using Xunit;

namespace Controls.Tests
{
    public class TextBoxTests : IDisposable
    {
        private const int WM_CHAR = 0x0102, WM_CONTEXTMENU = 0x007B;
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Sends one WM_CHAR per character, synchronously, so the text is in the control when this
        /// returns and no focus or keyboard is needed; an empty string sends nothing.
        /// </summary>
        private static void Type(Control box, string text)
        {
            foreach (char c in text)
                NUser32.SendMessage(box.Handle, WM_CHAR, c, 0);
        }

        /// <summary>
        /// Reads one pixel off the screen at (x, y) from the control's top-left corner, found
        /// through its parent, so negative offsets sample what lies just outside the control. The
        /// control must be shown, painted and uncovered, or the read returns whatever else is on
        /// the display there.
        /// </summary>
        private static Color ScreenPixel(Control control, int x, int y)
        {
            Point origin = control.Parent.PointToScreen(control.Location);
            using (Bitmap bitmap = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.CopyFromScreen(origin.X + x, origin.Y + y, 0, 0, new Size(1, 1));
                return bitmap.GetPixel(0, 0);
            }
        }

        [Fact]
        public void TextBoxesTakeTypedTextAndShowTheirBorderAndContextMenu()
        {
            NTextBox text = new NTextBox { Location = new Point(10, 10), Size = new Size(150, 24) };
            NShortcutTextBox shortcut = new NShortcutTextBox { Location = new Point(10, 50), Size = new Size(150, 24) };
            NRichTextBox rich = new NRichTextBox { Location = new Point(10, 90), Size = new Size(150, 60) };
            form.Controls.AddRange(new Control[] { text, shortcut, rich });
            form.Show();
            Application.DoEvents();

            Type(text, "abc");
            Type(rich, "xyz");
            Assert.Equal("abc", text.Text);
            Assert.Equal("xyz", rich.Text);
            // The box keeps the height it was given, and the border is painted around its text.
            Assert.Equal(24, text.Height);
            // Lets the boxes paint before their pixels are read from the screen.
            Application.DoEvents();
            foreach (Control box in new Control[] { text, shortcut, rich })
            {
                // At mid height, x = 0 must be the border: it differs from the pixel two to the
                // left, outside the box, and from the back colour, while the pixel four in from
                // the right is plain back colour. For the 24-high text box the sampled row is y =
                // 12.
                Color border = ScreenPixel(box, 0, box.Height / 2);
                Assert.NotEqual(ScreenPixel(box, -2, box.Height / 2), border);
                Assert.NotEqual(box.BackColor.ToArgb(), border.ToArgb());
                Assert.Equal(box.BackColor.ToArgb(), ScreenPixel(box, box.Width - 4, box.Height / 2).ToArgb());
            }

            // The shortcut box takes a key combination (read on key up), not typed characters.
            Type(shortcut, "q");
            Assert.Equal("", shortcut.Text);
            Point at = shortcut.PointToScreen(new Point(20, 10));
            // A real left click gives the box focus before Ctrl+S is pressed and released; the
            // wait for xdotool is capped at five seconds.
            using (System.Diagnostics.Process keys = System.Diagnostics.Process.Start("xdotool", "mousemove " + at.X + " " + at.Y + " click 1 sleep 0.2 keydown ctrl keydown s keyup s keyup ctrl"))
                keys.WaitForExit(5000);
            // Gives the queued key events time to be handled before the text is read.
            FormTests.Pump(() => false, 300);
            // Compares with NShortcut's own text for Ctrl+S, so the test does not depend on how
            // that text is formatted.
            Assert.Equal(new NShortcut(Keys.S, Keys.Control).ToString(), shortcut.Text);

            // A right click shows the context menu; its Select All selects the text.
            string[] shown = null;
            // A WinForms timer ticks on the UI thread, so it can still fire while the menu's loop
            // runs inside the SendMessage below.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                timer.Stop();
                NContextMenu menu = text.m_ContextMenu;
                // Collects the texts of the enabled commands only; disabled ones are left out of
                // shown.
                shown = menu.Commands.Cast<NCommand>().Where(c => c.isEnabled).Select(c => c.m_Properties.m_sText).ToArray();
                // Takes the last command to be Select All; the selection assertion below confirms
                // it acted.
                NCommand selectAll = menu.Commands.Cast<NCommand>().Last();
                menu.m_Menu.OnCommandClick(new CommandEventArgs(selectAll));
                // Ends the menu loop so the WM_CONTEXTMENU call below can return.
                menu.m_Menu.ExitLoop();
            };
            timer.Start();
            // Opens the menu through the box's window procedure, passing the box's own handle as
            // the window clicked; the timer's tick closes it again.
            NUser32.SendMessage(text.Handle, WM_CONTEXTMENU, text.Handle.ToInt32(), 0);
            timer.Dispose();

            // shown stays null if the tick never ran while the menu was up.
            Assert.NotNull(shown);
            Assert.Contains("Select &All", shown);
            Assert.DoesNotContain("&Copy", shown);
            // 3 is the whole length of "abc", so Select All acted on the text box.
            Assert.Equal(3, text.SelectionLength);
        }

        [Fact]
        public void RichTextBoxShowsItsContextMenuOnARightClickWithAnEmptyClipboard()
        {
            NRichTextBox rich = new NRichTextBox { Location = new Point(10, 10), Size = new Size(150, 60), Text = "abc" };
            form.Controls.Add(rich);
            form.Show();
            Application.DoEvents();

            // Mono gives no clipboard data object while nothing was copied: the menu still shows, without Paste.
            string[] shown = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Polls every 100 ms until the menu is up, since the real clicks arrive at no
                // fixed time.
                if (!rich.isShowingContextMenu)
                    return;
                timer.Stop();
                shown = rich.m_ContextMenu.Commands.Cast<NCommand>().Where(c => c.isEnabled).Select(c => c.m_Properties.m_sText).ToArray();
                rich.m_ContextMenu.m_Menu.ExitLoop();
            };
            timer.Start();
            Point at = rich.PointToScreen(new Point(20, 20));
            // A left click first, then, 0.2 s later, the right click that opens the menu.
            FormTests.Mouse("mousemove " + at.X + " " + at.Y + " click 1 sleep 0.2 click 3");
            timer.Dispose();

            Assert.NotNull(shown);
            Assert.DoesNotContain("&Paste", shown);
        }
    }
}
