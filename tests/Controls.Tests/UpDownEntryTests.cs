/*
 * Checks NNumericUpDown stepping by its spin buttons and arrow keys within its range, and
 * NEntryBox placing its edit box for each label relation. Clicks and keys are sent as window
 * messages straight to the child controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;
using Xunit;

namespace Controls.Tests
{
    public class UpDownEntryTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(300, 200) };

        public void Dispose()
        {
            form.Dispose();
        }

        // A left click at point of the control, through its window procedure.
        private static void Click(Control control, Point point)
        {
            // Client coordinates packed y high and x low; (40, 2) gives 0x00020028.
            IntPtr lParam = new IntPtr((point.Y << 16) | point.X);
            // 0x0201 and 0x0202 are the left button down and up messages; the 1 sent with the down
            // one marks the left button as held.
            NUser32.SendMessage(control.Handle, 0x0201, new IntPtr(1), lParam);
            NUser32.SendMessage(control.Handle, 0x0202, IntPtr.Zero, lParam);
            Application.DoEvents();
        }

        [Fact]
        public void NumericUpDownStepsItsValueWithItsButtonsAndKeysWithinItsRange()
        {
            NNumericUpDown upDown = new NNumericUpDown { Width = 80, Minimum = 0, Maximum = 20, Increment = 5, Value = 10 };
            form.Controls.Add(upDown);
            form.Show();
            Application.DoEvents();
            // The spin buttons are taken to be the first child and the text box the second.
            Control spin = upDown.Controls[0], edit = upDown.Controls[1];

            // 2 px from the top is the up button: 10 plus the increment of 5 gives 15.
            Click(spin, new Point(spin.Width / 2, 2));
            Assert.Equal(15m, upDown.Value);
            Click(spin, new Point(spin.Width / 2, spin.Height - 2));
            Assert.Equal(10m, upDown.Value);

            // Key-down messages for Up go to the text box: 10 becomes 15, then 20, and the third
            // press stays at Maximum 20.
            NUser32.SendMessage(edit.Handle, 0x0100, new IntPtr((int)Keys.Up), IntPtr.Zero);
            NUser32.SendMessage(edit.Handle, 0x0100, new IntPtr((int)Keys.Up), IntPtr.Zero);
            NUser32.SendMessage(edit.Handle, 0x0100, new IntPtr((int)Keys.Up), IntPtr.Zero);
            Assert.Equal(20m, upDown.Value);
            NUser32.SendMessage(edit.Handle, 0x0100, new IntPtr((int)Keys.Down), IntPtr.Zero);
            Assert.Equal(15m, upDown.Value);
        }

        [Fact]
        public void EntryBoxLaysOutItsLabelAndEntryControlAsTheRelationSays()
        {
            NEntryBox entry = new NEntryBox { Text = "Name:", Size = new Size(200, 60) };
            form.Controls.Add(entry);
            form.Show();
            Application.DoEvents();
            TextBox edit = entry.EditControl;

            // Label first: in the 200-wide box the edit starts past 40 and ends past 190.
            entry.LabelControlRelation = LabelControlRelation.LabelBeforeControl;
            Assert.True(edit.Left > entry.Width / 5);
            Assert.True(edit.Right > entry.Width - 10);

            // Edit first: it starts before 10 and ends before 160.
            entry.LabelControlRelation = LabelControlRelation.ControlBeforeLabel;
            Assert.True(edit.Left < 10);
            Assert.True(edit.Right < entry.Width - entry.Width / 5);

            // Label above: the edit's top is below 15 and it spans more than 180 of the 200.
            entry.LabelControlRelation = LabelControlRelation.LabelAboveControl;
            Assert.True(edit.Top > 15);
            Assert.True(edit.Width > entry.Width - 20);
        }
    }
}
