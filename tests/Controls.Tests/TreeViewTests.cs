/*
 * Checks that an NTreeView expands, collapses and selects nodes, reporting them through its node
 * state bits and AfterSelect. It also checks that the tree paints the selected node in its
 * palette's highlight, read back from the screen.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Xunit;

namespace Controls.Tests
{
    public class TreeViewTests : IDisposable
    {
        private readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(0, 0), ClientSize = new Size(300, 200) };

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Pumps 20 rounds so pending paints are done, then copies the control's client area off
        /// the screen into a new bitmap the caller must dispose; the control must be visible and
        /// uncovered.
        /// </summary>
        private static Bitmap Screen(Control control)
        {
            for (int i = 0; i < 20; i++)
                Application.DoEvents();
            Rectangle bounds = control.RectangleToScreen(control.ClientRectangle);
            Bitmap bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
            return bitmap;
        }

        [Fact]
        public void TreeViewDrawsItsNodesWithItsRendererAndExpandsCollapsesAndSelects()
        {
            NTreeView tree = new NTreeView { Size = new Size(200, 150) };
            // A colour set here, so the pixel check below compares against a known value.
            tree.Palette.ColorTable.Highlight = Color.FromArgb(200, 40, 40);
            TreeNode root = tree.Nodes.Add("Root");
            TreeNode child = root.Nodes.Add("Child");
            form.Controls.Add(tree);
            form.Show();
            string selected = null;
            tree.AfterSelect += delegate(object sender, TreeViewEventArgs e) { selected = e.Node.Text; };

            root.Expand();
            Assert.True(child.IsVisible);
            // Bit 0x20 of the root's state is set once it is expanded and cleared again after the
            // collapse below.
            Assert.Equal(0x20, tree.GetNodeState(root) & 0x20);
            // Focus first, since the pixel check is of a selected node in a focused tree.
            tree.Focus();
            tree.SelectedNode = child;
            Assert.Equal("Child", selected);
            // Selecting sets bit 0x02 of the child's state.
            Assert.Equal(0x02, tree.GetNodeState(child) & 0x02);

            // The selected, focused node is filled and framed in the palette's highlight.
            using (Bitmap bitmap = Screen(tree))
            {
                Rectangle bounds = child.Bounds;
                // Samples the left edge of the child's bounds at mid height.
                Assert.Equal(tree.Palette.ColorTable.Highlight.ToArgb(), bitmap.GetPixel(bounds.Left, bounds.Top + bounds.Height / 2).ToArgb());
            }

            root.Collapse();
            Assert.False(child.IsVisible);
            Assert.Equal(0, tree.GetNodeState(root) & 0x20);
        }
    }
}
