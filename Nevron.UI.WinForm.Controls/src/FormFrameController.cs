/*
 * Draws and drives a custom window frame for a host control. It sizes the non-client area from an
 * NFrameAppearance, answers hit tests, paints the frame through the appearance's renderer, and
 * tracks presses, hover and clicks on the caption buttons. The owning control forwards window
 * messages to the OnWm* and Handle* methods. OnWmNCHitTest records mouseLocation, which the
 * caption press, click and hover methods then read. AssignHandle must come first, because it
 * stores the window handle that every ShowWindow, PostMessage and GetWindowDC call uses.
 * Short-lived conditions such as sizing, caption tracking or a pending system menu are kept as
 * bits in m_State.
 */
namespace Nevron.UI.WinForm.Controls;

using Microsoft.Win32;
using Nevron.Dom;
using Nevron.UI;
using Nevron.UI.WinForm;
using System;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;

internal partial class FormFrameController
{
    #region Constructors and Destructors

    /// <summary>
    /// The owner is kept twice: as INFrameControl for frame settings and callbacks, and cast to
    /// Control for capture, cursor, region and coordinate work. An owner that is not a Control
    /// makes the cast throw. The caption element lays itself out but does not invalidate when it
    /// moves or resizes; callers invalidate through frameControl.InvalidateFrame instead.
    /// </summary>
    internal FormFrameController(INFrameControl owner)
    {
        frameControl = owner;
        hostControl = (Control)owner;

        m_State = new BitVector32();
        windowState = FormWindowState.Normal;

        captionElement = new FrameElement(this);
        captionElement.AutoLayout = true;
        captionElement.InvalidateOnLocationChanged = false;
        captionElement.InvalidateOnResize = false;
    }

    static FormFrameController()
    {
        // Width in pixels of the bottom-left and bottom-right corner zones in
        // ComputeNCHitTestBorder.
        resizeGripWidth = 10;

        // Each mask is the next bit after the one it is built from. That gives regionUpdatingFlag
        // = 1, sizingFlag = 2, menuLoopFlag = 4, and so on up to hookedFlag = 2048. The twelve
        // flags therefore never overlap inside the one m_State vector.
        regionUpdatingFlag = BitVector32.CreateMask();
        sizingFlag = BitVector32.CreateMask(regionUpdatingFlag);
        menuLoopFlag = BitVector32.CreateMask(sizingFlag);
        activeFlag = BitVector32.CreateMask(menuLoopFlag);
        inSizeMoveFlag = BitVector32.CreateMask(activeFlag);
        paintingFlag = BitVector32.CreateMask(inSizeMoveFlag);
        systemMenuPendingFlag = BitVector32.CreateMask(paintingFlag);
        helpModeFlag = BitVector32.CreateMask(systemMenuPendingFlag);
        restoringFlag = BitVector32.CreateMask(helpModeFlag);
        captionTrackingFlag = BitVector32.CreateMask(restoringFlag);
        reservedFlag = BitVector32.CreateMask(captionTrackingFlag);
        hookedFlag = BitVector32.CreateMask(reservedFlag);
    }

    #endregion

    #region Internal Methods

    internal virtual void MinimizeWindow()
    {
        // Minimizes through ShowWindow on the stored handle, so it has no effect until
        // AssignHandle has supplied a handle.
        Nevron.Utility.NUser32.ShowWindow(windowHandle, SwMinimize);
    }

    /// <summary>
    /// Captures the mouse and shows the help cursor. The previous cursor is kept in savedCursor,
    /// and helpModeFlag records that help mode is active.
    /// </summary>
    internal virtual void BeginHelpMode()
    {
        hostControl.Capture = true;
        savedCursor = hostControl.Cursor;
        hostControl.Cursor = Cursors.Help;

        m_State[helpModeFlag] = true;
    }

    internal virtual void ShowSystemMenu(Point location)
    {
        // Does nothing unless the frame control enables its system menu. Otherwise the shared
        // SystemMenu instance is rebound to this controller and shown at the given screen point.
        if (!frameControl.SystemMenu)
            return;

        SystemMenu.Default.ShowAt(this, location);
    }

    internal bool HandleSysCommand(ref Message m)
    {
        // The switch compares the whole wParam. Windows keeps the low four bits of a
        // system-command value for its own use, so the maximize and restore cases also list the
        // variants with those bits set. The switch returns true for the commands it handles here;
        // every other command returns false and is left to the caller.
        int syscommand = (int)m.WParam;
        switch (syscommand)
        {
            // maximize
            case ScMaximize:
            case ScMaximize2:
				OnMaximized();
                return true;
            
            // restore
            case ScRestore:
            case ScRestore2:
				OnRestored();
                return true;
            
            // minimize
            case ScMinimize:
                MinimizeWindow();
                return true;
        }

        return false;
    }

