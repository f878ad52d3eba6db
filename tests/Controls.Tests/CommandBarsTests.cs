/*
 * Tests the command bars manager on a live form. The constructor builds a menu bar with File and
 * View, where View's Zoom item holds a sub-menu. It also builds a Standard toolbar with two
 * buttons, a combo box and a hosted track bar, then shows the form and waits until the form is
 * active. Most tests script real input through xdotool, aiming at points that At works out from
 * each command's stored bounds; Drive then pumps messages until the manager's CommandClicked
 * handler records a command. The other tests check layout, lookup by ID, and saving and loading
 * bar state through a temporary file. xUnit makes a new instance for each test, so the form and
 * manager are built and disposed for every test.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    // Command bars on a form, driven with real input (xdotool on the test's X display): the menu
    // loop pumps the queue itself, so the test pumps until a command is clicked. A window manager
    // makes the form active, as keys reach the bars only then.
    public class CommandBarsTests : IDisposable, IClassFixture<WindowManager>
    {
        /// <summary>
        /// A manual start position keeps the form at the given location, so its screen place does
        /// not depend on default window placement.
        /// </summary>
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(500, 300) };
        private readonly NCommandBarsManager manager;
        private readonly NMenuBar menu;
        private readonly NDockingToolbar toolbar;
        /// <summary>
        /// Tests reach menu items by index: file.Commands[1] is Open, view.Commands[1] is Zoom.
        /// </summary>
        private readonly NCommand file, view;
        private readonly NControlHostCommand host = new NControlHostCommand();
        /// <summary>
        /// Set by the CommandClicked handler and reset by Drive; null means no command has been
        /// clicked since the last reset.
        /// </summary>
        private NCommand clicked;

        public CommandBarsTests()
        {
            manager = new NCommandBarsManager(form);
            // Drive polls this field to know when scripted input has clicked something.
            manager.CommandClicked += delegate(object sender, CommandEventArgs e) { clicked = e.Command; };
            menu = new NMenuBar(manager);
            // The ampersands mark the mnemonic letters that the keyboard tests press (alt+f, then
            // o for Open). The IDs, such as 102 for Open, are what the lookup and state tests
            // search for.
            file = Command("&File", 100, Command("&New", 101), Command("&Open", 102), Command("&Save", 103));
            // Zoom (310) is View's second item and holds Zoom in (311) and Zoom out (312). Tests
            // reach Zoom in by arrows, by hovering and by the mnemonics z then i.
            view = Command("&View", 300, Command("&Toolbar", 301), Command("&Zoom", 310, Command("Zoom &in", 311), Command("Zoom &out", 312)));
            menu.Commands.AddRange(new[] { file, view });
            manager.Toolbars.Add(menu);
            toolbar = new NDockingToolbar(manager) { Text = "Standard" };
            // AutoSize is off so the track bar keeps its 100 by 22 size, which the first test
            // compares with the host command's bounds.
            host.SetControl(new TrackBar { AutoSize = false, Size = new Size(100, 22) });
            // Order matters: index 0 is New, 1 is Open, 2 the combo box and 3 the host. Tests
            // click Commands[1], and the state test checks the texts of the first two.
            toolbar.Commands.AddRange(new[] { Command("New", 1), Command("Open", 2), new NComboBoxCommand(), host });
            manager.Toolbars.Add(toolbar);
            form.Show();
            FormTests.Pump(() => Form.ActiveForm == form, 15000);
        }

        public void Dispose()
        {
            // The manager closes its floating toolbars' windows too.
            manager.Dispose();
            form.Dispose();
        }

        /// <summary>
        /// Leaf commands pass no sub-commands; params then gives an empty array, so AddRange adds
        /// nothing.
        /// </summary>
        private static NCommand Command(string text, int id, params NCommand[] subCommands)
        {
            NCommand command = new NCommand();
            command.Properties.Text = text;
            command.Properties.ID = id;
            command.Commands.AddRange(subCommands);
            return command;
        }

        /// <summary>
        /// Turns a client point into an xdotool mousemove argument. For example, a control at
        /// screen (10, 40) with point (5, 5) gives "mousemove 15 45".
        /// </summary>
        private static string At(Control control, Point point)
        {
            Point screen = control.PointToScreen(point);
            return "mousemove " + screen.X + " " + screen.Y;
        }

        /// <summary>
        /// Aims at the middle of the command's bounds, given in its parent's coordinates. Bounds
        /// (20, 2, 40, 20) give the point (40, 12), using integer division.
        /// </summary>
        private static string At(NCommand command)
        {
            Rectangle bounds = command.m_State.m_Bounds;
            return At(command.m_Parent, new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2));
        }

        // Starts the input and pumps until a command is clicked (or 15 seconds pass).
        private NCommand Drive(string xdotool)
        {
            // Clearing first stops a click left over from an earlier Drive in the same test from
            // counting as this one.
            clicked = null;
            // With UseShellExecute off, xdotool is started directly with the script as its
            // argument string.
            using (Process input = Process.Start(new ProcessStartInfo("xdotool", xdotool) { UseShellExecute = false }))
            {
                FormTests.Pump(() => clicked != null, 15000);
                // Lets the rest of the script, such as a trailing sleep, end before the process
                // object is disposed.
                input.WaitForExit(5000);
            }
            // Null here means the wait ended with no command clicked.
            return clicked;
        }

        [Fact]
        public void BarsDockAtTheTopAndAClickedToolbarCommandRaisesCommandClicked()
        {
            NToolbarDock top = manager.GetDock(DockStyle.Top);
            Assert.Same(top, menu.Parent);
            Assert.Same(top, toolbar.Parent);
            // The toolbar must lie wholly below the menu bar's row, not overlap it.
            Assert.True(toolbar.Top >= menu.Bottom);
            // A hosted control is measured as itself and sits at its command.
            Assert.Equal(host.HostedControl.Size, host.m_State.m_Bounds.Size);
            Assert.Equal(host.m_State.m_Bounds.Location, host.HostedControl.Location);
            Assert.Same(toolbar, host.HostedControl.Parent);

            // Moves to the Open button's centre, waits 0.3 s for the hover, then clicks.
            Assert.Same(toolbar.Commands[1], Drive(At(toolbar.Commands[1]) + " sleep 0.3 click 1"));

            // A command whose toolbar refuses the check stays unchecked.
            RefusingToolbar refusing = new RefusingToolbar(manager);
            refusing.Commands.Add(Command("Bold", 7));
            // The setter throws because the owning toolbar's CanAcceptPropertyChange returns false
            // for Checked; the next line shows the value was not kept.
            Assert.Throws<ArgumentException>(() => refusing.Commands[0].Checked = true);
            Assert.False(refusing.Commands[0].Checked);
        }

        /// <summary>
        /// Accepts every property change except the one named "Checked".
        /// </summary>
        private class RefusingToolbar : NDockingToolbar
        {
            public RefusingToolbar(NCommandBarsManager manager) : base(manager)
            {
            }

            public override bool CanAcceptPropertyChange(string propName, object value)
            {
                return propName != "Checked";
            }
        }

        [Fact]
        public void PressingAMenuOpensItsMenuAndReleasingOnAnItemClicksIt()
        {
            // File's bounds are in menu bar coordinates, and At(menu, ...) uses the same
            // coordinates. For example, with a bottom of 24 the target y is 24 + 2 + 22 + 11 = 59,
            // the middle of the second item.
            Rectangle bounds = file.m_State.m_Bounds;
            // Open is the second item: the menu opens under File, its items about 22 pixels high.
            string open = At(menu, new Point(bounds.X + 30, bounds.Bottom + 2 + 22 + 11));
            // A single press-drag-release gesture: the button goes down on File, the menu gets 0.8
            // s to open, and the button is released over Open.
            Assert.Same(file.Commands[1], Drive(At(file) + " sleep 0.3 mousedown 1 sleep 0.8 " + open + " sleep 0.5 mouseup 1"));
        }

        [Fact]
        public void KeysMoveThroughAMenuAndOpenASubMenu()
        {
            // Down to Zoom (the second item), Right opens its menu on Zoom in, Enter clicks it.
            NCommand zoom = view.Commands[1];
            // A menu opened by a click starts with nothing selected, so the first Down selects
            // Toolbar and the second selects Zoom.
            Assert.Same(zoom.Commands[0], Drive(At(view) + " sleep 0.3 click 1 sleep 0.8 key Down sleep 0.2 key Down sleep 0.2 key Right sleep 0.8 key Return"));
        }

        [Fact]
        public void SubMenuOpensWhileHoveredAndItsCommandRuns()
        {
            NCommand zoom = view.Commands[1];
            Rectangle bounds = view.m_State.m_Bounds;
            // Same offset as Open in the press test, which here is the middle of View's second
            // item, Zoom.
            Point zoomPoint = new Point(bounds.X + 30, bounds.Bottom + 2 + 22 + 11);
            // The sub-menu opens to the right of Zoom, Zoom in level with it.
            Point zoomIn = new Point(zoomPoint.X + 120, zoomPoint.Y);
            // The pointer rests 1.5 s on Zoom so the sub-menu opens on hover. It passes a point 60
            // pixels to the right, reaches Zoom in at 120 and clicks after 0.8 s.
            Assert.Same(zoom.Commands[0], Drive(At(view) + " sleep 0.3 click 1 sleep 0.8 " + At(menu, zoomPoint) + " sleep 1.5 " + At(menu, new Point(zoomPoint.X + 60, zoomPoint.Y)) + " sleep 0.3 " + At(menu, zoomIn) + " sleep 0.8 click 1"));
        }

        [Fact]
        public void CustomizeShortcutOpensTheCustomizeFormAndACommandsShortcutClicksIt()
        {
            // Ctrl+S now belongs to Save (file.Commands[2]) and clicks it with no menu open.
            file.Commands[2].Properties.Shortcut = new NShortcut(Keys.S, Keys.Control);
            Assert.Same(file.Commands[2], Drive("key ctrl+s"));

            // Ctrl+Shift+E opens the Customize form; the wait ends once that form exists and is
            // visible.
            using (Process input = Process.Start("xdotool", "key ctrl+shift+e"))
                FormTests.Pump(() => manager.CustomizeForm != null && manager.CustomizeForm.Visible, 15000);
            Assert.True(manager.IsEditing);
            // Closing here keeps the Customize form from outliving the test.
            manager.CustomizeForm.Close();
        }

        [Fact]
        public void ASecondClickOnAnOpenMenusTitleClosesIt()
        {
            NCommand popped = null;
            // Starts true, so the assertion passes only if the timer read LoopActive as false.
            bool open = true;
            manager.CommandPopup += delegate(object sender, CommandEventArgs e) { popped = e.Command; };
            // A timer (it ticks in the menu loop too) looks once the input has ended, then ends any loop.
            using (Process input = Process.Start("xdotool", At(file) + " sleep 0.3 click 1 sleep 0.8 click 1 sleep 0.5"))
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Acts only after xdotool has exited. The Enabled check keeps a tick that was
                    // queued before Stop from running the check again.
                    if (!input.HasExited || !timer.Enabled)
                        return;
                    timer.Stop();
                    // The state is read before ExitLoop, so it reflects what the second click
                    // left.
                    open = menu.LoopActive;
                    // Ending any loop still running keeps the test from hanging when the second
                    // click did not close the menu.
                    menu.ExitLoop();
                };
                timer.Start();
                // The pump ends once the timer has stopped, that is, after the check has run.
                FormTests.Pump(() => !timer.Enabled, 15000);
            }
            Assert.Same(file, popped);
            Assert.False(open);
        }

        [Fact]
        public void MnemonicLettersInAnOpenMenuRunTheirCommands()
        {
            // Alt+F opens File, and o is Open's mnemonic.
            Assert.Same(file.Commands[1], Drive("key alt+f sleep 0.8 key o"));
            // A letter opens a sub-menu as Enter does.
            Assert.Same(view.Commands[1].Commands[0], Drive("key alt+v sleep 0.8 key z sleep 0.8 key i"));
        }

        [Fact]
        public void AltAloneSelectsTheFirstMenuCommandForTheKeys()
        {
            // After Alt alone, Down opens File on its first command, New, and Return clicks it.
            Assert.Same(file.Commands[0], Drive("key alt sleep 0.5 key Down sleep 0.8 key Return"));
        }

        [Fact]
        public void AfterAltAloneAMnemonicOpensItsMenuAndAMenuOpenedByKeysStartsOnItsFirstCommand()
        {
            // After Alt alone, v opens View, and Return clicks Toolbar, its first command.
            Assert.Same(view.Commands[0], Drive("key alt sleep 0.5 key v sleep 0.8 key Return"));
            // A menu opened by keys starts on its first command, so Return clicks New.
            Assert.Same(file.Commands[0], Drive("key alt+f sleep 0.8 key Return"));
        }

        [Fact]
        public void TheClickAfterAClickOutsideAMenuActsAsUsual()
        {
            NTabControl tabs = new NTabControl { Location = new Point(0, 100), Size = new Size(400, 180) };
            tabs.TabPages.Add(new NTabPage { Text = "One" });
            tabs.TabPages.Add(new NTabPage { Text = "Two" });
            form.Controls.Add(tabs);
            // Lets the new tab control handle its pending messages before its tab bounds are read.
            Application.DoEvents();
            // The second tab's bounds are in tab strip coordinates, which matches the At call on
            // the strip below.
            Rectangle two = tabs.tabHost.m_TabStrip.m_Tabs[1].m_Bounds;
            // File's menu opens, a click on the page closes it, a click on the second tab shows its
            // page; the application's own loop runs meanwhile, as in a program.
            string input = At(file) + " sleep 0.3 click 1 sleep 0.8 " + At(tabs, new Point(200, 120)) + " click 1 sleep 0.5 " +
                At(tabs.tabHost.m_TabStrip, new Point(two.X + two.Width / 2, two.Y + two.Height / 2)) + " click 1 sleep 0.5";
            using (Process process = Process.Start(new ProcessStartInfo("xdotool", input) { UseShellExecute = false }))
            using (ApplicationContext loop = new ApplicationContext())
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // Ends the application loop only once the script has exited and no mouse
                    // button is still held.
                    if (process.HasExited && Control.MouseButtons == MouseButtons.None)
                        loop.ExitThread();
                };
                timer.Start();
                Application.Run(loop);
            }
            // Index 1 shows that the click after the one that closed the menu reached the tab
            // strip.
            Assert.Equal(1, tabs.SelectedIndex);
        }

        [Fact]
        public void ANewToolbarsBoxInCustomizeShowsCheckedAndUncheckingItHidesTheToolbar()
        {
            // The toolbar list shows the bars in order: the menu bar at 0 and Standard at 1.
            manager.ShowEditor();
            CheckedListBox list = manager.CustomizeForm.m_ToolbarList;
            // The second control on the toolbars page is taken to be the New button.
            Button newButton = (Button)manager.CustomizeForm.m_tabPageToolbars.Controls[1];
            // With a condition that is never true, this pumps messages for the full 500 ms so the
            // dialog can show.
            FormTests.Pump(() => false, 500);
            // New..., and Return takes the dialog's proposed name.
            FormTests.Mouse(At(newButton, new Point(newButton.Width / 2, newButton.Height / 2)) + " click 1 sleep 1.5 key Return");
            // The new toolbar comes third, at index 2 both among the docking toolbars and in the
            // list.
            NDockingToolbar added = manager.DockingToolbars[2];
            Assert.Same(added, list.Items[2]);

            // On the screen its box is as the menu bar's checked box.
            Rectangle menuBox = list.GetItemRectangle(0), addedBox = list.GetItemRectangle(2);
            // Compares a square with the item height as its side at the left of each item, where
            // the check box is drawn. An item 16 pixels high gives 256 pixel pairs.
            for (int x = 0; x < menuBox.Height; x++)
                for (int y = 0; y < menuBox.Height; y++)
                    Assert.Equal(FormTests.ScreenPixel(list.PointToScreen(new Point(menuBox.X + x, menuBox.Y + y))), FormTests.ScreenPixel(list.PointToScreen(new Point(addedBox.X + x, addedBox.Y + y))));

            // Clicks the centre of that square, the new toolbar's check box.
            FormTests.Mouse(At(list, new Point(addedBox.X + addedBox.Height / 2, addedBox.Y + addedBox.Height / 2)) + " click 1");
            Assert.False(list.GetItemChecked(2));
            Assert.False(added.Visible);
            manager.CustomizeForm.Close();
        }

        [Fact]
        public void ATabPageMovedWhileCustomizeIsOpenRepaintsWhereCustomizeLayAfterItCloses()
        {
            // Customize's filter took the frame paint Mono queues for a moved window, and the page
            // painted no more.
            Panel above = new Panel { Dock = DockStyle.Top, Height = 10 };
            NTabControl tabs = new NTabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(new NTabPage { Text = "Page", BackColor = Color.White });
            // BringToFront puts the tabs first in z-order, so docking lays out the top panel first
            // and the tabs fill what is left.
            form.Controls.AddRange(new Control[] { tabs, above });
            tabs.BringToFront();
            manager.ShowEditor();
            CheckedListBox list = manager.CustomizeForm.m_ToolbarList;
            FormTests.Pump(() => false, 500);
            // Growing the panel moves the tab page down by 20 pixels while Customize lies over it.
            above.Height = 30;
            FormTests.Pump(() => false, 500);
            Point p = list.PointToScreen(new Point(list.Width / 2, list.Height / 2));
            // The sample point in the middle of Customize's list lies over the page, so once
            // Customize closes the page must repaint there.
            Assert.True(tabs.SelectedTab.RectangleToScreen(tabs.SelectedTab.ClientRectangle).Contains(p));
            manager.CustomizeForm.Close();
            // Pump's result is true when the pixel at the sample point reads white within 2000 ms.
            Assert.True(FormTests.Pump(() => FormTests.ScreenPixel(p).ToArgb() == Color.White.ToArgb(), 2000));
        }

        [Fact]
        public void ArrowsMoveOverACommandGroupInAMenuAndEnterClicksTheSelectedCommand()
        {
            NCommandGroup group = new NCommandGroup { Columns = 2 };
            for (int i = 0; i < 3; i++)
                group.Commands.Add(Command("Colour " + i, 330 + i));
            // Colour becomes View's third item, after Toolbar and Zoom.
            view.Commands.Add(Command("Colour", 320, group));
            // Down to Colour (the third item), Right opens it; the first arrow selects the first swatch, Down the one below.
            Assert.Same(group.Commands[2], Drive(At(view) + " sleep 0.3 click 1 sleep 0.8 key Down sleep 0.2 key Down sleep 0.2 key Down sleep 0.2 key Right sleep 0.8 key Right sleep 0.2 key Down sleep 0.2 key Return"));
        }

        [Fact]
        public void ContextMenuShowsAtAPointAndRunsTheClickedCommand()
        {
            NContextMenu context = new NContextMenu(manager);
            context.Commands.AddRange(new[] { Command("Cut", 401), Command("Copy", 402) });
            object sender = null;
            NCommand run = null;
            context.CommandClick += delegate(object s, CommandEventArgs e) { sender = s; run = e.Command; };
            Point point = form.PointToScreen(new Point(200, 150));
            // The process starts before Show, and the script waits 1 s so the menu is open before
            // the pointer moves. The offset of 33 is 22 + 11, the middle of a second item 22
            // pixels high, which is Copy.
            using (Process input = Process.Start(new ProcessStartInfo("xdotool", "sleep 1 mousemove " + (point.X + 30) + " " + (point.Y + 33) + " sleep 0.5 click 1") { UseShellExecute = false }))
            {
                context.Show(form, point);
                input.WaitForExit(5000);
            }
            // The handler's sender is the context menu itself.
            Assert.Same(context, sender);
            Assert.Same(context.Commands[1], run);
        }

        [Fact]
        public void CommandsAreFoundByIdAmongTheirSiblings()
        {
            // GetCommandById looks only among direct children: 311 lies under View's Zoom, and 102
            // lies under File rather than at the menu bar's top level.
            Assert.Same(file.Commands[1], file.Commands.GetCommandById(102));
            Assert.Null(file.Commands.GetCommandById(311));
            Assert.Null(menu.Commands.GetCommandById(102));
        }

        [Fact]
        public void CommandGroupWrapsItsCommandsIntoRowsOfItsColumns()
        {
            NCommandGroup group = new NCommandGroup { Columns = 2 };
            for (int i = 0; i < 3; i++)
                group.Commands.Add(Command("Colour " + i, 500 + i));
            toolbar.Commands.Add(group);
            Application.DoEvents();

            Rectangle first = group.Commands[0].m_State.m_Bounds, second = group.Commands[1].m_State.m_Bounds, third = group.Commands[2].m_State.m_Bounds;
            Assert.Equal(first.Top, second.Top);
            Assert.True(second.Left > first.Left);
            Assert.True(group.Commands[2].m_State.m_Wrapped);
            Assert.Equal(first.Left, third.Left);
            Assert.True(third.Top >= first.Bottom);
        }

        [Fact]
        public void SavedStateIsLoadedBackTheSame()
        {
            // GetTempFileName creates an empty file; the finally block deletes it.
            string path = Path.GetTempFileName();
            try
            {
                // The dock and Open's visibility change before the save and are reverted after it,
                // so only Load can bring them back.
                toolbar.Dock = DockStyle.Left;
                toolbar.Commands[1].Properties.Visible = false;
                NCommandBarsState state = new NCommandBarsState(manager);
                Assert.True(state.Save(path));

                toolbar.Dock = DockStyle.Top;
                toolbar.Commands[1].Properties.Visible = true;
                Assert.True(state.Load(path));
                // The bars are made again from the saved state.
                Assert.Equal(2, manager.Toolbars.Count);
                Assert.IsType<NMenuBar>(manager.Toolbars.GetMenu());
                // The order of the rebuilt bars is not assumed: whichever bar is not the menu must
                // be Standard.
                NDockingToolbar loaded = manager.Toolbars[0] == manager.Toolbars.GetMenu() ? manager.Toolbars[1] : manager.Toolbars[0];
                Assert.Equal("Standard", loaded.Text);
                Assert.Equal(DockStyle.Left, loaded.Dock);
                Assert.Same(manager.GetDock(DockStyle.Left), loaded.Parent);
                Assert.Equal(new[] { "New", "Open" }, new[] { loaded.Commands[0].Properties.Text, loaded.Commands[1].Properties.Text });
                Assert.False(loaded.Commands[1].Properties.Visible);
                // The menu's first command is the rebuilt File, whose children must again hold
                // Open with ID 102.
                Assert.Equal(102, manager.Toolbars.GetMenu().Commands[0].Commands.GetCommandById(102).Properties.ID);

                // A file holding what a state does not hold is refused before that is made.
                using (FileStream stream = File.Create(path))
                    new BinaryFormatter().Serialize(stream, new NotAState());
                // Both Load and Read must return false for a stream holding a different type.
                Assert.False(state.Load(path));
                using (FileStream stream = File.OpenRead(path))
                    Assert.False(state.Read(stream));
                // OnDeserialized never ran, so no NotAState object finished deserialization.
                Assert.Equal(0, NotAState.Made);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Serializable]
        private class NotAState
        {
            /// <summary>
            /// Counts OnDeserialized calls across the process; the test expects it to stay 0.
            /// </summary>
            public static int Made;

            [OnDeserialized]
            private void OnDeserialized(StreamingContext context)
            {
                Made++;
            }
        }

        [Fact]
        public void AFloatingToolbarLoadedBackShowsItsCommandsWithTheirImages()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The manager's image lists are the ones the state keeps.
                ImageList images = new ImageList();
                // The list holds one 16 by 16 image, and the loaded toolbar must end with exactly
                // one.
                images.Images.Add(new Bitmap(16, 16));
                manager.ImageLists.Add(images);
                toolbar.ImageList = images;
                // Loading puts it in the dock it came from first, here after the menu's column,
                // before it floats again at the start of its window.
                menu.Dock = DockStyle.Left;
                toolbar.Dock = DockStyle.Left;
                toolbar.Dock = DockStyle.None;
                Assert.True(new NCommandBarsState(manager).Save(path));
                // Separate state objects save and load, so nothing carries over between them in
                // memory.
                Assert.True(new NCommandBarsState(manager).Load(path));

                // After loading, Standard is the second bar, after the menu.
                NDockingToolbar loaded = manager.Toolbars[1];
                // A floating bar lives in a visible ToolbarHostForm rather than in a dock.
                Assert.IsType<ToolbarHostForm>(loaded.Parent);
                Assert.True(loaded.Parent.Visible);
                Assert.Equal(Point.Empty, loaded.Location);
                Assert.Single(loaded.ImageList.Images);
                // Non-empty bounds show the loaded commands were laid out.
                Assert.False(loaded.Commands[0].m_State.m_Bounds.IsEmpty);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
