/*
 * Tests the option buttons: NOptionButton's face and arrow, its command drop-down, and its arrow
 * drawing and width limits. It also tests NColorButton in drop-down and modal modes, and
 * NControlDropDownButton hosting a control. Clicks are real input sent through xdotool.
 * ClickAndAct runs each test's action from a timer while the drop-down's own loop is running, with
 * a second timer to end that loop. The form sits at the screen origin so button points convert to
 * fixed screen positions.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class OptionButtonTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(300, 200) };

        public void Dispose()
        {
            form.Dispose();
        }

        private static void Xdotool(string args, bool wait)
        {
            // With wait set, the call blocks until xdotool exits or 5 s pass; otherwise it returns
            // at once so keys can arrive while a menu loop runs.
            Process process = Process.Start("xdotool", args);
            if (wait)
                process.WaitForExit(5000);
        }

        /// <summary>
        /// Clicks the button at pt with the mouse. A drop-down's loop runs until it closes, so act
        /// runs on a timer tick inside it; a later tick ends the menu's loop should act not close it.
        /// </summary>
        private static void ClickAndAct(NOptionButton button, Point pt, Action act)
        {
            // Both timers are started on this thread before the click, so their ticks are
            // delivered inside whichever message loop is running then, including a drop-down's;
            // the action comes at 300 ms and the guard at 4000 ms.
            Timer timer = new Timer { Interval = 300 }, guard = new Timer { Interval = 4000 };
            // Stopping first makes the action run only once.
            timer.Tick += delegate { timer.Stop(); act(); };
            guard.Tick += delegate
            {
                guard.Stop();
                NColorButton colour = button as NColorButton;
                (colour != null ? colour.m_Menu : button.m_ContextMenu).ExitLoop();
            };
            timer.Start();
            guard.Start();
            Point at = button.PointToScreen(pt);
            // Waiting lets xdotool finish sending the click before the pump starts handling it.
            Xdotool("mousemove " + at.X + " " + at.Y + " click 1", true);
            FormTests.Pump(() => false, 1500);
            timer.Dispose();
            guard.Dispose();
        }

        [Fact]
        public void OptionButtonClicksOnItsFaceAndDropsDownItsCommandsFromItsArrow()
        {
            // At 100 by 26, (30,13) lies on the face and (90,13) on the arrow part at the right.
            NOptionButton button = new NOptionButton { Text = "Save", Size = new Size(100, 26), Location = new Point(10, 10) };
            NCommand save = new NCommand { Properties = { Text = "Save" } }, saveAs = new NCommand { Properties = { Text = "Save As" } };
            button.Commands.Add(save);
            button.Commands.Add(saveAs);
            form.Controls.Add(button);
            form.Show();
            int clicks = 0, arrowClicks = 0, closed = 0;
            NCommand clicked = null;
            button.Click += delegate { clicks++; };
            button.ArrowClick += delegate { arrowClicks++; };
            button.CommandClick += delegate(object sender, CommandEventArgs e) { clicked = e.Command; };
            button.CloseDropDown += delegate { closed++; };

            // A face click raises Click only; nothing drops down, so CloseDropDown does not fire.
            ClickAndAct(button, new Point(30, 13), delegate { });
            Assert.Equal(1, clicks);
            Assert.Equal(0, closed);

            // The arrow drops the menu down; the keys choose its second command.
            bool dropped = false;
            ClickAndAct(button, new Point(90, 13), delegate
            {
                // Read inside the menu's loop, while the drop-down is open.
                dropped = button.m_bDroppedDown && button.m_ContextMenu.Visible;
                Xdotool("key Down Down Return", false);
            });
            Assert.True(dropped);
            Assert.Equal(1, clicks);
            Assert.Equal(1, arrowClicks);
            Assert.Same(saveAs, clicked);
            Assert.Equal(1, closed);
            Assert.False(button.m_bDroppedDown);
            Assert.NotEqual(InteractiveState.Pressed, button.State);
        }

        [Fact]
        public void WithoutArrowClickOptionsEveryClickShowsTheOptionsAndHidingTwiceClosesOnce()
        {
            // With ArrowClickOptions off, the whole button drops the options, so a face click
            // raises no Click.
            NOptionButton button = new NOptionButton { Text = "Save", Size = new Size(100, 26), Location = new Point(10, 10), ArrowClickOptions = false };
            button.Commands.Add(new NCommand { Properties = { Text = "Save" } });
            form.Controls.Add(button);
            form.Show();
            int clicks = 0, closed = 0;
            bool dropped = false;
            button.Click += delegate { clicks++; };
            button.CloseDropDown += delegate { closed++; };

            ClickAndAct(button, new Point(30, 13), delegate
            {
                dropped = button.m_bDroppedDown;
                // The second call finds nothing open and raises nothing.
                button.HideOptions();
                button.HideOptions();
            });
            Assert.True(dropped);
            Assert.Equal(0, clicks);
            // HideOptions raises it, and so does the drop-down returning from its menu.
            Assert.Equal(2, closed);
            button.HideOptions();
            Assert.Equal(2, closed);
        }

        [Fact]
        public void ArrowIsDrawnInTheTextColourInDropDownModeAndItsWidthIsKeptInRange()
        {
            NOptionButton button = new NOptionButton { Size = new Size(100, 26) };
            button.Palette.ColorTable.ControlText = Color.FromArgb(150, 20, 30);
            form.Controls.Add(button);
            form.Show();

            // The arrow rect is 14 wide, 2 pixels in from the right: the arrow's top row runs through (88, 11).
            using (Bitmap bitmap = new Bitmap(100, 26))
            {
                // DrawToBitmap renders the control without reading the screen; the arrow rect
                // spans x 84 to 97 (100 - 2 - 14 = 84), so (88,11) lies inside it.
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 26));
                Assert.Equal(Color.FromArgb(150, 20, 30).ToArgb(), bitmap.GetPixel(88, 11).ToArgb());
            }
            // In Modal mode the same pixel is no longer in the text colour.
            button.Mode = OptionButtonMode.Modal;
            using (Bitmap bitmap = new Bitmap(100, 26))
            {
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 26));
                Assert.NotEqual(Color.FromArgb(150, 20, 30).ToArgb(), bitmap.GetPixel(88, 11).ToArgb());
            }

            // ArrowWidth is clamped to 10 through 90: 3 becomes 10 and 95 becomes 90.
            button.ArrowWidth = 3;
            Assert.Equal(10, button.ArrowWidth);
            button.ArrowWidth = 95;
            Assert.Equal(90, button.ArrowWidth);
            button.ShowArrow = false;
            Assert.Equal(Rectangle.Empty, button.ArrowRect);
        }

        [Fact]
        public void ColorButtonPicksAColourFromItsDropDownAndPaintsIt()
        {
            NColorButton button = new NColorButton { Size = new Size(100, 26), Location = new Point(10, 10) };
            form.Controls.Add(button);
            form.Show();
            Color changed = Color.Empty;
            button.ColorChanged += delegate { changed = button.Color; };
            Assert.Equal(Color.White, button.Color);

            // A click on the face opens the picker too; a cell of its pane picks the colour.
            bool dropped = false;
            ClickAndAct(button, new Point(30, 13), delegate
            {
                dropped = button.m_Menu.Visible;
                // Setting the pane's Color picks it as choosing a cell would; the button takes it
                // and raises ColorChanged.
                button.GetColorPane().Color = Color.FromArgb(255, 0, 0);
            });
            Assert.True(dropped);
            Assert.Equal(Color.FromArgb(255, 0, 0), button.Color);
            Assert.Equal(button.Color, changed);
            using (Bitmap bitmap = new Bitmap(100, 26))
            {
                button.DrawToBitmap(bitmap, new Rectangle(0, 0, 100, 26));
                // (20,12) lies where the button paints its colour.
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bitmap.GetPixel(20, 12).ToArgb());
            }
        }

        [Fact]
        public void ColorButtonDroppedDownAndClosedWithEscapeRaisesNoColorChanged()
        {
            // SteelBlue is set first so an unchanged colour can be told apart from the default
            // white.
            NColorButton button = new NColorButton { Color = Color.SteelBlue, Size = new Size(100, 26), Location = new Point(10, 10) };
            form.Controls.Add(button);
            form.Show();
            int changed = 0;
            button.ColorChanged += delegate { changed++; };

            bool dropped = false;
            ClickAndAct(button, new Point(90, 13), delegate
            {
                dropped = button.m_Menu.Visible;
                // Sent without waiting, so Escape arrives while the menu's loop runs.
                Xdotool("key Escape", false);
            });
            Assert.True(dropped);
            Assert.False(button.m_Menu.Visible);
            Assert.Equal(0, changed);
            Assert.Equal(Color.SteelBlue, button.Color);
        }

        [Fact]
        public void ColorButtonInModalModePicksFromTheColourDialogAndKeepsItsCommandsAndCellSizeToItself()
        {
            NColorButton button = new NColorButton { Size = new Size(100, 26), Location = new Point(10, 10), Mode = OptionButtonMode.Modal };
            form.Controls.Add(button);
            form.Show();
            bool dialog = false;
            // In Modal mode a click shows an NColorDialog; the callback sets its pane's colour,
            // which the button ends up with.
            Timer timer = EvaluationScreen.WhenShown<NColorDialog>(300, delegate(NColorDialog colours)
            {
                dialog = true;
                colours.m_Pane.Color = Color.FromArgb(0, 128, 0);
            });
            button.PerformClick();
            timer.Dispose();
            Assert.True(dialog);
            Assert.Equal(Color.FromArgb(0, 128, 0), button.Color);

            // Reading Commands on a colour button throws, and so does a CellSize of 3 by 10; a
            // valid size is passed on to the colour pane as MinimumCommandSize.
            Assert.Throws<ArgumentException>(() => button.Commands);
            Assert.Throws<ArgumentException>(() => button.CellSize = new Size(3, 10));
            button.CellSize = new Size(24, 24);
            Assert.Equal(new Size(24, 24), button.GetColorPane().MinimumCommandSize);
        }

        [Fact]
        public void ControlDropDownButtonDropsDownItsControlClosedByEnterOrEscape()
        {
            ListBox list = new ListBox { Size = new Size(120, 60) };
            list.Items.AddRange(new object[] { "Small", "Medium", "Large" });
            NControlDropDownButton button = new NControlDropDownButton { Size = new Size(100, 26), Location = new Point(10, 10), DropDownControl = list };
            form.Controls.Add(button);
            form.Show();
            int closed = 0;
            button.CloseDropDown += delegate { closed++; };
            // Assigning DropDownControl moves the list into the button's drop-down menu at once.
            Assert.Same(button.m_ContextMenu, list.Parent);

            // The list fills the drop-down; Down, Down highlight its second entry, Enter keeps it.
            bool shown = false;
            int left = -1;
            ClickAndAct(button, new Point(90, 13), delegate
            {
                shown = list.Visible && button.m_ContextMenu.Visible;
                // left is the list's offset in the drop-down; a value of 0 to 3 shows it fills the
                // drop-down from its left side.
                left = list.Left;
                Xdotool("key Down Down Return", false);
            });
            Assert.True(shown);
            Assert.InRange(left, 0, 3);
            Assert.Equal("Medium", list.SelectedItem);
            // Enter ends the drop-down with DialogResult.OK and Escape with Cancel, and each close
            // raises CloseDropDown once.
            Assert.Equal(DialogResult.OK, button.DialogResult);
            Assert.Equal(1, closed);

            ClickAndAct(button, new Point(90, 13), delegate { Xdotool("key Escape", false); });
            Assert.Equal(DialogResult.Cancel, button.DialogResult);
            Assert.Equal(2, closed);
        }

        [Fact]
        public void ControlDropDownButtonKeepsItsControlAndRefusesTopLevelFormsAndNoControlDropsNothing()
        {
            Panel panel = new Panel { Dock = DockStyle.Fill };
            NControlDropDownButton button = new NControlDropDownButton { Size = new Size(100, 26) };
            panel.Controls.Add(button);
            form.Controls.Add(panel);
            int closed = 0;
            button.CloseDropDown += delegate { closed++; };
            // With no control set, ShowOptions drops nothing down and raises no CloseDropDown.
            button.ShowOptions();
            Assert.Equal(0, closed);

            Assert.Throws<ArgumentException>(() => button.DropDownControl = new Form());
            // The panel holding the button is not taken either: DropDownControl stays null,
            // without an exception.
            button.DropDownControl = panel;
            Assert.Null(button.DropDownControl);
            Assert.Throws<ArgumentException>(() => button.Commands);

            // The control is put into the drop-down; released, it is let go.
            TextBox text = new TextBox();
            // A control given to the button is moved into its drop-down menu; setting null takes
            // it out again, leaving it with no parent.
            button.DropDownControl = text;
            Assert.Same(button.m_ContextMenu, text.Parent);
            button.DropDownControl = null;
            Assert.Null(text.Parent);
        }
    }
}