    internal void OnWmEnterSizeMove(ref Message m)
    {
        // Marks the start of a modal move or resize loop; OnWmExitSizeMove clears it.
        m_State[inSizeMoveFlag] = true;
    }

    internal void OnWmExitSizeMove(ref Message m)
    {
        // Clearing sizingFlag here lets PaintNonClientFrame draw again. It skips drawing while the
        // flag is set, and OnWmWindowPosChanging sets it on every position change.
        m_State[inSizeMoveFlag] = false;
        m_State[sizingFlag] = false;
        m_State[menuLoopFlag] = false;
    }

    internal void OnWmNCPaint(ref Message m)
    {
        PaintNonClientFrame(ref m, true);
    }

    internal void OnWmNCActivate(ref Message m)
    {
        // Any positive wParam counts as active. The frame is then repainted at once so the
        // renderer picks up the new IsActive value.
        m_State[activeFlag] = (int)m.WParam > 0;
        PaintNonClientFrame(ref m, false);
    }

    internal void OnWmNCHitTest(ref Message m)
    {
        // Records the pointer in the host's coordinates. The caption press, click and hover
        // methods reuse this value rather than reading the cursor again.
        mouseLocation = frameControl.ClientMouse;

        bool isMaximized = windowState == FormWindowState.Maximized;

        // The caption strip has priority, and its element decides the code there. The border zones
        // are tested only when the window is not maximized. Any result left at zero becomes
        // HtClient, and the final answer is kept in m_HitTestResult.
        if (captionElement.Bounds.Contains(mouseLocation))
        {
            m.Result = captionElement.l11lllI111(m);
        }
        else if (!isMaximized)
        {
            ComputeNCHitTestBorder(ref m);
        }

        if (m.Result == IntPtr.Zero)
            m.Result = (IntPtr)HtClient;

        m_HitTestResult = m.Result;
    }

    unsafe internal void OnWmNCCalcSize(ref Message m)
    {
        // A zero wParam means LParam points to a single RECT. Otherwise it points to
        // NCCALCSIZE_PARAMS, and only its first rectangle is changed. Both paths move each edge
        // inward by the frame's thickness.
        bool calcRectOnly = m.WParam == IntPtr.Zero;

        int left;
        int right;
        int top;
        int bottom;

        left = appearance.leftBorder;
        right = appearance.rightBorder;
        top = appearance.captionHeight;
        bottom = appearance.bottomBorder;

        if (calcRectOnly)
        {
            Nevron.Utility.NWin32.RECT rc =
                (Nevron.Utility.NWin32.RECT)Marshal.PtrToStructure(m.LParam, typeof(Nevron.Utility.NWin32.RECT));
            // Example: with a proposed rect of 0,0,800,600, borders of 4 and a caption height of
            // 30, the client rect becomes 4,30,796,596.
            rc.left += left;
            rc.right -= right;
            rc.top += top;
            rc.bottom -= bottom;

            Marshal.StructureToPtr(rc, m.LParam, true);
        }
        else
        {
            // A maximized window keeps the caption height on top. A top-level window gets fixed
            // 3-pixel side and bottom insets; a child window gets none.
            switch (windowState)
            {
                case FormWindowState.Maximized:
                    if (frameControl.IsTopLevel)
                    {
                        int windowsBorderSize = 3;

                        bottom = windowsBorderSize;
                        right = windowsBorderSize;
                        left = windowsBorderSize;
                    }
                    else
                    {
                        bottom = 0;
                        right = 0;
                        left = 0;
                    }
                    break;
            }

            Nevron.Utility.NWin32.NCCALCSIZE_PARAMS* nccalcsizeParams = (Nevron.Utility.NWin32.NCCALCSIZE_PARAMS*)(void*)m.LParam;
            nccalcsizeParams->rgc1.left += left; 
            nccalcsizeParams->rgc1.right -= right; 
            nccalcsizeParams->rgc1.top += top;
            nccalcsizeParams->rgc1.bottom -= bottom;
        }
    }

    unsafe internal void OnWmWindowPosChanging(ref Message m)
    {
        // Setting sizingFlag suppresses PaintNonClientFrame until OnWmExitSizeMove clears it.
        m_State[sizingFlag] = true;
        
        // The first four ints at LParam are read as a rectangle. They are clamped by
        // AdjustResizeRectangle and written back in place, so the change takes effect on the
        // message itself.
        Nevron.Utility.NWin32.RECT* rect = 
            (Nevron.Utility.NWin32.RECT*)(void*)m.LParam;
        
        System.Drawing.Rectangle r = Rectangle.FromLTRB(
            rect->left,
            rect->top,
            rect->right,
            rect->bottom);

        AdjustResizeRectangle(ref r, m);

        rect->left = r.Left;
        rect->right = r.Right;
        rect->top = r.Top;
        rect->bottom = r.Bottom;
    }

