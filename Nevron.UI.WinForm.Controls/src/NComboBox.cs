/*
 * Implements a drop-down combo control whose item list is a separate list control that lives
 * inside a popup window only while it is open. An optional text box is present only when the combo
 * is editable. A left click, or a call to OnDropDown, enters a loop through EnterLoop: it sets
 * LoopActive, opens the popup when DropRequested is set, and starts the message hook. ExitLoop
 * reverses this: it closes the popup, ends the hook's loop and, unless the text was committed,
 * puts back the edit box's text. Selection always goes through the list's SelectedIndex and then
 * OnSelectedIndexChanged, which keeps CurrentItem, Text and the SelectedIndexChanged event in
 * step. Painting is delegated to the renderer held by the list, and the flags Dropped, LoopActive,
 * DropRequested and CommitTextOnExit are shared by all of these paths.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Resources;
using Nevron.Dom;
using Nevron.Utility;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
namespace Nevron.UI.WinForm.Controls
{
    /// <summary>
    /// A NComboBox is a dropDown list or combination editing field and dropDown list. 
    /// A NComboBox displays the text of the item selected from a dropDown list, which the user can open or close.
    /// </summary>
    [Designer(typeof(NButtonDesigner))]
    [ToolboxBitmap(typeof(NComboBox), 
         "Resources.ToolboxBitmaps.NComboBox.bmp")]
    [LicenseProvider(typeof(NLicenseProvider))]
    [DefaultEvent("SelectedIndexChanged")]
    [DefaultProperty("Items")]
    public class NComboBox : NInteractiveControl, INHookProvider, INImageListProvider, INSerializable
    {
        #region Constructors
        /// <summary>
        /// The constructor of the NComboBox.
        /// </summary>
        public NComboBox()
        {
			// The license check runs before any other setup, so nothing else is built until it has
			// been made.
			NUIManager.ValidateLicense(this.GetType(), Nevron.Utility.EditionType.Professional);

            // Matches DefaultSize, so a freshly created combo and the designer default agree at
            // 100 by 22 pixels.
            this.Size				= new Size(100, 22);
            // Caps how many rows CalculateListboxSize gives the popup; longer lists scroll inside
            // it.
            MaxVisibleItems   = 8;
            // Zero means the drop-down follows the combo's own width, both in OnResize and in
            // CalculateListboxSize.
            PreferredDropWidth      = 0;
            // The field is written directly rather than through Editable, so no edit box is
            // created here; setting Editable to true later creates it because the setter only acts
            // on a real change.
            EditableFlag           = false;
            InteractiveBorderFlag   = false;
            FocusOnClick       = true;
            m_iArrowWidth         = SystemInformation.VerticalScrollBarWidth;            
            this.BackColor		= SystemColors.Window;
            
            // The list must exist before ListSettings and the hook are created, because both are
            // bound to it. The cast requires CreateListCore to return an NListBox. Because the
            // factory is virtual and called from the constructor, an override runs before a
            // derived class's own constructor body.
            m_List                     = this.CreateListCore();
            ListSettings         = new NListBoxProperties((NListBox)m_List);

            // EnterLoop, ExitLoop and Dispose all use this hook, so it has to be in place before
            // the control is used.
            this.MessageHook           = CreateHookCore();
        }
        #endregion
        /// <summary>
        /// The width is shared by every combo and drives GetArrowRect; for a 100-pixel-wide combo
        /// the arrow starts at x = 81, or at x = 80 for the System style without visual styles.
        /// </summary>
        internal static int         ArrowWidth        = 18;

        #region Events
        /// <summary>
        /// Each key object indexes the component's Events list, so a handler costs storage only
        /// once it is subscribed.
        /// </summary>
        private static readonly object EventSelectedIndexChanged = new object();
        private static readonly object EventBeforeDrop             = new object();
        private static readonly object EventAfterDrop            = new object();
        private static readonly object EventCloseDrop            = new object();

        #region public event EventHandler BeforeDrop;
        /// <summary>
        /// Occurs when the NComboBox is about to display its drop-down part.
        /// </summary>
        [Description("Occurs when the NComboBox is about to display its drop-down part.")]
        [Category("Nevron.ComboBox")]
        public event EventHandler BeforeDrop
        {
            // Handlers are kept under the static key; OnDropDown fetches and calls them before it
            // sizes or shows the popup.
            add
            {
                  Events.AddHandler(EventBeforeDrop, value);
            }
            remove
            {
                  Events.RemoveHandler(EventBeforeDrop, value);
            }
        }
        #endregion

        #region public event System.EventHandler AfterDrop;
        /// <summary>
        /// Occurs when the NComboBox has opened its drop-down part.
        /// </summary>
        [Category("Nevron.ComboBox")]
        [Description("Occurs when the NComboBox has opened its drop-down part.")]
        public event EventHandler AfterDrop
        {
            // Read by OnDropDown only after the popup has been shown and made topmost.
            add
            {
                Events.AddHandler(EventAfterDrop, value);
            }
            remove
            {
                Events.RemoveHandler(EventAfterDrop, value);
            }
        }
        #endregion

        #region public event EventHandler CloseDrop;
        /// <summary>
        /// Occurs when the NComboBox has closed its drop-down part.
        /// </summary>
        [Category("Nevron.ComboBox")]
        [Description("Occurs when the NComboBox has closed its drop-down part.")]
        public event EventHandler CloseDrop
        {
            // Read by OnCloseDropDown after the list has been detached, the popup disposed and the
            // state reset.
            add
            {
                Events.AddHandler(EventCloseDrop, value);
            }
            remove
            {
                    Events.RemoveHandler(EventCloseDrop, value);
            }
        }
        #endregion

        #region public event EventHandler SelectedIndexChanged;
        /// <summary>
        /// Occurs when the selected index in the NComboBox has changed.
        /// </summary>
        [Description("Occurs when the selected index in the NComboBox has changed.")]
        [Category("Nevron.ComboBox")]
        public event EventHandler SelectedIndexChanged
        {
            // OnSelectedIndexChanged fires this both when the selection is cleared and when an
            // item is selected.
            add
            {
                Events.AddHandler(EventSelectedIndexChanged, value);
            }
            remove
            {
                Events.RemoveHandler(EventSelectedIndexChanged, value);
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Protected methods
        protected override Size DefaultSize
        {
            get 
            { 
                return new Size(100,22);
            }
        }
        protected override void OnEnabledChanged(EventArgs e)
        {
            // During teardown the list may already be disposed, so only the base notification is
            // passed on.
            if (this.IsDisposing)
            {
                base.OnEnabledChanged(e);

                return;
            }

            // The list is kept enabled in step with the combo, and ApplyColors switches both to
            // the grayed palette colors when disabled.
            m_List.Enabled = Enabled;
            ApplyColors();

            base.OnEnabledChanged(e);
        }
        protected override void OnHandleCreated(EventArgs e)
        {
            // The base call runs first so the combo's own handle exists before the list's handle
            // is made.
            base.OnHandleCreated (e);

            // The list's handle is created eagerly because OnVKArrow and the dropped wheel path
            // send messages straight to m_List.Handle, even before the list has ever been shown.
            if (m_List.Handle == System.IntPtr.Zero)
            {
                m_List.EnsureHandle();
            }
        }
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The list's window is released with the combo's, unless the list is itself being
            // disposed; WndProc does the same on WM_NCDESTROY.
            if (!m_List.isDisposing)
            {
                m_List.ReleaseHandle();
            }
            
            base.OnHandleDestroyed (e);
        }
        protected override bool IsInputKey(Keys keyData)
        {
            // Treating these keys as input keeps them from being used for dialog navigation, so
            // they reach WndProc's WM_KEYDOWN handling.
            if (keyData == Keys.Down || keyData == Keys.Up || keyData == Keys.Enter)
            {                
                return true;
            }

            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// Draws the arrow button, plus the item text when there is no edit box; OnPaintBackground
        /// has already drawn the border.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (IsDisposing)
            {
                return;
            }

            // The Renderer setter only accepts NComboBoxRenderer objects, and this cast relies on
            // the list's renderer being one.
            NComboBoxRenderer renderer = m_List.m_Renderer as NComboBoxRenderer;
            renderer.DrawButton(e.Graphics, this.GetArrowRect());

            // An edit box draws its own text, so only the button is painted here.
            if (EditBox != null)
            {
                return;
            }
            
            renderer.DrawText(e.Graphics);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (IsDisposing)
            {
                return;
            }

            // Draw the background.
            base.OnPaintBackground(e);
            // The border is drawn in the background pass so the button and text from OnPaint land
            // on top of it.
            NComboBoxRenderer renderer = m_List.m_Renderer as NComboBoxRenderer;
            renderer.DrawComboBorder(e.Graphics);
        }
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged (e);

            if (IsDisposing)
            {
                return;
            }

            // Keeps the child text box the same color as the combo, so the edit area does not show
            // as a separate patch.
            if (EditBox != null)
            {
                EditBox.BackColor = this.BackColor;
            }
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (IsDisposing)
            {
                return;
            }

            // With no preferred drop width the list tracks the control less 4 pixels, for example
            // 96 for a 100-pixel combo; OnDropDown later resizes it from CalculateListboxSize.
            if (PreferredDropWidth <= 0 && m_List != null)
            {
                m_List.Width = this.Width - 4;
            }
			
            // Only an editable combo with an edit box needs its child laid out again.
            if (!EditableFlag || EditBox == null)
            {
                return;
            }

            // The edit box fills the space left of the arrow: with the arrow at x = 81 it is 76
            // pixels wide, starting at (3, 3).
            Rectangle rect               = this.GetArrowRect();
            EditBox.Width              = rect.Left - 5;
            EditBox.Location           = new Point(3, 3);            
        }
        /// <summary>
        /// Decides between focusing the edit box and opening the drop-down, then enters the loop
        /// with DropRequested set.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (e.Button != MouseButtons.Left || IsDisposing)
            {
                return;
            }

            // While the drop-down is open, a click only makes sure the edit box has focus; closing
            // is left to OnMouseUp and the hook.
            if (Dropped)
            {
                if (EditBox != null && !EditBox.Focused)
                {
                    EditBox.Focus();
                }

                return;
            }
            
            Rectangle rect      = this.GetArrowRect();
            Point pnt           = new Point(e.X, e.Y);
            // In an editable combo, a click on the text area of an unfocused edit box only focuses
            // it and returns. A click on the arrow, or one made while the box already has focus,
            // goes on to open the list.
            bool bInArrow       = rect.Contains(pnt);
            
            if (EditableFlag && EditBox != null)
            {
                if (!bInArrow && !EditBox.Focused)
                {
                    EditBox.Focus();
                    return;
                }
            }
            else if (FocusOnClick)
            {
                // A non-editable combo takes focus itself when FocusOnClick is set, which the
                // constructor does.
                this.Focus();
            }

            // if there are no items in the combo then there is no point in showing the drop-down part.
            if (this.m_List.Items.Count == 0)
            {
                return;
            }

            // The flag tells EnterLoop to call OnDropDown, and OnDropDown clears it once the popup
            // opens.
            DropRequested = true;

            this.EnterLoop();
        }
        /// <summary>
        /// The mouse-up that ends the click which opened the list only sets MouseReleasedInDrop;
        /// the next mouse-up closes the loop. OnCloseDropDown clears the flag again.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp (e);

            if (IsDisposing)
            {
                return;
            }
            
            if (MouseReleasedInDrop)
            {
                this.ExitLoop();
                return;
            }

            if (Dropped)
            {
                MouseReleasedInDrop = true;
            }
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter (e);

            if (IsDisposing)
            {
                return;
            }

            // Hover highlighting is suppressed while dropped so the Pressed look stays.
            if (!this.Dropped)
            {
                this.SetState(InteractiveState.Hovered);
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave (e);

            if (IsDisposing)
            {
                return;
            }

            // The highlight is kept while the list is open or focus is inside the combo, including
            // its edit box.
            if (Dropped || this.ContainsFocus)
            {
                return;
            }

            this.SetState(InteractiveState.Default);
        }
        /// <summary>
        /// Reaches here only when the list is closed, because WndProc forwards wheel messages to
        /// the list while it is dropped.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (this.Items.Count == 0)
            {
                return;
            }
            
          // A negative delta moves down one item, a positive one up, clamped to the item range.
          // With 5 items at index 4, a down turn gives 5 and is clamped back to 4, so nothing
          // changes; from -1, an up turn gives -2, which clamps to 0 and selects the first item.
          int index           = this.SelectedIndex;
            index               = e.Delta < 0 ? index + 1 : index - 1;
            index               = Math.Max(0, index);
            index               = Math.Min(index, this.Items.Count - 1);
            
            if (index != this.SelectedIndex)
            {
                this.SelectedIndex = index;
            }
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);

            // An editable combo leaves the tab order while focus is inside it and rejoins on
            // leave; OnGotFocus forwards focus to the edit box.
            if (EditableFlag)
            {
                base.TabStop = false;
            }
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            if (EditableFlag)
            {
                base.TabStop = true;
            }
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Escape closes an open drop-down before the base key handling runs.
            if (e.KeyCode == Keys.Escape && Dropped)
            {
                this.ExitLoop();
            }
            
            base.OnKeyDown(e);
        }
        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);

            // This case handles ALT+TAB operations, when the focus should go to the textbox.
            if (Dropped)
            {
                return;
            }

			// The combo shows as hovered while focused, and focus is passed on to the edit box
			// when there is one.
			this.SetState(InteractiveState.Hovered);

			if (EditBox != null)
			{
				EditBox.Focus();
			}
        }
        protected override void OnLostFocus(System.EventArgs e)
        {
            base.OnLostFocus(e);

            if (IsDisposing)
            {
                return;
            }

            if (Dropped)
            {
                return;
            }

            // After losing focus the combo stays hovered only if the cursor is still over it;
            // SetState applies the same rule to a Default request.
            Point pnt = this.PointToClient(Control.MousePosition);

            if (this.ClientRectangle.Contains(pnt))
            {
                this.SetState(InteractiveState.Hovered);
            }
            else
            {
                this.SetState(InteractiveState.Default);
            }
        }
        protected override void WndProc(ref Message m)
        {
            if (IsDisposing)
            {
                base.WndProc(ref m);

                return;
            }
            
            switch ( m.Msg )
            {
                // The list's window is released alongside the combo's own non-client destroy,
                // unless the list is already being disposed.
                case WM.NCDESTROY:
                    if (!m_List.isDisposing)
                    {
                        m_List.ReleaseHandle();
                    }

                    base.WndProc(ref m);
                    break;

                case WM.MOUSEWHEEL:
                    // While dropped, the wheel scrolls the list instead of changing the selection,
                    // and OnMouseWheel is not reached because the base handler is skipped.
                    if (Dropped)
                    {
                        NUser32.SendMessage(m_List.Handle, m.Msg, m.WParam, m.LParam);
                        break;
                    }
                    
                    base.WndProc (ref m);
                    break;

                case WM.KEYDOWN:
                    // WParam carries the virtual key: Up and Down are forwarded to the list,
                    // Return commits, and any other key takes the default path.
                    int vKey = m.WParam.ToInt32();
            
                    switch ( vKey )
                    {
                        case VK.UP:
                        case VK.DOWN:
                            OnVKArrow(m);
                            break;
                        case VK.RETURN:
                            OnVKReturn();
                            break;
                        default:
                            base.WndProc (ref m);
                            break;
                    }
                    break;

                default:
                    base.WndProc (ref m);
                    break;
            }
        }
        
        /// <summary>
        /// The argument must be an NComboBox: its settings are copied first, then SelectedIndex is
        /// applied so the index refers to the copied items and SelectedIndexChanged fires.
        /// </summary>
        public override void UpdateFrom(object from)
        {
            base.UpdateFrom (from);

            NComboBox combo  = from as NComboBox;
            this.InitFromCombo(combo);
            this.SelectedIndex              = combo.SelectedIndex;        
        }

        public override void ApplyPalette(NPalette palette)
        {
            base.ApplyPalette(palette);

            // The list receives the palette before ApplyColors, which reads this.Palette to pick
            // the input and text colors.
            m_List.ApplyPalette(palette);
            ApplyColors();
        }

        /// <summary>
        /// Sets the interactive state and repaints at once with Refresh; a Default request is
        /// turned into Hovered if focus is inside or the cursor is over the client area.
        /// </summary>
        protected internal override void SetState(InteractiveState state)
        {
            Point pnt = this.PointToClient(Control.MousePosition);

            if (state == InteractiveState.Default)
            {
                if (this.ContainsFocus || this.ClientRectangle.Contains(pnt))
                {
                    state = InteractiveState.Hovered;
                }
            }

            m_State = state;
            this.Refresh();
        }

		/// <summary>
		/// Dispose the managed resources upon a call to Dispose.
		/// </summary>		  
		protected override void Dispose(bool disposing)
		{
			// Set before anything else so that paint, mouse and focus handlers fired during
			// teardown return early.
			IsDisposing = true;

			if (disposing)
			{
                // An active loop is ended through ExitLoop, which also closes the drop-down;
                // otherwise the hook is restored and unhooked directly.
                if (this.LoopActive)
                {
                    this.ExitLoop();
                }
                else if (MessageHook != null)
                {
                    MessageHook.RestoreSubclassedForm();
                    MessageHook.UnhookAll();
                }

                // The current item is dropped before the list that owns it is disposed.
                CurrentItem = null;
               
                if (m_List != null)
                {
                    m_List.Dispose();
                }
            }
			
			base.Dispose(disposing);
		}
        #endregion

        #region Public methods
        [Browsable(false)]
        public MessageHookManager Hook
        {
            get
            {
                return MessageHook;
            }
        }

        /// <summary>
        /// Enter the listbox loop.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Never)]
        public virtual void EnterLoop()
        {
            // Does nothing while disposing or when a loop is already active, so repeated clicks do
            // not nest loops.
            if (this.IsDisposing)
            {
                return;
            }

            if (this.LoopActive)
            {
                return;
            }
            
            // Commit starts as true unless AcceptTextChangeOnReturnOnly is set. Return forces it
            // true and Escape forces it false, and ExitLoop restores the edit text when it is
            // false.
            CommitTextOnExit   = !ReturnOnlyCommit;
            LoopActive         = true;

            // LoopActive is already set, so the EnterLoop call inside OnDropDown is skipped and
            // nothing recurses.
            if (DropRequested)
            {
                this.OnDropDown();
            }

            // The hook is installed before its message loop starts.
            this.MessageHook.WndProcHook();
            this.MessageHook.BeginMessageLoop();
        }

        /// <summary>
        /// Exit the listbox loop.
        /// </summary>
        [EditorBrowsable (EditorBrowsableState.Never)]
        public virtual void ExitLoop()
        {
            // Ignored when no loop is running, which makes repeated or re-entrant calls harmless.
            if (!LoopActive)
            {
                return;
            }

            // The flags are cleared before closing, so a nested ExitLoop raised by the close path
            // returns early.
            LoopActive         = false;
            ExitPending   = false;
            
            this.OnCloseDropDown();
            this.MessageHook.EndMessageLoop();
            
            // If the user cancelled, or text is accepted only on Return and Return was not
            // pressed, the edit box goes back to its earlier text.
            if (!CommitTextOnExit && EditBox != null)
            {
                EditBox.RestoreText();
            }

            // Turned into Hovered by SetState when the cursor or focus is still on the combo.
            this.SetState(InteractiveState.Default);
        }

        [Browsable(false)]
        public bool LoopEntered
        {
            get
            {
                return LoopActive;
            }
        }

        /// <summary>
        /// Gets or sets the ImageList component.
        /// </summary>
        [Category("Nevron.ComboBox")]
        [Description("Gets or sets the ImageList for the NComboBox object.")]
        [DefaultValue(null)]      
        [TypeConverter(typeof(ReferenceConverter))]
        public System.Windows.Forms.ImageList ImageList
        {
            get
            {
                // The image list is stored on the list, so the drop-down rows and the combo's own
                // item share it; Refresh redraws the combo's image.
                return m_List.assignedImageList;
            }
            set
            {
                m_List.assignedImageList = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Returns the serialization data.
        /// </summary>
		public virtual NSerializationData GetSerializationData()
		{
            // The data object holds a reference to this combo rather than a snapshot of its
            // values.
            NComboBoxData data = new NComboBoxData();
            data.ComboBox = this;
            
			return data;
		}

        /// <summary>
        /// Initializes the NComboBox "this" from the NComboBox "cb".
        /// </summary>
        public virtual void InitFromCombo(NComboBox cb)
        {
            // Skips the copy if either combo is being disposed.
            if (this.IsDisposing || cb.IsDisposing)
            {
                return;
            }
            
            // The items are copied first so the source's selected index is valid in this list too.
            m_List.UpdateFrom(cb.m_List);

            PreferredDropWidth          = cb.PreferredDropWidth;            
            // Going through Editable creates or removes the edit box as needed, which the text
            // copy below relies on.
            this.Editable               = cb.EditableFlag;
            this.ImageList              = cb.ImageList;

            // copy the text
            if (EditableFlag && EditBox != null)
            {
                // The source must have an edit box whenever its EditableFlag is set, because its
                // text is read here.
                EditBox.Text          = cb.EditBox.Text;
            }

            // CurrentItem is taken from this combo's list at the source's index, so Text and
            // painting reflect it; SelectedIndexChanged is not raised here.
            int index       = cb.m_List.SelectedIndex;
            if (index != -1)
            {
                CurrentItem      = m_List.Items[index];
            }

            this.Refresh();
        }

        /// <summary>
        /// Paints the control.
        /// </summary>
        public virtual void PaintControl(Graphics g, Rectangle bounds, bool enabled)
        {
            // Paints a combo look into any Graphics and bounds, independent of this control's
            // size, using the renderer's shared brush and pen.
            if (this.IsDisposing)
            {
                return;
            }
            
            NComboBoxRenderer renderer = m_List.m_Renderer as NComboBoxRenderer;
            // The renderer's brush and pen are recoloured in place, so they keep the colors set
            // here until they are next changed.
            renderer.m_Brush.Color      = enabled ? this.BackColor : SystemColors.Control;
            g.FillRectangle(renderer.m_Brush, bounds);

            // Hovered uses the palette's hover border and any other state uses the normal border;
            // a disabled combo uses the dark control color for both.
            if (m_State == InteractiveState.Hovered)
            {
                renderer.m_Pen.Color    = enabled ? renderer.m_Palette.m_ColorTable.m_HoverBorderColor.Color : SystemColors.ControlDark; 
                g.DrawRectangle(renderer.m_Pen, bounds);
            }
            else
            {
                Rectangle r             = bounds;
                renderer.m_Pen.Color    = enabled ? renderer.m_Palette.m_ColorTable.m_BorderColor.Color : SystemColors.ControlDark;
                g.DrawRectangle(renderer.m_Pen, r);
            }
            
            // The button area here is the system scroll bar width, not ArrowWidth; if that width
            // is 17 and bounds are (0,0,100,22), the button rect is (83,1,17,21).
            int width            = SystemInformation.VerticalScrollBarWidth;
            Color col            = renderer.m_Palette.m_ColorTable.m_TextColor.Color;
            // A disabled combo darkens the text color by 100 for the fallback glyph.
            renderer.m_Brush.Color = enabled ? col : NColorHelper.IncreaseBrightness(col, -100);
            Rectangle NRect      = new Rectangle(bounds.Right - width, bounds.Top + 1, width, bounds.Height - 1);
            if (enabled)
            {
                renderer.DrawButton(g, NRect);
            }
            else
            {
                // Disabled with the System style and visual styles on, the themed button part is
                // drawn inset by one pixel; otherwise a glyph is drawn with the renderer's symbol
                // font and format.
                if (renderer.m_Palette.m_VisualStyle == VisualStyle.System && renderer.m_Palette.m_bDrawVisualStyles)
                {
                    NRect.Inflate(-1, -1);
                    NUxTheme.DrawThemeBackground(WindowClass.BUTTON, g, 1, 4, NRect);    
                }
                else
                {								
                    g.DrawString("6", renderer.m_WingdingFont, renderer.m_Brush, NRect, renderer.m_WingdingFormat);
                }
            }
        }

        /// <summary>
        /// Fills the dropdown list with items taken from the specified enum type.
        /// </summary>
        public virtual void FillFromEnum(System.Type enumType, bool spacesBeforeUppers)
        {
            // Items are generated by the list; the flag is passed through unchanged.
            m_List.FillFromEnum(enumType, spacesBeforeUppers);
        }

        /// <summary>
        /// Fills the dropdown list with items taken from the specified enum type.
        /// </summary>
        public virtual void FillFromEnum(System.Type enumType)
        {
            m_List.FillFromEnum(enumType, false);
        }

        /// <summary>
        /// Creates the drop-down list of the combo.
        /// </summary>
        protected virtual NComboBoxList CreateListCore()
        {
            // A derived combo can override this factory to supply a custom list; the constructor
            // calls it once.
            return new NComboBoxList(this);
        }

        /// <summary>
        /// Creates the hook that will listen to the NComboBox related events.
        /// </summary>
        protected virtual MessageHookManager CreateHookCore()
        {
            // The returned hook drives EnterLoop and ExitLoop and is unhooked in Dispose.
            return new ComboBoxMessageFilter(this);
        }
   
        /// <summary>
        /// Creates the TextBox that will be associated with the combo if Editabled = true.
        /// </summary>
        protected virtual TextBox CreateEditControl()
        {
            // The text starts from Text, but CurrentItem's text wins when an item is selected.
            ComboEditBox textBox   = new ComboEditBox(this);
            textBox.Text        = this.Text;
            textBox.TabIndex    = 0;
            Rectangle r         = this.GetArrowRect();
            // The box is one pixel narrower than the OnResize layout: 75 pixels when the arrow
            // begins at x = 81.
            textBox.Width       = r.Left - 6;
            textBox.Location    = new Point(3, 3);
            textBox.BackColor   = this.BackColor;

            if (CurrentItem != null)
            {
                textBox.Text = CurrentItem.Text;
            }

            // Repaints children too, so the combo's own text drawing gives way to the box.
            this.Invalidate(true);

            return textBox;
        }

        /// <summary>
        /// Internal method that raises the OnTextChanged() event.
        /// </summary>
        protected internal virtual void OnTextChangedInternal()
        {
            // Lets the edit box raise the combo's TextChanged.
            this.OnTextChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Filters some of the messages that are sent to the edit control.
        /// </summary>
        protected internal virtual bool OnEditBoxMessage(ref Message m)
        {
            // Returning true means the combo handled the message itself; false lets the edit box
            // process it normally.
            if (IsDisposing)
            {
                return false;
            }

            int vKey = 0;

            switch (m.Msg)
            {
                case WM.KEYDOWN:
                    vKey = m.WParam.ToInt32();
            
                    switch ( vKey )
                    {
                        case VK.TAB: 
                            // Tab is swallowed only when the box accepts tabs, so normal tab
                            // navigation still works otherwise.
                            return EditBox.AcceptsTab;
                        case VK.RETURN:
                            // The flag is set before the commit, since OnVKReturn may set the
                            // box's text.
                            EditBox.skipNextSelection     = true;
                            OnVKReturn();
                            return true;
                        case VK.UP:
                        case VK.DOWN:
                            // Up and Down go to the list, so the box never moves its caret with
                            // them.
                            OnVKArrow(m);
                            return true;
                        case VK.ESCAPE:
                            OnVKEscape();
                            return true;
                    }
                    
                    break;

                case WM.MOUSEWHEEL:
                    // The wheel is routed to the combo's own window, where WndProc either scrolls
                    // an open list or OnMouseWheel changes the selection.
                    NUser32.SendMessage(this.Handle, m.Msg, m.WParam, m.LParam);
                    return true;

                case WM.MOUSELEAVE:     
                    // While dropped the hover state is left alone and the message passes on to the
                    // box.
                    if (Dropped)
                    {
                        return false;
                    }

                    Point pnt = PointToClient(Control.MousePosition);
                    
                    // Leaving the edit box for the combo's border or arrow keeps the hover look;
                    // leaving the combo entirely resets it.
                    InteractiveState state = this.ClientRectangle.Contains(pnt) ?
                                             InteractiveState.Hovered : InteractiveState.Default;
                    this.SetState(state);
                    break;
            }
            
            return false;
        }

        /// <summary>
        /// Calculates the listbox size.
        /// </summary>
        protected internal virtual System.Drawing.Size CalculateListboxSize()
        {
            // Example: 12 items, MaxVisibleItems 8, ItemHeight 16 and a 1-pixel border give 8*16 +
            // 2 = 130 pixels, plus the scroll bar height when a horizontal bar is shown.
            int count           = Math.Min(MaxVisibleItems, this.m_List.Items.Count);
            int width           = PreferredDropWidth;

            // A zero preferred width makes the popup as wide as the combo.
            if (width == 0)
            {
                width = this.Width;
            }

            int height          = count * m_List.ItemHeight + 2 * m_List.controlBorder.Width;
                                        
            if (m_List.HorizontalScrollbar)
            {
                height         += SystemInformation.HorizontalScrollBarHeight;
            }
            
            return new Size(width, height);
        }

        /// <summary>
        /// Raises the SelectedIndexChanged event.
        /// </summary>
        protected internal virtual void OnSelectedIndexChanged()
        {
            // Reads the list's current index; every selection path, whether SelectedIndex, Return,
            // arrows or UpdateFrom, ends here.
            int index               = m_List.SelectedIndex;
            EventHandler handler    = base.Events[EventSelectedIndexChanged] as EventHandler;
            
            // A cleared selection drops CurrentItem but leaves Text as it was, then repaints and
            // notifies.
            if (index == -1)
            {
                CurrentItem           = null;
                this.Invalidate(true);
                
                if (handler != null)
                {
                    handler.Invoke(this, null);
                }

                return;
            }
            
            CurrentItem              = m_List.Items[index];
            // Setting Text also runs the Text setter. Without an edit box it reselects the first
            // exact match in the list directly, so this method is not re-entered; with one, the
            // box is updated with its change notification turned off.
            this.Text               = CurrentItem.Text;
            this.Invalidate(true);

            if (handler != null)
            {
                handler.Invoke(this, null);
            }
        }

        /// <summary>
        /// Gets the arrow button rect.
        /// </summary>
        protected internal virtual Rectangle GetArrowRect()
        {
            // Example for a 100 by 22 combo: System style without visual styles gives
            // (80,2,18,18), and every other case gives (81,1,18,20).
            NPalette palette   = m_List.m_Renderer.m_Palette;
            
            if (palette.m_VisualStyle == VisualStyle.System)
            {
                if (!palette.m_bDrawVisualStyles)
                {
                    return new Rectangle(this.Width - ArrowWidth - 2, 2, ArrowWidth, this.Height - 4);
                }

                return new Rectangle(this.Width - ArrowWidth - 1, 1, ArrowWidth, this.Height - 2);
            }

            return new Rectangle(this.Width - ArrowWidth - 1, 1, ArrowWidth, this.Height - 2);
        }

        /// <summary>
        /// Gets the item rect.
        /// </summary>
        protected internal virtual Rectangle GetItemRect()
        {
            // The item area is the space left of the arrow: (3,3,74,16) for the plain System
            // style, otherwise (2,2,77,18) for a 100 by 22 combo.
            Rectangle NRect     = this.GetArrowRect();
            NPalette palette   = m_List.m_Renderer.m_Palette;
            
            if (palette.m_VisualStyle == VisualStyle.System && !palette.m_bDrawVisualStyles)
            { 
                return new Rectangle(3, 3, NRect.Left - 6, this.Height - 6);
            }
            
            return new Rectangle(2, 2, NRect.Left - 4, this.Height - 4);
        }

        /// <summary>
        /// Gets the upper left corner of the dropdwon listbox.
        /// </summary>
        protected internal virtual Point GetDropDownLocation()
        {
            // Needs a parent, because the control's location is mapped to screen coordinates
            // through it.
            Point pnt               = this.Parent.PointToScreen(this.Location);
            Point downLeft          = pnt;
            downLeft.Y             += this.Height;

            Size size               = m_List.Size;
            // Two pixels are added for the popup's frame when fitting the popup on screen.
            size.Width             += 2;
            size.Height            += 2;

            //first check the X coordinate
            Rectangle screen        = SystemInformation.VirtualScreen;
            // Only the right edge is clamped: the popup is shifted left so it ends at the virtual
            // screen's right side.
            downLeft.X              = Math.Min(screen.Right - size.Width, downLeft.X);
            
            //than the Y
            if (downLeft.Y + size.Height > screen.Bottom)
            {
                //open it upside down
                downLeft.Y          = pnt.Y - size.Height + 2;
            }
            
            return downLeft;
        }

        /// <summary>
        /// Opens the dropdown listbox.
        /// </summary>
        protected internal virtual void OnDropDown()
        {
            // An already open or disposing combo, or an empty list, never opens a popup.
            if (Dropped || IsDisposing)
            {
                return;
            }
            
            if (m_List.Items.Count == 0)
            {
                return;
            }
            
            // Makes sure the hook loop runs even when the drop-down is opened without a mouse
            // click.
            if (!LoopActive)
            {
                this.EnterLoop();
            }

            this.SetState(InteractiveState.Pressed);

            if (m_State != InteractiveState.Pressed)
            {
                this.SetState(InteractiveState.Pressed);
            }

            // BeforeDrop fires before the size is computed, so items added by a handler change the
            // popup height.
            EventHandler eventHandler = base.Events[EventBeforeDrop] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler.Invoke(this, EventArgs.Empty);
            }
            
            Dropped               = true;
            DropRequested            = false;
            
            Size size               = this.CalculateListboxSize();
            
            // The list must be sized before GetDropDownLocation, which reads m_List.Size.
            m_List.Size             = size;
            Point downLeft          = this.GetDropDownLocation();
            Rectangle client        = new Rectangle(downLeft, size);

            // A fresh popup is built for every drop; OnCloseDropDown detaches the list and
            // disposes the popup.
            NPopupWindowBase parent = new NPopupWindowBase();
            parent.Size             = size;
            parent.Controls.Add(m_List);
            
            // An editable combo preselects the row exactly matching the typed text, otherwise the
            // current item; TopIndex scrolls that row to the top.
            int index               = -1;
            if (EditBox != null)
            {
                index               = m_List.FindStringExact(this.Text);        
            }
            else if (CurrentItem != null)
            {
                index               = m_List.Items.IndexOf(CurrentItem);        
            }

            if (index != -1)
            {
                m_List.SelectedIndex = index;
				m_List.TopIndex		 = index;
            }

            // Focus is kept in the edit box so typing still goes there while the list is open.
            if (EditableFlag && EditBox != null && !EditBox.Focused)
            {
                EditBox.Focus();
            }

            // Shown at screen coordinates and then forced topmost, so it stays above other
            // windows.
            parent.Show(client);

            NUser32.SetTopMost(parent.Handle);
            
            eventHandler            = base.Events[EventAfterDrop] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Closes the dropdown listbox.
        /// </summary>
        protected internal virtual void OnCloseDropDown()
        {
            if (!Dropped)
            {
                return;
            }

            Dropped               = false;
            MouseReleasedInDrop   = false;
            
            if (m_List != null)
            {
                // The list is removed before the popup is disposed, so the combo's list survives
                // and is reused on the next drop.
                Control parent      = m_List.Parent;

                if (parent != null)
                {
                    parent.Controls.Remove(m_List);
                    parent.Dispose();
                    parent          = null;
                }
            }
            
            // SetState turns this into Hovered if the cursor or focus is still on the combo.
            this.SetState(InteractiveState.Default);

            EventHandler eventHandler = base.Events[EventCloseDrop] as EventHandler;

            if (eventHandler != null)
            {
                eventHandler.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the Return key.
        /// </summary>
        protected internal virtual void OnVKReturn()
        {
            // Commit is forced first, so the ExitLoop call below keeps the typed text instead of
            // restoring it.
            CommitTextOnExit         = true;
            
            if (Dropped)
            {
                this.ExitLoop();                
            }

            // With a selected row, Return applies it through OnSelectedIndexChanged; with none,
            // the typed text is pushed back through SetText.
            if (m_List.SelectedIndex != -1)
            {
                this.OnSelectedIndexChanged();                
            }
            else if (EditBox != null)
            {
                // Change notification is turned on just for this SetText so TextChanged fires. It
                // is switched off again only if a handler did not remove or dispose the edit box,
                // for example by setting Editable to false.
                EditBox.raiseTextChanged          = true;                
                EditBox.SetText(EditBox.Text);
                if (EditBox != null && !EditBox.isDisposing)
                {
                	EditBox.raiseTextChanged      = false;
                }
            }
        }
        /// <summary>
        /// Handles the Up and Down arrow keys.
        /// </summary>
        protected internal virtual void OnVKArrow(Message m)
        {
            // The key goes to the list, which moves its own selection. A closed combo applies it
            // at once; an open one applies it when Return is pressed.
            NUser32.SendMessage(m_List.Handle, m.Msg, m.WParam, m.LParam);
			
            if (!Dropped)
            {
                this.OnSelectedIndexChanged();                
            }
        }
        /// <summary>
        /// Handles the Escape key.
        /// </summary>
        protected internal virtual void OnVKEscape()
        {
            // Marks the edit as cancelled, so ExitLoop restores the earlier text.
            CommitTextOnExit = false;
            this.ExitLoop();                    
        }

        /// <summary>
        /// Lets other classes, such as the edit box, run the Enter logic that takes an editable
        /// combo out of the tab order.
        /// </summary>
        internal void RaiseEnterInternal()
        {
            OnEnter(EventArgs.Empty);
        }

        /// <summary>
        /// Counterpart of RaiseEnterInternal; runs the Leave logic that puts an editable combo back
        /// in the tab order.
        /// </summary>
        internal void RaiseLeaveInternal()
        {
            OnLeave(EventArgs.Empty);
        }

        internal void ApplyColors()
        {
            // Enabled combos use the palette's input and text colors; disabled ones use grayed
            // control colors, and the edit box mirrors the same choice.
            Color backColor     = this.Palette.m_ColorTable.m_InputColor.Color;
            Color foreColor     = this.Palette.m_ColorTable.m_TextColor.Color;

            this.BackColor      = this.Enabled ? backColor : this.Palette.m_ColorTable.m_Control.GetGrayed(-30);
            this.ForeColor      = this.Enabled ? foreColor : this.Palette.m_ColorTable.m_ControlLight.GetGrayed(-60);

            if (EditBox == null)
            {
                return;
            }

            this.EditBox.BackColor = this.Enabled ? backColor : this.Palette.m_ColorTable.m_Control.GetGrayed(-30);
            this.EditBox.ForeColor = this.Enabled ? foreColor : this.Palette.m_ColorTable.m_ControlLight.GetGrayed(-60);
        }
        #endregion
        #endregion        

        #region Properties
        /// <summary>
        /// Gets the Items collection.
        /// </summary>
        [Category("Nevron.ComboBox")]
        [Description("Gets the Items collection for the drop-down NListBox.")]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
        public NListBoxItemCollection Items
        {
            get
            {
                // The combo holds no item list of its own; the items live in the drop-down list.
                return m_List.Items;
            }
        }
        protected virtual bool ShouldSerializeItems()
        {
			// The designer writes items only when there are any.
			return this.Items.Count > 0;
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the ComboBox will have edit control or it will only have a drop-down listbox.
        /// </summary>
		[Category("Nevron.ComboBox")]
		[Description("Gets or sets a value whether the control will have an edit portion.")]
		[NRunTimeBrowsable(true)]
		[DefaultValue(false)]
		public bool Editable
		{
			get
			{
				// Switching on creates the box through CreateEditControl; an override returning a
				// TextBox that is not a ComboEditBox leaves EditBox null.
				return EditableFlag;
			}
			set
			{
				if (EditableFlag == value)
				{
					return;
				}

				EditableFlag     = value;

				if (EditableFlag)
	            {                
					EditBox   = CreateEditControl() as ComboEditBox;
				}
				else
				{
					// Switching off assumes a box exists, which holds whenever the flag was last
					// turned on through this setter.
					this.Controls.Remove(EditBox);

					EditBox.Dispose();
					EditBox   = null;

					this.Refresh();
				}
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether a default border will be drawn or only
        /// when the NComboBox is focused, hovered or pressed.
        /// </summary>
		[Category("Nevron.ComboBox")]
		[Description("Gets or sets a value whether a border around the NComboBox will be drawn in default state or only when hovered or pressed.")]
		[NRunTimeBrowsable(true)]
		[DefaultValue(false)]
		public bool InteractiveBorder
        {
            get
            {
              return InteractiveBorderFlag;
            }
            set
            {
                // Refresh repaints at once so the border change shows right away.
                InteractiveBorderFlag = value;
                this.Refresh();
            }
        }
            
        /// <summary>
        /// Gets access to the common properties of the drop-down li-stbox part.
        /// </summary>
        [Category("Nevron.ComboBox")]
        [Description("Gets the common properties of the drop-down listbox part.")]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Content)]
		public NListBoxProperties ListProperties
        {
            get
            {
                return ListSettings;
            }
            set
            {
                // A null value is rejected; a new settings object is bound to this combo's list
                // and pushed onto it.
                if (value == null)
                {
                    throw new System.ArgumentException("Cannot specify null as ListProperties.");
                }
                    
                ListSettings            = value;
                ListSettings.m_List     = m_List;
                NListBoxProperties.UpdateList(m_List, ListSettings);
            }
        }
		private bool ShouldSerializeListProperties()
		{
            return NUISystem.ShouldSerializeObject(ListSettings);
		}
        
		/// <summary>
		/// Gets or sets the text of the edit box part.
		/// </summary>
		[Category("Nevron.ComboBox")]
		[Description("Gets or sets the text in the editable portion of the control.")]
		[DefaultValue("")]
		[NRunTimeBrowsable(true)]
		public override string Text
		{
			get
			{
                // Precedence is the edit box text, then the selected item's text, then the stored
                // base text.
                if (EditBox != null)
                {
				    return EditBox.Text;
                }
                
                if (CurrentItem != null)
                {
                    return CurrentItem.Text;
                }

                return base.Text;
			}
			set
			{
                // Base text is stored first. Without an edit box the value selects the list's
                // exact match directly, skipping OnSelectedIndexChanged.
                base.Text = value;

				if (EditBox == null)
				{
					int index       = m_List.FindStringExact(value);
					m_List.SelectedIndex = index;
                    return;
				}

				// The box is updated with its change notification off, its text selected, and then
				// notification turned back on.
				EditBox.raiseTextChanged  = false;
                EditBox.SetText(value);
                EditBox.SelectAll();								
                EditBox.raiseTextChanged              = true;
			}
        }

        /// <summary>
        /// Gets or sets the index of the selected item.
        /// </summary>
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int SelectedIndex
        {
            get
            {
                return m_List.SelectedIndex;
            }
			set
			{
                // Out-of-range values clear the selection: with 3 items, both 5 and -2 become -1.
                // SelectedIndexChanged is raised even when the index does not change.
                if (value < 0 || value > m_List.Items.Count - 1)
                {
                    value = -1;
                }

                m_List.SelectedIndex = value;
                OnSelectedIndexChanged();
			}
        }
        
        /// <summary>
        /// Gets or sets a value indicating the prefered width of the drop-down part.
        /// By default it is the width of the ComboBox.
        /// </summary>
        [Category("Nevron.ComboBox")]
        [Description("Gets or sets the preffered width of the drop-down part. By default it is the width of the ComboBox.")]
        [DefaultValue(0)]
        public int DropDownWidth
        {
            get
            {
                return PreferredDropWidth;
            }
            set
            {
                // Zero means follow the combo width in both OnResize and CalculateListboxSize.
                if (PreferredDropWidth == value)
                {
                    return;
                }

                PreferredDropWidth = value;
            }
        }
        private bool ShouldSerializeDropDownWidth()
        {
            return PreferredDropWidth > 0;
        }
        
        /// <summary>
        /// Gets the default renderer used by the NComboBox.
        /// </summary>
        [Browsable (false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]		
        public override NUIRenderer Renderer
        {
            get
            {
                // Returns null once the list is gone or disposing.
                if (m_List == null || m_List.Disposing)
                {
                    return null;
                }
                
                return m_List.m_Renderer;
            }
            set
            {
                // Only combo renderers are allowed, because painting casts to NComboBoxRenderer.
                if (!(value is NComboBoxRenderer))
                {
                    throw new System.ArgumentException("You may only assign NComboBoxRenderer objects or derived ones!");
                }

                // The new renderer takes over the current palette and interactive state, then is
                // attached to the list.
                value.m_Palette.Copy(m_List.m_Renderer.m_Palette);
                value.m_Palette.m_InteractiveState = m_List.m_Renderer.m_Palette.m_InteractiveState;
                m_List.m_Renderer                  = value as NComboBoxRenderer;
                m_List.m_Renderer.m_Parent         = m_List;
                this.Refresh();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating how a text change will be treated. If this flag is false the text
        /// change will be only accepted when the user hits the "Return" key.
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets or sets a value indicating how a text change will be treated. If this flag is false the text change will be only accepted when the user hits the \"Return\" key.")]
        public bool AcceptTextChangeOnReturnOnly
        {
            get
            {
                // Read by EnterLoop, so a change takes effect from the next loop.
                return ReturnOnlyCommit;
            }
            set
            {
                ReturnOnlyCommit = value;
            }
        }

        /// <summary>
        /// Gets the selected item.
        /// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get
            {
                // Returns the item's TagObject when it has one, otherwise the item itself, or null
                // with no selection.
                if (CurrentItem == null)
                {
                    return null;
                }
                
                if (CurrentItem.TagObject != null)
                {
                    return CurrentItem.TagObject;  
                }
                
                return CurrentItem;
            }
            set
            {
                if (value == null)
                {
                    this.SelectedIndex = -1;
                    return;
                }
                
                // A value not found in the collection leaves the selection unchanged; null clears
                // it.
                int index           = m_List.Items.IndexOf(value);
                
                if (index == -1)
                {
                    return;
                }

                this.SelectedIndex  = index;
            }
        }

        /// <summary>
        /// Hide the property.
        /// </summary>
		[Browsable(false)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public new Color BackColor
        {
            // Hidden from the designer and never serialized, because ApplyColors recomputes it
            // from the palette.
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
		private bool ShouldSerializeBackColor()
		{
			return false;
		}

        /// <summary>
        /// Hide the property.
        /// </summary>
		[Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new Color ForeColor
        {
            // Hidden and never serialized like BackColor, because ApplyColors sets it from the
            // palette.
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }
		private bool ShouldSerializeForeColor()
		{
			return false;
		}

        /// <summary>
        /// Gets the internal edit control when the Editable flag is true. Directly modifying
        /// its properties may lead to undesired behaviour. This is exposed for the sake of the
        /// .NET 2.0 AutoComplete feature.
        /// </summary>
		[Browsable(false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]        
        [Description("Gets the internal edit control when the Editable flag is true. Directly modifying its properties may lead to undesired behaviour. This is exposed for the sake of the .NET 2.0 AutoComplete feature.")]
        public TextBox EditControl
        {
            // Null whenever the combo is not editable.
            get
            {
                return EditBox;
            }
        }
        #endregion

        #region Fields
        [NonSerialized]
        internal ComboEditBox     EditBox;
        [NonSerialized]
        internal NComboBoxList m_List;
        [NonSerialized]
        internal NListBoxItem CurrentItem;
        
        internal NListBoxProperties ListSettings;
        [NonSerialized]
        internal MessageHookManager            MessageHook;

        internal bool ExitPending;
        /// <summary>
        /// When false at ExitLoop, the edit box text is restored; set by EnterLoop, Return and
        /// Escape.
        /// </summary>
        internal bool CommitTextOnExit;
        internal bool ReturnOnlyCommit;
        [NonSerialized]
        internal bool DropRequested;
        [NonSerialized]
        internal bool LoopActive;
        [NonSerialized]
        internal bool Dropped;
        [NonSerialized]
        internal bool IsDisposing;
        [NonSerialized]
        internal bool FocusOnClick;
        internal bool EditableFlag;
        /// <summary>
        /// Marks that the opening click has been released, so the next mouse-up closes the loop.
        /// </summary>
        internal bool MouseReleasedInDrop;
        
        [NCloneableField]
        internal bool InteractiveBorderFlag;
        internal int m_iArrowWidth;
        [NCloneableField]
        internal int PreferredDropWidth;
        [NCloneableField]
        internal int MaxVisibleItems;
        #endregion
    }
}
