/*
 * Tests single controls on a 400 by 300 form at the screen origin: an etched line, splitter
 * dragging and sizing, spin button states, a layered popup, a data grid date column, a Tab
 * sequence in the example program's task grid, and licence refusal. Show displays the form and
 * handles pending messages before a test measures anything. Paint renders a control into a bitmap,
 * while other tests read the screen or drive xdotool. The assembly attribute turns off parallel
 * runs, so only one test at a time uses the screen, mouse and message loop.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Controls.Tests
{
    public class ControlTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(400, 300) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// DoEvents handles the queued messages from showing the form, so layout and painting are
        /// done before assertions read them.
        /// </summary>
        private void Show()
        {
            form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Renders the control as it paints itself, over its whole size; the caller disposes the
        /// bitmap.
        /// </summary>
        private static Bitmap Paint(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }

        [Fact]
        public void LineControlDrawsItsEtchedLineInThePaletteColoursAndOrientation()
        {
            NUIPalette palette = new NUIPalette();
            // The line takes its colours from this palette colour through ControlPaint's dark and
            // light-light shades.
            palette.ColorTable.Control = Color.FromArgb(200, 120, 40);
            NLineControl line = new NLineControl { Width = 50 };
            line.ApplyPalette(palette);
            form.Controls.Add(line);
            Show();

            // The height is forced to 2 whatever was set, while the width of 50 is kept.
            Assert.Equal(new Size(50, 2), line.Size);
            using (Bitmap bitmap = Paint(line))
            {
                // At the middle column x = 25, the top row is dark and the bottom row light, which
                // gives the etched look.
                Assert.Equal(ControlPaint.Dark(palette.ColorTable.Control).ToArgb(), bitmap.GetPixel(25, 0).ToArgb());
                Assert.Equal(ControlPaint.LightLight(palette.ColorTable.Control).ToArgb(), bitmap.GetPixel(25, 1).ToArgb());
            }

            line.Orientation = Orientation.Vertical;
            line.Height = 40;
            line.Width = 10;
            // Vertically the width is forced to 2 although 10 was set, while the height of 40 is
            // kept.
            Assert.Equal(new Size(2, 40), line.Size);
            using (Bitmap bitmap = Paint(line))
            {
                // At y = 20, the left column is dark and the right column light.
                Assert.Equal(ControlPaint.Dark(palette.ColorTable.Control).ToArgb(), bitmap.GetPixel(0, 20).ToArgb());
                Assert.Equal(ControlPaint.LightLight(palette.ColorTable.Control).ToArgb(), bitmap.GetPixel(1, 20).ToArgb());
            }
        }

        /// <summary>
        /// Calls the protected mouse handlers directly: a press at x = 2, then a move and release
        /// at 2 + dx, with y fixed at 20.
        /// </summary>
        private class DraggedSplitter : NSplitter
        {
            public void Drag(int dx)
            {
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 2, 20, 0));
                OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, 2 + dx, 20, 0));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 2 + dx, 20, 0));
            }
        }

        [Fact]
        public void SplitterResizesItsDockedNeighbourWhenDragged()
        {
            Panel neighbour = new Panel { Dock = DockStyle.Left, Width = 100 };
            DraggedSplitter splitter = new DraggedSplitter { Dock = DockStyle.Left };
            // Docking lays out the last-added control first, so the neighbour sits leftmost at
            // width 100, the splitter follows at x = 100 and the fill panel takes the rest.
            form.Controls.AddRange(new Control[] { new Panel { Dock = DockStyle.Fill }, splitter, neighbour });
            Show();

            splitter.Drag(40);
            Application.DoEvents();

            // The width is 100 + 40 = 140, and the splitter moves to 140 because it follows the
            // neighbour.
            Assert.Equal(140, neighbour.Width);
            Assert.Equal(140, splitter.Left);
        }

        [Fact]
        public void SplitterKeepsItsMinimumSizeAndCentresItsGripper()
        {
            NSplitter splitter = new NSplitter { Dock = DockStyle.Top, Height = 1, Width = 100 };
            form.Controls.Add(splitter);

            // A height of 1 is raised to 5, the splitter's minimum.
            Assert.Equal(5, splitter.Height);
            Assert.Equal(Orientation.Horizontal, splitter.Orientation);
            Assert.Equal(GripperStyle.FlatRaised, splitter.GripperStyle);
            splitter.GripperStyle = GripperStyle.Rectangles;
            // The gripper is 40 wide and centred: a width of 100 gives x = 50 - 20 = 30, at y 1
            // and height 3.
            Assert.Equal(new Rectangle(splitter.Width / 2 - 20, 1, 40, 3), splitter.GetGripperRect());
        }

        [Fact]
        public void SpinButtonsReportPressesAndHovers()
        {
            Control host = new Control { Size = new Size(20, 20) };
            form.Controls.Add(host);
            Show();
            // The fields are set directly: up covers the top half of the host and down the bottom
            // half.
            NSpinButton up = new NSpinButton(host) { m_Direction = Direction.Up, hitBounds = new Rectangle(0, 0, 20, 10) };
            NSpinButton down = new NSpinButton(host) { m_Direction = Direction.Down, hitBounds = new Rectangle(0, 10, 20, 10) };

            Cursor.Position = host.PointToScreen(new Point(5, 15));
            // Marks down as captured, as if the button were held on it.
            down.mouseCaptured = true;
            up.UpdateStateFromMouse();
            down.UpdateStateFromMouse();
            // The cursor at (5, 15) lies only in down's half, so up stays Default and the captured
            // down is Pressed.
            Assert.Equal(InteractiveState.Default, up.InteractiveState);
            Assert.Equal(InteractiveState.Pressed, down.InteractiveState);
            Assert.Equal(Direction.Down, down.Direction);

            // The pressed button shows Hovered while the mouse is off it; the other one hovers.
            Cursor.Position = host.PointToScreen(new Point(5, 5));
            up.UpdateStateFromMouse();
            down.UpdateStateFromMouse();
            Assert.Equal(InteractiveState.Hovered, up.InteractiveState);
            Assert.Equal(InteractiveState.Hovered, down.InteractiveState);
        }

        [Fact]
        public void LayeredWindowShowsItsBackgroundImageAsPopupAtTheScreenPoint()
        {
            Show();
            Bitmap image = new Bitmap(60, 40);
            using (Graphics g = Graphics.FromImage(image))
                g.Clear(Color.FromArgb(255, 0, 0));
            using (NLayeredWindow popup = new NLayeredWindow { BackgroundImage = image })
            {
                // The bounds take the image's 60 by 40 size at the screen point.
                popup.ShowWindow(new Point(420, 330));
                Application.DoEvents();

                // No parent means the popup is a top-level window.
                Assert.Null(popup.Parent);
                Assert.Equal(new Rectangle(420, 330, 60, 40), popup.Bounds);
                using (Bitmap screen = new Bitmap(1, 1))
                {
                    using (Graphics g = Graphics.FromImage(screen))
                        g.CopyFromScreen(450, 350, 0, 0, new Size(1, 1));
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), screen.GetPixel(0, 0).ToArgb());
                }

                // A preferred size given later stretches a new image to it.
                popup.PreferredSize = new Size(30, 20);
                popup.BackgroundImage = image;
                popup.ShowWindow(new Point(430, 340));
                // The new image is stretched to 30 by 20 at the new point.
                Assert.Equal(new Rectangle(430, 340, 30, 20), popup.Bounds);
            }
        }

        // A date as a cell of a Due column of this type holds it: an OLE Automation double or a DateTime.
        private static object Due(Type dueType, DateTime date)
        {
            return dueType == typeof(double) ? (object)date.ToOADate() : date;
        }

        private DataGrid GridWithDates(DataTable table, NDataGridDateTimeColumnStyle column, Type dueType)
        {
            table.TableName = "Tasks";
            table.Columns.Add("Due", dueType);
            table.Rows.Add(Due(dueType, new DateTime(2024, 3, 15)));
            DataGrid grid = new DataGrid { Dock = DockStyle.Fill, DataSource = table };
            // The mapping names tie the table style to the Tasks table and the column style to its
            // Due column.
            DataGridTableStyle style = new DataGridTableStyle { MappingName = "Tasks" };
            column.MappingName = "Due";
            style.GridColumnStyles.Add(column);
            grid.TableStyles.Add(style);
            form.Controls.Add(grid);
            Show();
            return grid;
        }

        [Theory]
        [InlineData(typeof(double))]
        [InlineData(typeof(DateTime))]
        public void DateColumnShowsAndEditsTheGridsDatesInItsFormat(Type dueType)
        {
            DataTable table = new DataTable();
            NDataGridDateTimeColumnStyle column = new NDataGridDateTimeColumnStyle(DataGridDateTimeFormat.Date, null, CultureInfo.InvariantCulture);
            DataGrid grid = GridWithDates(table, column, dueType);
            // The picker is a child of the grid, found by its type.
            DateTimePicker picker = (DateTimePicker)grid.Controls.Cast<Control>().First(c => c is DateTimePicker);

            // The Date format shows as the "d" pattern and a Short picker.
            Assert.Equal("d", column.Format);
            Assert.Equal(DateTimePickerFormat.Short, picker.Format);

            grid.BeginEdit(column, 0);
            Application.DoEvents();
            Assert.True(picker.Visible);
            // BeginEdit shows the picker holding the cell's date.
            Assert.Equal(new DateTime(2024, 3, 15), picker.Value);

            // The edited date is written as the column's type holds it.
            picker.Value = new DateTime(2024, 5, 1);
            // A shouldAbort of false commits the edit.
            grid.EndEdit(column, 0, false);
            Assert.False(picker.Visible);
            // Equals compares the boxed double or DateTime with what the table stores.
            Assert.Equal(Due(dueType, new DateTime(2024, 5, 1)), table.Rows[0]["Due"]);

            // An empty cell reads as empty, not as the first OLE Automation date.
            table.Rows.Add(DBNull.Value);
            CurrencyManager rows = (CurrencyManager)grid.BindingContext[table];
            // GetColumnValueAtRow is not public, so it is reached by reflection. Row 1 is the new
            // empty row, and the result must be DBNull.Value itself.
            Assert.Same(DBNull.Value, typeof(NDataGridDateTimeColumnStyle).GetMethod("GetColumnValueAtRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(column, new object[] { rows, 1 }));
        }

        [Fact]
        public void TabFromANewRowsTextIntoTheDateColumnLeavesRowOnesText()
        {
            // The example's Basics page: a grid of tasks whose Due column is the date column.
            Control page = (Control)Type.GetType("ControlsExample.Program, ControlsExample", true).GetMethod("BuildBasicsPage", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            page.Dock = DockStyle.Fill;
            form.ClientSize = new Size(760, 480);
            form.Controls.Add(page);
            Show();
            DataGrid grid = page.Controls[0].Controls.OfType<DataGrid>().Single();
            // Builds an xdotool move and click 20 pixels into column 0 of the given row, at mid
            // height.
            Func<int, string> cell = row => { Rectangle r = grid.GetCellBounds(row, 0); Point p = grid.PointToScreen(new Point(r.X + 20, r.Y + r.Height / 2)); return "mousemove " + p.X + " " + p.Y + " click 1"; };

            // Type into the new row's Task cell, Tab into its Due cell, click row 1's Task cell, then row 2's.
            FormTests.Mouse(cell(2) + " sleep 0.3 key --delay 150 D a n Tab");
            FormTests.Mouse(cell(0));
            FormTests.Mouse(cell(1));
            // Row one keeps its own text and the new row holds the typed text.
            Assert.Equal(new[] { "Write the report", "Send the invoices", "Dan" }, ((DataTable)grid.DataSource).Rows.Cast<DataRow>().Select(r => (string)r["Task"]));
        }

        [Fact]
        public void LicensedControlsGoOnInEvaluationWhenTheLicenceIsRefused()
        {
            // The licence is refused: IsValid is false and Validate throws.
            Assert.False(LicenseManager.IsValid(typeof(NLineControl)));
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(NSplitter)));

            // Construction still succeeds and the control still has a palette.
            using (NLineControl line = new NLineControl())
                Assert.NotNull(line.Palette);
        }
    }
}