    internal void OnWmEnterMenuLoop(ref Message m)
    {
        m_State[menuLoopFlag] = true;
    }

    internal bool TrackCaptionButtonPress(ref Message m)
    {
        // Uses the position recorded by the last hit test.
        Point pt = mouseLocation;
        NFrameCaptionButton button = captionElement.ItemFromPoint(pt) as NFrameCaptionButton;
        // When no enabled caption button is under the pointer, a press on the caption icon opens
        // the system menu instead. The menu point is the icon's screen bounds moved left by the
        // left border and up by the caption height. A press elsewhere returns false.
        if (button == null || !button.Enabled)
        {
            Rectangle r = captionElement.Content.GetImageRenderBounds();
            if (r.Contains(pt))
            {
                Rectangle b = hostControl.RectangleToScreen(r);
                ShowSystemMenu(new Point(
                    b.Left - appearance.leftBorder,
                    b.Bottom - appearance.captionHeight));
                return true;
            }

            return false;
        }

        // Non-client mouse-leave tracking is cancelled while the button holds capture.
        // HandleMouseUpWhileCapturing registers it again on release.
        NControlHelper.TrackMouseEvent(
            hostControl,
            TmeCancel | TmeNonClient | TmeLeave);

        button.SetCapture();
        button.ItemState = ItemState.Pressed;
        // captionTrackingFlag switches the hover and mouse-up handling to read the live cursor
        // through GetClientMousePosition.
        m_State[captionTrackingFlag] = true;
        hostControl.Capture = true;
        frameControl.InvalidateFrame();

        return true;
    }

    internal bool HandleCaptionButtonMouseUp(ref Message m)
    {
        // While tracking, the live cursor is used, because no hit-test message updates
        // mouseLocation during capture.
        Point pt = m_State[captionTrackingFlag] ? GetClientMousePosition() : mouseLocation;
        NFrameCaptionButton captureButton = NElementManager.CaptureElement as NFrameCaptionButton;
        NFrameCaptionButton button = captionElement.ItemFromPoint(pt) as NFrameCaptionButton;

        // The click counts only when the button under the pointer is the one holding capture.
        // Releasing elsewhere resets both buttons to Normal and returns false, so no click is
        // raised.
        if (button == null || !button.IsMouseCaptured)
        {
            if (captureButton != null)
            {
                captureButton.ReleaseCapture();
                captureButton.ItemState = ItemState.Normal;
                frameControl.InvalidateFrame();
            }

            if (button != null)
            {
                button.ItemState = ItemState.Normal;
            }

            return false;
        }

        button.ReleaseCapture();
        button.ItemState = ItemState.Normal;
        frameControl.InvalidateFrame();
        // The state is reset and the frame invalidated before the click action runs, because that
        // action can minimize, maximize or close the window.
        this.OnCaptionButtonClicked(button);

        return true;
    }

    internal virtual void OnSystemMenuRequested(ref Message m)
    {
        m_State[systemMenuPendingFlag] = true;
    }

    internal bool HandleCaptionIconClick(ref Message m)
    {
        Point pointInClient = mouseLocation;
        // A press on the caption icon posts SC_CLOSE. A press anywhere else restores a window that
        // is minimized or maximized. In both cases the method returns true; a press on a normal
        // window away from the icon returns false.
        bool isOverIcon =
            captionElement.Content.GetImageRenderBounds().Contains(pointInClient);

        if (isOverIcon)
        {
            Nevron.Utility.NUser32.PostMessage(
                windowHandle,
                WmSysCommand,
                (IntPtr)ScClose,
                IntPtr.Zero);
            return true;
        }
        else if (windowState != FormWindowState.Normal)
        {
            this.OnRestored();
            return true;
        }

        return false;
    }

