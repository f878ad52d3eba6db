/*
 * Draws the nodes of an NTreeView itself through the Win32 tree-view custom-draw notifications.
 * OnCustomDraw asks the control for per-item notifications. At each item's pre-paint stage it
 * stores the node, its state, bounds, focus and hover in fields, and it makes the default text the
 * same colour as the tree background. At post-paint, Paint draws over the item with
 * DrawNodeBackground, DrawNodeBorder and DrawNodeText, which read those fields, so the pre-paint
 * stage must run first. The check-box methods fill a three-cell image with unchecked and checked
 * boxes in the palette's style.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Nevron.Utility;
using System.ComponentModel.Design;

namespace Nevron.UI.WinForm.Controls
{
    #region NTreeViewRenderer
    /// <summary>
    /// Class NTreeViewRenderer implements a renderer for the standard Windows TreeView control.
    /// </summary>
    public class NTreeViewRenderer : NControlRenderer
    {
        #region NTreeViewRenderer

        /// <summary>
        /// These are the Win32 custom-draw stage codes and return flags that OnCustomDraw compares
        /// against and returns.
        /// </summary>
        private const int CDDS_PREPAINT = 0x00000001;
        private const int CDDS_ITEMPREPAINT = 0x00010001;
        private const int CDDS_ITEMPOSTPAINT = 0x00010002;
        private const int CDRF_SKIPDEFAULT = 0x00000004;
        private const int CDRF_NOTIFYPOSTPAINT = 0x00000010;
        private const int CDRF_NOTIFYITEMDRAW = 0x00000020;

        /// <summary>
        /// These fields are filled for the current item at the pre-paint stage and then read by the
        /// Draw* methods at post-paint.
        /// </summary>
        protected internal Rectangle m_NodeBounds;
        protected internal int m_iNodeState;
        protected internal int m_TextFlags;

        protected internal NTreeView m_Tree;
        protected internal TreeNode m_Node;

        internal bool SuppressCustomDraw, DrawNodeIcons, m_bFocused, IsNodeSelected, IsMouseOverNode, IsHotTracking, IsHideSelection;

        /// <summary>
        /// Creates a new instance of the NTreeViewRenderer class.
        /// </summary>
        /// <param name="view">NTreeView instance.</param>
        public NTreeViewRenderer(NTreeView view)
            : base(view)
        {
            m_Tree = view;
            this.SuppressCustomDraw = false;
            this.IsHideSelection = true;
            this.DrawNodeIcons = false;
            // The text flags are passed unchanged to NTextRenderer.DrawText.
            this.m_TextFlags = 2085;
        }
        protected internal unsafe void OnCustomDraw(ref Message m)
        {
            // A result of zero asks for default drawing, which is what any stage not handled below
            // receives.
            m.Result = IntPtr.Zero;

            NWin32.NMTVCUSTOMDRAW* nmtvcd = (NWin32.NMTVCUSTOMDRAW*)m.LParam;

            switch (nmtvcd->nmcd.dwDrawStage)
            {
            case CDDS_PREPAINT:             // Before the paint cycle begins
                // Request notifications for individual tree items
                m.Result = (IntPtr)CDRF_NOTIFYITEMDRAW;
                break;
            case CDDS_ITEMPREPAINT:         // Before an item is drawn
                {
                    m_Node = TreeNode.FromHandle(m_Tree, (IntPtr)nmtvcd->nmcd.dwItemSpec);

                    // When no node is found, the result stays zero, so no post-paint is requested
                    // for this item and Paint never runs with a null node.
                    if (m_Node == null)
                        return;
                    m_iNodeState = m_Tree.GetNodeState(m_Node);
                    m_NodeBounds = m_Node.Bounds;
                    m_bFocused = m_Tree.ContainsFocus;
                    this.IsHideSelection = m_Tree.HideSelection;
                    this.IsHotTracking = m_Tree.HotTracking;
                    // The node counts as selected when state bit 2 or state bit 8 is set.
                    this.IsNodeSelected = ((m_iNodeState & 2) != 0) || ((m_iNodeState & 8) != 0);

                    if (IsHotTracking)
                        this.IsMouseOverNode = m_NodeBounds.Contains(m_Tree.PointToClient(Control.MousePosition));
                    else
                        this.IsMouseOverNode = false;

                    // Setting both the text colour and the text background to the tree's back
                    // colour hides the control's own text, leaving only the text drawn later by
                    // DrawNodeText.
                    uint clrColor = (uint)ColorTranslator.ToWin32(m_Tree.BackColor);

                    nmtvcd->clrTextBk = clrColor;
                    nmtvcd->clrText = clrColor;

                    m.Result = (IntPtr)CDRF_NOTIFYPOSTPAINT;
                    break;
                }
            case CDDS_ITEMPOSTPAINT:        // After an item is drawn
                // The post-paint stage arrives only because the pre-paint stage returned the
                // post-paint request.
                this.Paint(ref m);
                // tell the control that we drew everything
                m.Result = (IntPtr)CDRF_SKIPDEFAULT;
                break;
            }
        }

        /// <summary>
        /// Paints the node.
        /// </summary>
        /// <param name="m">m.</param>
        protected internal virtual void Paint(ref Message m)
        {
            NWin32.NMTVCUSTOMDRAW nmcd;
            // A copy of the structure is read here only to get the device context to draw on.
            nmcd = (NWin32.NMTVCUSTOMDRAW)m.GetLParam(typeof(NWin32.NMTVCUSTOMDRAW));
            Graphics g = Graphics.FromHdc(nmcd.nmcd.hdc);

            Rectangle nodeBounds = m_NodeBounds;

            // The drawing order matters: the background first, then the border, then the text, so
            // the fills never cover the text.
            this.DrawNodeBackground(g, nodeBounds);
            this.DrawNodeBorder(g, nodeBounds);
            this.DrawNodeText(g, nodeBounds);

            g.Dispose();
        }
        /// <summary>
        /// Renders the check boxes.
        /// </summary>
        /// <param name="bmp">Bitmap whose contents are to be changed.</param>
        protected internal virtual void RenderCheckBoxes(Bitmap bmp)
        {
            if (m_Palette.TableStyle == ColorTableStyle.WindowsDefault)
            {
                RenderCheckBoxesWindowsDefault(ref bmp);
                return;
            }

            Graphics g = Graphics.FromImage(bmp);

            // The bitmap holds three equal cells: the first is left untouched, the second gets an
            // unchecked box and the third a checked box. For a width of 48, the cells are 16 wide,
            // the unchecked box is (16,0,13,13) and the checked box starts at x 32.
            int checkBoxSize = bmp.Width / 3;

            Rectangle checkBoxRect = new Rectangle(
                checkBoxSize,
                0,
                checkBoxSize - 3,
                checkBoxSize - 3
                );

            // Fill the background image of the checkbox bitmap
            m_Pen.Color = this.m_Palette.m_ColorTable.MenuItemBorder.Color;
            m_Brush.Color = this.m_Parent.BackColor;

            // Unchecked checkbox
            g.DrawRectangle(m_Pen, checkBoxRect);

            // Checked checkbox
            checkBoxRect.X += checkBoxSize;
            g.DrawRectangle(m_Pen, checkBoxRect);

            // Draw gliph
            checkBoxRect.Inflate(-3, -3);
            NUIRenderer.DrawCheckGlyph(g, checkBoxRect, m_Pen.Color);

            g.Dispose();
        }
        protected internal virtual void RenderCheckBoxesWindowsDefault(ref Bitmap bmp)
        {
            Graphics g = Graphics.FromImage(bmp);

            int checkBoxSize = bmp.Width / 3;

            Rectangle checkBoxRect = new Rectangle(
                checkBoxSize,
                0,
                checkBoxSize - 3,
                checkBoxSize - 3
                );

            // With themes on, the boxes are drawn by the visual-style renderer for the button
            // class. Without themes, ControlPaint draws classic boxes shifted down one pixel.
            if (m_Palette.UseThemes)
            {
                WindowClass winClass = WindowClass.Button;

                int iPartID = (int)ButtonParts.BP_CHECKBOX;
                int iStateID = (int)CheckBoxStates.CBS_UNCHECKEDNORMAL;

                // Unchecked checkbox
                NUxTheme.DrawThemeBackground(
                    winClass,
                    g,
                    iPartID,
                    iStateID,
                    checkBoxRect
                    );

                // Checked checkbox
                checkBoxRect.X += checkBoxSize;
                iStateID = (int)CheckBoxStates.CBS_CHECKEDNORMAL;
                NUxTheme.DrawThemeBackground(
                    winClass,
                    g,
                    iPartID,
                    iStateID,
                    checkBoxRect
                    );
            }
            else
            {
                checkBoxRect.Y += 1;
                // Draw unchecked check box
                ControlPaint.DrawCheckBox(g, checkBoxRect, ButtonState.Normal);

                checkBoxRect.X += checkBoxSize;
                // Draw checked check box
                ControlPaint.DrawCheckBox(g, checkBoxRect, ButtonState.Checked);
            }

            g.Dispose();
        }
        protected virtual void DrawNodeBackground(Graphics g, Rectangle r)
        {
            // A selected node in a focused tree gets the hover fill at 90. When the tree is
            // unfocused, nothing is painted if HideSelection is on; otherwise the node is filled
            // with the control colour.
            if (IsNodeSelected)
            {
                if (m_bFocused)
                {
                    FillHover(g, r, 90);
                }
                else
                {
                    if (IsHideSelection) return;

                    this.m_Brush.Color = this.m_Palette.m_ColorTable.m_Control.Color;
                    g.FillRectangle(this.m_Brush, r);
                }
            }
            else
            {
                // An unselected node under the mouse gets the same hover fill, and any other node
                // is filled with its own BackColor only when one is set.
                if (IsMouseOverNode)
                {
                    FillHover(g, r, 90);
                    return;
                }

                Color color = m_Node.BackColor;

                if (color.IsEmpty) return;

                m_Brush.Color = color;
                g.FillRectangle(this.m_Brush, r);
            }
        }
        protected virtual void DrawNodeBorder(Graphics g, Rectangle r)
        {
            // The border is drawn only on a selected node while the tree has focus.
            if (IsNodeSelected == false || m_bFocused == false) return;

            this.m_Pen.Color = this.m_Palette.m_ColorTable.SelectionBorder.Color;

            // DrawRectangle covers Width + 1 by Height + 1 pixels, so shrinking by one keeps the
            // outline inside the node bounds.
            r.Width -= 1;
            r.Height -= 1;

            g.DrawRectangle(this.m_Pen, r);

            // The inner white line is added only when the palette blends and is not the Windows
            // default table.
            if (this.m_Palette.BlendStyle == BlendStyle.None || this.m_Palette.TableStyle == ColorTableStyle.WindowsDefault)
            {
                return;
            }

            r.Inflate(-1, -1);

            m_Pen.Color = Color.White;
            g.DrawRectangle(m_Pen, r);
        }
        protected virtual void DrawNodeText(Graphics g, Rectangle r)
        {
            // The node's font is used when it has one, and otherwise the tree's font.
            Font font = m_Node.NodeFont;

            if (font == null)
            {
                font = this.m_Tree.Font;
            }

            String text = m_Node.Text;
            Color color;

            // Selected text uses the highlight colour when the tree has focus and the tree's fore
            // colour when it does not. Unselected text uses the node's fore colour, falling back
            // to the tree's.
            if (IsNodeSelected)
            {
                color = m_bFocused ? this.m_Palette.m_ColorTable.HighlightText : this.m_Tree.ForeColor;
            }
            else
            {
                color = m_Node.ForeColor;

                if (color.IsEmpty)
                {
                    color = m_Tree.ForeColor;
                }
            }

            NTextRenderer.DrawText(g, font, r, text, color, m_TextFlags);
        }
        #endregion
    }
    #endregion
}