    internal void TrackCaptionButtonHover(ref Message m)
    {
        // A system menu requested through OnSystemMenuRequested is shown here at the cursor on the
        // next call, and the request is consumed. If the frame has no system menu, the request is
        // dropped and hover tracking goes on.
        if (m_State[systemMenuPendingFlag])
        {
            m_State[systemMenuPendingFlag] = false;
            if (frameControl.SystemMenu)
            {
                ShowSystemMenu(Control.MousePosition);
                return;
            }
        }

        Point pt = m_State[captionTrackingFlag] ? GetClientMousePosition() : mouseLocation;
        NFrameCaptionButton captureButton = NElementManager.CaptureElement as NFrameCaptionButton;
        // A captured button shows Pressed while the pointer is inside its bounds and Hot when the
        // pointer leaves them. The frame is invalidated only when that state actually changes.
        if (captureButton != null)
        {
            Rectangle r = captureButton.Bounds;
            ItemState s = r.Contains(pt) ? ItemState.Pressed : ItemState.Hot;
            if (s == captureButton.ItemState)
                return;

            captureButton.ItemState = s;
            frameControl.InvalidateFrame();

            return;
        }

        // Without capture, the Hot state moves from the old button to the button now under the
        // pointer. A disabled button never becomes Hot, and nothing is repainted when the pointer
        // stays on the same button.
        NFrameCaptionButton button = captionElement.FindItem(ItemState.Hot) as NFrameCaptionButton;
        NFrameCaptionButton newButton = captionElement.ItemFromPoint(pt) as NFrameCaptionButton;

        if (button != null)
        {
            if (button == newButton)
                return;

            button.ItemState = ItemState.Normal;
            if (newButton == null)
            {
                frameControl.InvalidateFrame();
                return;
            }
        }
        
        if (newButton == null || !newButton.Enabled)
        {
            return;
        }

        newButton.ItemState = ItemState.Hot;
        frameControl.InvalidateFrame();
    }

    internal bool HandleMouseMoveWhileCapturing(ref Message m)
    {
        // Returns false when no caption button press is being tracked, leaving the move to other
        // handling.
        if (!m_State[captionTrackingFlag])
            return false;

        this.TrackCaptionButtonHover(ref m);
        return true;
    }

    internal bool HandleMouseUpWhileCapturing(ref Message m)
    {
        if (!m_State[captionTrackingFlag])
            return false;

        // This runs before captionTrackingFlag is cleared, so the release position is still read
        // from the live cursor. Afterwards host capture is released and non-client leave tracking
        // is registered again, without the cancel flag.
        this.HandleCaptionButtonMouseUp(ref m);
        hostControl.Capture = false;

        m_State[captionTrackingFlag] = false;
        NControlHelper.TrackMouseEvent(
            hostControl,
            TmeNonClient | TmeLeave);
        
        return true;
    }

    internal void ResetCaptionButtonStates(ref Message m)
    {
        // Releases any caption-button capture. It then returns the hot button to Normal, or the
        // captured button if none is hot, and repaints only when one of them changed.
        NFrameCaptionButton captureButton = NElementManager.CaptureElement as NFrameCaptionButton;
        if (captureButton != null)
        {
            captureButton.ReleaseCapture();
        }

        NFrameCaptionButton button = captionElement.FindItem(ItemState.Hot) as NFrameCaptionButton;
        if (button == null)
        {
            if (captureButton != null)
            {
                captureButton.ItemState = ItemState.Normal;
                frameControl.InvalidateFrame();
            }    

            return;
        }

        button.ItemState = ItemState.Normal;
        frameControl.InvalidateFrame();
    }

    internal void ComputeNCHitTestBorder(ref Message m)
    {
        // A frame that is not sizable reports plain border everywhere outside the caption.
        if (!frameControl.Sizable)
        {
            m.Result = (IntPtr)HtBorder;
            return;
        }

        Rectangle r;

        int w = hostControl.Width;
        int h = hostControl.Height;

        // left border
        r = new Rectangle(
            0,
            appearance.captionHeight,
            appearance.leftBorder,
            h - appearance.captionHeight - appearance.bottomBorder);

        if (r.Contains(mouseLocation))
        {
            m.Result = (IntPtr)HtLeft;
            return;
        }

        // right border
        r = new Rectangle(
            w - appearance.rightBorder,
            appearance.captionHeight,
            appearance.rightBorder,
            h - appearance.captionHeight - appearance.bottomBorder);

        if (r.Contains(mouseLocation))
        {
            m.Result = (IntPtr)HtRight;
            return;
        }

        // bottom border
        r = new Rectangle(
            0,
            h - appearance.bottomBorder,
            w,
            appearance.bottomBorder);

        if (!r.Contains(mouseLocation))
        {
            m.Result = (IntPtr)HtClient;
            return;
        }

        // Example: with a host width of 400 and a grip of 10, a point in the bottom strip at X =
        // 395 gives HtBottomRight, because 395 >= 390. X = 200 gives HtBottom.
        if (mouseLocation.X <= resizeGripWidth)
        {
            m.Result = (IntPtr)HtBottomLeft;
            return;
        }

        if (mouseLocation.X >= w - resizeGripWidth)
        {
            m.Result = (IntPtr)HtBottomRight;
            return;
        }

        m.Result = (IntPtr)HtBottom;
    }

    internal Point PointToClient(Point pt)
    {
        // Returns Point.Empty when there is no frame control.
        if (frameControl == null)
            return Point.Empty;

        return hostControl.PointToClient(pt);
    }

    internal Rectangle GetWindowRect()
    {
        Nevron.Utility.NWin32.RECT r = new Nevron.Utility.NWin32.RECT();

        Nevron.Utility.NUser32.GetWindowRect(windowHandle, ref r);

        // Converts the native left/top/right/bottom form into the X, Y, width and height of a
        // Rectangle.
        return new Rectangle(r.left, r.top, r.right - r.left, r.bottom - r.top);
    }

    internal void PaintNonClientFrame(ref Message m, bool ncPaint)
    {
        // Painting is skipped while a position change is in progress, unless paintingFlag is set.
        // It is also skipped while the frame bounds are empty.
        if (m_State[sizingFlag] && !m_State[paintingFlag])
        {
            return;
        }

        if (frameBounds.Width <= 0 || frameBounds.Height <= 0)
        {
            return;
        }

        // This is the DC of the whole window, so the renderer can draw outside the client area. It
        // is released on every path after it has been obtained.
        IntPtr hDC = Nevron.Utility.NUser32.GetWindowDC(windowHandle);
        if (hDC == IntPtr.Zero)
        {
            return;
        }

        Graphics g = null;

        try
        {
            NFormRenderer renderer = appearance.Renderer;
            // The renderer belongs to the appearance and can be shared. The lock keeps its
            // palette, caption cache, active state, controller and appearance fields from being
            // set by another caller until rendering has finished and ClearReferencese has run.
            lock (renderer)
            {
                g = Graphics.FromHdc(hDC);

                if (frameControl is INPaletteProvider)
                    renderer.m_Palette = ((INPaletteProvider)frameControl).Palette;
                else
                    renderer.m_Palette = NUIManager.m_Palette;

                renderer.CaptionRenderCache = captionElement.Content.GetRenderCache(g);

                renderer.IsActive =
                    m_State[activeFlag];

                renderer.m_Controller = this;
                renderer.Appearance = appearance;

                renderer.Render(g);

                renderer.ClearReferencese();

            }

            renderer = null;

            g.Dispose();
        }
        catch
        {
            if (g != null)
            {
                g.Dispose();
            }
        }

        Nevron.Utility.NUser32.ReleaseDC(windowHandle, hDC);
    }

	internal void OnCaptionButtonClicked(NFrameCaptionButton button)
	{
		// Dispatches on the button Id. Minimize on a minimized window and maximize on a maximized
		// window restore it instead, and set pendingWindowState to Normal first. Close is posted
		// rather than performed directly.
		switch (button.Id)
		{
				// close
			case CloseButtonId:
				Nevron.Utility.NUser32.PostMessage(
					windowHandle, WmSysCommand, (IntPtr)ScClose, IntPtr.Zero);
				break;

				// minimize
			case MinimizeButtonId:
				switch (windowState)
				{
					case FormWindowState.Normal:
					case FormWindowState.Maximized:
						MinimizeWindow();
						break;

					case FormWindowState.Minimized:
						pendingWindowState = FormWindowState.Normal;
						this.OnRestored();
						break;
				}
				break;

				// context help
			case ContextHelpButtonId:
				BeginHelpMode();
				break;

				// maximize
			case MaximizeButtonId:
				switch (windowState)
				{
					case FormWindowState.Normal:
					case FormWindowState.Minimized:
						this.OnMaximized();
						break;

					case FormWindowState.Maximized:
						pendingWindowState = FormWindowState.Normal;
						this.OnRestored();
						break;
				}
				break;
		}

		// The frame control is notified of every click after the built-in action, including clicks
		// on buttons with ids not handled above.
		frameControl.OnCaptionButtonClicked(button);
	}

    internal void ApplyCreateParams(CreateParams cp)
    {
        // Every call adds the caption style and removes the system-menu style. The minimize box,
        // maximize box and context-help bits follow the frame control's settings both ways. The
        // tool-window style is only ever added, never removed.
        cp.Style |= WsCaption;

        if (frameControl.MinimizeBox)
        {
            cp.Style |= WsMinimizeBox;
        }
        else
        {
            cp.Style &= ~WsMinimizeBox;
        }

        if (frameControl.MaximizeBox)
        {
            cp.Style |= WsMaximizeBox;
        }
        else
        {
            cp.Style &= ~WsMaximizeBox;
        }

        if (frameControl.HelpButton)
        {
            cp.ExStyle |= WsExContextHelp;
        }
        else
        {
            cp.ExStyle &= ~WsExContextHelp;
        }

        if (frameControl.ToolWindow)
        {
            cp.ExStyle |= WsExToolWindow;
        }

        cp.Style &= ~WsSysMenu;
    }

    internal void AssignHandle(IntPtr handle)
    {
        // The subscription to the static SystemEvents event keeps this controller reachable until
        // ReleaseHandle removes it. Calls therefore need to be paired with ReleaseHandle.
        m_State[hookedFlag] = true;
        Microsoft.Win32.SystemEvents.UserPreferenceChanged += new Microsoft.Win32.UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
        windowHandle = handle;
        // The active state starts from whether the host is the active control, so the first paint
        // uses the right look before any activation message arrives.
        m_State[activeFlag] = NUIManager.GetActiveControl() == hostControl;
        this.UpdateCache();
    }

    internal void ReleaseHandle()
    {
        m_State[hookedFlag] = false;
        windowHandle = IntPtr.Zero;
        // The appearance is cleared here. Hit testing, size calculation, paint and caption layout
        // all read it, so they must not run again until it is set once more.
        appearance = null;
        Microsoft.Win32.SystemEvents.UserPreferenceChanged -= new Microsoft.Win32.UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);
    }
     
	internal void AdjustResizeRectangle(ref Rectangle r, Message m)
    {
        // The smallest allowed size is the frame control's MinimumSize, but never less than the
        // frame thickness plus one pixel. Example: with 4-pixel side borders and a MinimumSize
        // width of 0, the width is at least 9.
        Size minimumSize = frameControl.MinimumSize;
        minimumSize.Width = Math.Max(
                    appearance.leftBorder + appearance.rightBorder + 1,
                    minimumSize.Width);
        minimumSize.Height = Math.Max(
                    appearance.captionHeight + appearance.bottomBorder + 1,
                         minimumSize.Height);

        int wparam = (int)m.WParam;
        Rectangle rect = GetWindowRect();

        // For cases that move the left or top edge, X or Y is capped at the current window's right
        // or bottom edge minus the minimum size. This keeps the opposite edge in place. Example:
        // with a window right edge of 500 and a minimum width of 9, X can be at most 491.
        switch (wparam)
        {
            case WmszLeft:				
            case WmszBottomLeft:
                r.X = Math.Min(rect.Right - minimumSize.Width, r.Left);
                break;

            case WmszTop:
            case WmszTopLeft:
                r.X = Math.Min(rect.Right - minimumSize.Width, r.X);
                r.Y = Math.Min(rect.Bottom - minimumSize.Height, r.Y);
                break;

            case WmszTopRight:
                r.Y = Math.Min(rect.Bottom - minimumSize.Height, r.Y);
                break;
        }

        // Width and height are raised to the minimum last, whatever the case was.
        r.Width = Math.Max(minimumSize.Width, r.Width);
        r.Height = Math.Max(minimumSize.Height, r.Height);
    }

    internal void UpdateCaption()
    {
        // Sets the caption strip that hit testing checks first: the full frame width along the
        // top, one caption height tall.
        captionElement.Bounds =
            new Rectangle(0, 0, frameBounds.Width, appearance.captionHeight);
    }

    internal void UpdateRegion(bool force)
    {
        // The region is only replaced when appearance.useTextFormat is set and GetRegion returns a
        // region.
        if (!appearance.useTextFormat)
            return;

        // regionUpdatingFlag is set while the host's Region is swapped. A nested call made during
        // the swap returns early unless force is set.
        if (m_State[regionUpdatingFlag] && !force)
        {
            return;
        }

        Region r = appearance.GetRegion(frameBounds);
        if (r == null)
            return;

        m_State[regionUpdatingFlag] = true;

        Region oldRegion = hostControl.Region;

        hostControl.Region = r;

        // The previous region is disposed only after the new one has been assigned.
        if (oldRegion != null)
        {
            oldRegion.Dispose();
        }

        m_State[regionUpdatingFlag] = false;
    }

    internal void OnLayoutEmpty()
    {
    }

    internal bool IsMouseOverClientArea()
    {
        Point pt = Control.MousePosition;

        Control parentControl = hostControl.Parent;
        Control control = NControlHelper.ControlFromPoint(pt);

        Rectangle r;

        if (parentControl == null)
        {
            r = hostControl.Bounds;
        }
        else
        {
            r = parentControl.RectangleToScreen(hostControl.Bounds);
        }

        // The result is true when the cursor is outside the host's screen bounds or over a
        // different control. Otherwise it reports whether the cursor lies in the area below the
        // caption and top border and right of the left border.
        if (!r.Contains(pt) || control != hostControl)
        {
            return true;
        }
        else
        {
            // The cursor is made relative to the host's top-left corner before it is compared with
            // the client area, which is offset by the frame.
            pt.Offset(-r.X, -r.Y);
            r = hostControl.ClientRectangle;

            r = new Rectangle(appearance.leftBorder,
                                        appearance.topBorder + appearance.captionHeight,
                                        r.Width,
                                        r.Height);

            return r.Contains(pt);
        }
    }

    #endregion

    #region Protected Methods
	
	/// <summary>
	/// Maximizes through ShowWindow.
	/// </summary>
	internal virtual void OnMaximized()
    {
        Nevron.Utility.NUser32.ShowWindow(windowHandle, SwMaximize);
    }

    internal virtual void OnRestored()
    {
        // restoringFlag is set only for the duration of the ShowWindow call. Message handlers that
        // run during that call can read it.
        m_State[restoringFlag] = true;
        Nevron.Utility.NUser32.ShowWindow(windowHandle, SwRestore);
        m_State[restoringFlag] = false;
    }

    #endregion

    #region Private Methods

    private void OnUserPreferenceChanged(object sender, Microsoft.Win32.UserPreferenceChangedEventArgs e)
    {
        // System preference changes trigger the same cache refresh that AssignHandle performs.
        this.UpdateCache();
    }

    #endregion

    #region Private Implementation

    internal Point GetClientMousePosition()
    {
        // A host with no parent is treated as top-level, and its Bounds are taken as screen
        // coordinates. The result is relative to the window's outer corner, not its client area.
        // Example: a host at screen position (100, 50) with the cursor at (130, 60) gives (30,
        // 10).
        Control parentControl = hostControl.Parent;

        Rectangle r = hostControl.Bounds;

        if (parentControl != null)
        {
            r = parentControl.RectangleToScreen(r);
        }

        Point pt = Control.MousePosition;

        return new Point(pt.X - r.X, pt.Y - r.Y);
    }

    #endregion    
    
    #region Properties

    internal bool IsHooked
    {
        get
        {
            // Reports true only when a handle is stored and hookedFlag is set. AssignHandle and
            // ReleaseHandle set both together.
            if (windowHandle == IntPtr.Zero)
                return false;

            return m_State[hookedFlag];
        }
    }

    #endregion

    #region Public Fields

    internal FormWindowState windowState;

    internal NFrameAppearance appearance;
    internal Image icon;

    [NonSerialized]
    internal Control hostControl;
    [NonSerialized]
    internal INFrameControl frameControl;

    [NonSerialized]
    internal Point mouseLocation;
    [NonSerialized]
    internal IntPtr m_HitTestResult;
    [NonSerialized]
    internal IntPtr windowHandle;
    [NonSerialized]
    internal Size restoreSize;
    [NonSerialized]
    internal Size lastSize;
    [NonSerialized]
    internal FormWindowState pendingWindowState;

    [NonSerialized]
    internal Rectangle frameBounds;
    [NonSerialized]
    internal Rectangle savedBounds;
    [NonSerialized]
    internal Rectangle previousBounds;

    [NonSerialized]
    internal Cursor savedCursor;
    [NonSerialized]
    internal FrameElement captionElement;

    [NonSerialized]
    internal BitVector32 m_State;
	internal static int resizeGripWidth;

    #endregion

    #region Static Fields

    internal static Bitmap defaultIcon;

    internal static int regionUpdatingFlag;
    internal static int sizingFlag;
    internal static int menuLoopFlag;
    internal static int paintingFlag;
    internal static int activeFlag;
    internal static int inSizeMoveFlag;
    internal static int systemMenuPendingFlag;
    internal static int helpModeFlag;
    internal static int restoringFlag;
    internal static int captionTrackingFlag;
    internal static int reservedFlag;
    internal static int hookedFlag;

    private const int WmSysCommand = 0x0112;

    private const int ScSize = 0xF000;
    private const int ScMove = 0xF010;
    private const int ScMinimize = 0xF020;
    private const int ScMaximize = 0xF030;
    private const int ScMaximize2 = 0xF032;
    private const int ScClose = 0xF060;
    private const int ScRestore = 0xF120;
    private const int ScRestore2 = 0xF122;

    private const int SwMaximize = 3;
    private const int SwMinimize = 6;
    private const int SwRestore = 9;

    private const int HtClient = 1;
    private const int HtLeft = 10;
    private const int HtRight = 11;
    private const int HtBottom = 15;
    private const int HtBottomLeft = 16;
    private const int HtBottomRight = 17;
    private const int HtBorder = 18;

    private const int WmszLeft = 1;
    private const int WmszTop = 3;
    private const int WmszTopLeft = 4;
    private const int WmszTopRight = 5;
    private const int WmszBottomLeft = 7;

    private const int WsCaption = 0x00C00000;
    private const int WsSysMenu = 0x00080000;
    private const int WsMinimizeBox = 0x00020000;
    private const int WsMaximizeBox = 0x00010000;
    private const int WsExContextHelp = 0x00000400;
    private const int WsExToolWindow = 0x00000080;

    private const uint TmeLeave = 0x00000002;
    private const uint TmeNonClient = 0x00000010;
    private const uint TmeCancel = 0x80000000;

    private const int MinimizeButtonId = 8;
    private const int MaximizeButtonId = 9;
    private const int CloseButtonId = 20;
    private const int ContextHelpButtonId = 21;

    #endregion

    #region Nested Types

    internal class SystemMenu : NContextMenu2
    {
        #region Constructors and Destructors

        /// <summary>
        /// Options.l1lIIIIl11 is turned off once, when the single shared instance is built.
        /// </summary>
        internal SystemMenu()
        {
			Options.l1lIIIIl11 = false;
        }

        #endregion

        #region Internal Methods

        protected internal override void OnCommandClick(CommandEventArgs args)
        {
            // The frame control handles the command first. If args.lIl1lllIl is set afterwards,
            // the built-in action below is skipped.
            m_Controller.frameControl.OnSysMenuCommand(args);

            if (args.lIl1lllIl)
                return;

            NCommand command = args.l1ll1Il1ll;

            switch (command.m_Properties.lII11l1ll)
            {
                // restore
                case ScRestore:
                    m_Controller.OnRestored();
                    break;
                // size
                case ScSize:
                    // Size, move and close are posted asynchronously as system commands. The menu
                    // returns before they are processed.
                    Nevron.Utility.NUser32.PostMessage(
                        m_Controller.windowHandle,
                        WmSysCommand,
                        (IntPtr)ScSize,
                        IntPtr.Zero);
                    break;
                // move
                case ScMove:
                    Nevron.Utility.NUser32.PostMessage(
                        m_Controller.windowHandle,
                        WmSysCommand,
                        (IntPtr)ScMove,
                        IntPtr.Zero);
                    break;
                // minimize
                case ScMinimize:
                    m_Controller.MinimizeWindow();
                    break;
                // maximize
                case ScMaximize:
                    m_Controller.OnMaximized();
                    break;
                // close
                case ScClose:
                    Nevron.Utility.NUser32.PostMessage(
                        m_Controller.windowHandle,
                        WmSysCommand,
                        (IntPtr)ScClose,
                        IntPtr.Zero);
                    break;
            }
        }

        internal void ShowAt(FormFrameController controller, Point pt)
        {
            // The menu is one shared instance. Each showing disposes the previous items and
            // rebinds the controller, so without this step the frame's commands would be appended
            // again on every show.
            CommandItems.DisposeChildren();

            m_Controller = controller;

            this.UpdateItemStates();

            if (this.IsHandleCreated)
            {
                // An existing menu window is made topmost before it is shown.
                Nevron.Utility.NUser32.SetTopMost(this.Handle);
            }

            if (m_Controller.frameControl is INPaletteProvider)
                this.ApplyPalette(((INPaletteProvider)m_Controller.frameControl).Palette);

            this.SourceControl = m_Controller.frameControl;
            this.Show(pt);
        }

        internal void UpdateItemStates()
        {
            // The frame's own system-menu commands fill the menu. Each command is reset to its
            // default state, then enabled by its system-command id. Close is always enabled.
            // Restore is enabled unless the window is Normal. Move is enabled only when it is
            // Normal, and Size only when it is Normal and sizable. Minimize and maximize are
            // enabled unless the window is already in that state, and only when the matching box
            // is enabled. Commands with other ids keep their own enabled value.
            this.CommandItems.AddRange(m_Controller.frameControl.SysMenuCommands);

            NCommand command;

            int count = CommandItems.Count;

            INFrameControl control = m_Controller.frameControl;

            for (int i = 0; i < count; i++)
            {
                command = CommandItems[i];
                command.m_State.m_State = CommandState.Default;

                switch (command.m_Properties.lII11l1ll)
                {
                    // restore
                    case ScRestore:
                        command.isEnabled = m_Controller.windowState != FormWindowState.Normal;
                        break;
                    // move
                    case ScMove:
                        command.isEnabled = m_Controller.windowState == FormWindowState.Normal;
                        break;
                    // size
                    case ScSize:
                        command.isEnabled = m_Controller.windowState == FormWindowState.Normal && control.Sizable;
                        break;
                    // minimize
                    case ScMinimize:
                        command.isEnabled = m_Controller.windowState != FormWindowState.Minimized && control.MinimizeBox;
                        break;
                    // maximize
                    case ScMaximize:
                        command.isEnabled = m_Controller.windowState != FormWindowState.Maximized && control.MaximizeBox;
                        break;
                    // close
                    case ScClose:
                        command.isEnabled = true;
                        break;
                }
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// One menu instance is shared by every controller, which is why ShowAt sets m_Controller
        /// each time.
        /// </summary>
        internal static FormFrameController.SystemMenu Default = new FormFrameController.SystemMenu();

        #endregion

        #region Public Fields

        [NonSerialized]
        internal FormFrameController m_Controller;

        #endregion

    }
        
    #endregion
}
