/*
 * MdiClient2 wraps the native MDICLIENT window class as a control and hosts one NMdiChild per
 * NUIDocument. AddChild and BatchAdd create the children, keep them in m_arrChildren and cascade
 * their start positions. WndProc takes over non-client sizing and painting, child destruction,
 * next-window switching and arranging, so that a maximized child fills the whole client and the
 * hosting form's INMdiMenuTarget shows the active child's document menu. GetStickyWrappers and
 * SetStickyTracking pass the non-maximized children, and optionally the client edges, to the
 * NStickyObjectManager. Container must be set before HandleNcCalcSize or SetStickyTracking run,
 * because both read it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections;

using Nevron.UI;
using Nevron.Utility;
using Nevron.UI.Docking;

namespace Nevron.UI.WinForm.Controls
{

internal partial class MdiClient2 : Control
{ 
    /// <summary>
    /// Set to true by the constructor; read and written through MdiContainer.StickyChildren.
    /// </summary>
    internal bool	StickyChildren;
	/// <summary>
	/// When true, GetStickyWrappers adds one more wrapper covering the whole client area, with no
	/// object attached.
	/// </summary>
	internal bool	StickToEdges;
	[NonSerialized]
	internal bool	 IsClosingAll ;
	/// <summary>
	/// Set to true when the handle gets WM_DESTROY and set back to false when a new handle is
	/// created.
	/// </summary>
	[NonSerialized]
	internal bool	 MenuDetached ;
	/// <summary>
	/// True only while the base window procedure handles a tile, cascade or icon-arrange message.
	/// </summary>
	[NonSerialized]
	internal bool	 IsArrangingChildren ;

    internal MdiClient2 ()
    {
	    m_arrChildren		= new ArrayList();
	    StickyChildren			= true;
	    StickToEdges			= true;

        StickyManager			= new NStickyObjectManager();
    }

    protected override void Dispose (bool disposing)
    {
	    base.Dispose (disposing);
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams create_params = base.CreateParams;

            // Using the system MDICLIENT class means Windows itself activates, tiles, cascades and
            // cycles the child windows.
            create_params.ClassName = "MDICLIENT";
            create_params.Style |= 0x00200000 | 0x00100000; // WS_VSCROLL | WS_HSCROLL

            // MDICLIENT needs a CLIENTCREATESTRUCT as its creation parameter; a zero window menu
            // means Windows keeps no window list menu, and child ids start at 1.
            NUser32.CLIENTCREATESTRUCT ccs = new NUser32.CLIENTCREATESTRUCT();
            ccs.hWindowMenu		= IntPtr.Zero;
            ccs.idFirstChild	= 1;

            create_params.Param = ccs;

            return create_params;
        }
    }

    /// <summary>
    /// Scales the bounds to the nearest pixel. x and y are rounded half away from zero; width and
    /// height come from the scaled right and bottom edges minus the scaled origin, so the edges are
    /// rounded the same way as the origin. For example, X=10, Width=15, dx=1.5 gives x=15 and
    /// right=(int)38.0=38, so cx=23.
    /// </summary>
    protected override void ScaleCore(float dx, float dy)
    {
	    SuspendLayout();
	    try
	    {
		    float	x_sign ,	
					y_sign ;

		    Rectangle	rect = Bounds;

		    x_sign = (rect.X < 0) ? -0.5f : 0.5f;
		    y_sign = (rect.Y < 0) ? -0.5f : 0.5f;
		
		    int	x   = (int) ( rect.X * dx + x_sign ),
			    y   = (int) ( rect.Y * dy + y_sign ),
			    cx   = (int) ( (rect.X + rect.Width) * dx + 0.5f ) - x,
			    cy   = (int) ( (rect.Y + rect.Height) * dy + 0.5f ) - y;

		    SetBounds (x, y, cx, cy, BoundsSpecified.All);
	    }
	    finally
	    {
		    ResumeLayout();
        }
    }


    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
		{	
            case 131 :	// WM_NCCALCSIZE
			    HandleNcCalcSize(ref m);
			    return;
		    case 545 :	// WM_MDIDESTROY
			    HandleMdiDestroy(ref m);
			    return;
            // A maximized child fills the client, so the frame painting is handled as done without
            // drawing.
            case 133: // WM_NCPAINT
			    // While a child is maximized the non-client area is left unpainted, but counted as
			    // painted, as Windows does: until it is, Mono paints nothing more in the client.
			    if (MaximizedChild != null)
			    {
				    NControlBorder.EndWindowPaint(ref m, NControlBorder.BeginWindowPaint(ref m));
				    return;
			    }
			    base.WndProc (ref m);
			    break;
            case 2 :	// WM_DESTROY
			    HandleDestroy(ref m);
			    return;
			// Menu changes do not go through Windows here; they reach the form through MenuTarget.
			case 560 : // WM_MDISETMENU
				return;
			case 564 :	// WM_MDIREFRESHMENU
				return;
		    case 548 :	// WM_MDINEXT
			    HandleMdiNext(ref m);
			    return;
		    case 550 :	// WM_MDITILE
		    case 551 :	// WM_MDICASCADE
		    case 552 :	// WM_MDIICONARRANGE
			    // Redraw is held off for the whole arrangement, and the finally block always
			    // clears the flag and resumes drawing, even if the base procedure throws.
			    try
			    {
				    IsArrangingChildren = true;
				    NControlHelper.BeginUpdate(this);
				    base.WndProc (ref m);
			    }
			    finally
			    {
				    IsArrangingChildren = false;

				    NControlHelper.EndUpdate(this, true);            
				    
                    // Reset the value for the menu target since MDI state changes
				    if (m.Msg != 552 /*WM_MDIICONARRANGE */ )
				    {
					    // After a tile or cascade the menu target is looked up again from the
					    // hosting form and given a null menu.
					    UpdateMenuTarget();
					    if (MenuTarget != null)
                            MenuTarget.SetMenu(null);
				    }
			    }
			    break;
		    default:
			    base.WndProc (ref m);
			    break;
		}
    }

    protected override void OnHandleCreated(EventArgs e)
    {
        base.OnHandleCreated (e);
	    // A new handle starts with the menu attached again after HandleDestroy detached it.
	    MenuDetached = false;
    }


    /// <summary>
    /// Keeps minimized children at the same distance from the client's bottom edge after a resize;
    /// MdiContainer.SetBoundsCore passes the height from before the resize. For example, with
    /// oldHeight 400 and a new Height of 500, heightDelta is -100 and a stored minimized y of 370
    /// becomes 470.
    /// </summary>
    internal void AdjustMinimizedChildren(int oldHeight)
    {
        int heightDelta     = oldHeight - Height;
		NUser32.WINDOWPLACEMENT  wndpl = new NUser32.WINDOWPLACEMENT();
		// GetWindowPlacement requires length to be set first; the same structure is reused for
		// every child.
		wndpl.length = Marshal.SizeOf (typeof (NUser32.WINDOWPLACEMENT));    
		      
        int  count = Controls.Count ;
		    for (int	i = 0; i < count; i++)
		    {
			    var  child = Controls[i] as NMdiChild ;

			    if (child != null && child.m_State == FormWindowState.Minimized)
			    {
				    IntPtr handle = child.Handle;

				    NUser32.GetWindowPlacement (handle, ref wndpl);
                    wndpl.ptMinPosition_y = wndpl.ptMinPosition_y - heightDelta;

                    // A shifted value of exactly -1 is replaced by 0 if the client grew or by -2
                    // if it shrank, so the stored y never ends up at -1.
                    if (wndpl.ptMinPosition_y == -1)
                            wndpl.ptMinPosition_y = (heightDelta < 0) ? 0 : -2;

                    // Without this flag SetWindowPlacement would not apply the changed minimized
                    // position.
                    wndpl.flags = 1; // WPF_SETMINPOSITION
                    NUser32.SetWindowPlacement (handle, ref wndpl);
				    wndpl.flags = 0;
			    }
		    }
    }

    /// <summary>
    /// Sets the window region to the full bounds minus a client rectangle inset by the frame widths
    /// that AdjustWindowRectEx reports for this style. For example, with insets of 2 on each side
    /// and 300x200 bounds, the inner rectangle is (2,2)-(298,198), and only the 2-pixel band around
    /// it stays in the region.
    /// </summary>
    internal void UpdateWindowRegion()
    {
        NWin32.RECT clientRect = new NWin32.RECT();

        CreateParams cp = CreateParams;
		NUser32.AdjustWindowRectEx (ref clientRect, cp.Style, false, cp.ExStyle);

        Rectangle parentRect = Bounds;
		IntPtr combinedRgn = NGdi32.CreateRectRgn (0, 0, parentRect.Width, parentRect.Height);
		IntPtr clientRgn = IntPtr.Zero;
		try
		{
			clientRgn = NGdi32.CreateRectRgn (-clientRect.left, -clientRect.top, parentRect.Width - clientRect.right, parentRect.Height - clientRect.bottom);
			int resCombine = NGdi32.CombineRgn (combinedRgn, combinedRgn, clientRgn, 4 /*RGN_DIFF*/);
			if (resCombine == 0) 
			{
				throw new InvalidOperationException ("ErrorSettingWindowRegion");
			}
			// Once SetWindowRgn succeeds, the system owns the region, which is why the handle is
			// cleared below.
			int resSet = NUser32.SetWindowRgn (Handle, combinedRgn, true);
			if (resSet == 0) 
			{
				throw new InvalidOperationException ("ErrorSettingWindowRegion");
			}
			// Should not dispose
			combinedRgn = IntPtr.Zero;
		} 
		finally
		{ 
			// Dispose combinedRgn if it has not been assigned to the window
			if (combinedRgn != IntPtr.Zero) 
			{
				NGdi32.DeleteObject (combinedRgn);
			}
			// Always dispose clientRgn
			if (clientRgn != IntPtr.Zero) 
			{
				NGdi32.DeleteObject (clientRgn);
			}
		}
    }
    /// <summary>
    /// Creates the child, links it to this client and the document, and places it at
    /// NextChildLocation. The location then moves one caption-plus-border step down and right, and
    /// goes back to the origin once Y reaches seven steps. With a step of 27, children are placed
    /// at 0, 27 … 162, and the eighth child starts again at 0.
    /// </summary>
    internal void AddChild(NUIDocument doc, bool activate)
    {			
	    //create a new child for it
	    var child = new NMdiChild ();
	    m_arrChildren.Add (child);

	    child.mdiParent = this;

	    //attach the document to the child
        child.Attach (doc);

	    //move it to the last stored location
	    child.Location = NextChildLocation;

	    // if we can't fit another view starting where we are, reset
	    NextChildLocation.X += SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;
	    NextChildLocation.Y += SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height;

	    if (NextChildLocation.Y >= 7 * (SystemInformation.CaptionHeight + SystemInformation.FrameBorderSize.Height))
		    NextChildLocation = Point.Empty;

	    //display it if needed
	    if (activate == false)
		    return;

        // Any exception from showing is discarded; the child stays in m_arrChildren either way.
        try
        {
            child.Show (true);
        }
        catch
        {}
    }

    /// <summary>
    /// Adds every document inactive, then shows each one without activating it, with layout and
    /// redraw suspended. An empty list returns before anything is suspended.
    /// </summary>
    internal void BatchAdd(ArrayList documents)
    {
	    int  count = documents.Count ;
		
	    if (count == 0)
		    return;
		
	    SuspendLayout();
	    if (IsHandleCreated)
		    NControlHelper.BeginUpdate(this);

	    // Add the documents to this view
	    NUIDocument doc;
	    for (int i = 0; i < count; i++)
	    {                      
		    doc = (NUIDocument)documents[i];
            AddChild(doc, false);
	    }
	    //set the default document
        for (int i = 0; i < count; i++)
	    {
		    // The object in each document's lIll1l111 is cast to NMdiChild and shown.
		    doc = (NUIDocument) documents[i];		
		    ((NMdiChild)(object)doc.lIll1l111).Show(false);
	    }
		
	    ResumeLayout(true);
	    // Parent is cast to MdiContainer, so the cast throws if this client has any other kind of
	    // parent.
	    if (Parent != null && Parent.IsHandleCreated)
		    ((MdiContainer)Parent).RedrawFrames();

	    if (IsHandleCreated)
		    NControlHelper.EndUpdate(this, true);
    }

    #region Windows Handlers
    /// <summary>
    /// WParam carries the window being destroyed. If it is not an NMdiChild, the message returns
    /// without default processing. Otherwise its timers stop, its document is removed from
    /// lI1l1IlII, and default processing destroys it. If it was maximized, the child that becomes
    /// active is maximized and given its document's menu, or the menu is cleared when no child
    /// remains active.
    /// </summary>
    internal void HandleMdiDestroy(ref Message m)
    {
	    var child = Control.FromHandle(m.WParam) as NMdiChild;

	    if (child == null)
		    return;

	    NTimerManager.Instance.StopAll(child);

	    bool wasMaximized = (child.m_State == FormWindowState.Maximized);
	    if (wasMaximized)
		    NControlHelper.BeginUpdate(this);
        
        if (child.m_Document != null && child.m_Document.lI1l1IlII != null)
            child.m_Document.lI1l1IlII.RemoveDocument(child.m_Document);

	    base.DefWndProc (ref m);

	    if (wasMaximized == false)
		    return;

	    UpdateMenuTarget();
	    var active = ActiveChild;
	    if (active != null)
	    {
		    active.OnMaximized();
		    if (MenuTarget != null)
				MenuTarget.SetMenu(active.m_Document);
	    }
	    else
	    {	
			if (MenuTarget != null)
                MenuTarget.SetMenu(null);
        }
	    
	    NControlHelper.EndUpdate(this, true);
    }

    /// <summary>
    /// Detaches and forgets the menu target before the client window goes away.
    /// </summary>
    internal void HandleDestroy(ref Message m)
    {
	    MenuDetached = true;
		if (MenuTarget != null)
            MenuTarget.SetMenu(null);
		MenuTarget = null;

	    base.WndProc (ref m);
    }

    /// <summary>
    /// When the active child is maximized, it is restored before switching and the new active child
    /// is maximized afterwards, with redraw held off in between. The finally block always pairs
    /// EndUpdate with BeginUpdate.
    /// </summary>
    internal void HandleMdiNext(ref Message m)
    {
	    var active = ActiveChild;	
	    bool wasMaximized = (active != null && active.m_State == FormWindowState.Maximized);
		    
	    try
	    {					
		    if (wasMaximized)
		    {
                NControlHelper.BeginUpdate(this);
			    active.OnRestored();
		    }

		    base.WndProc(ref m);
	
		    active = ActiveChild;
		    if (active != null)
		    {
			    if (wasMaximized)
				    active.OnMaximized();
		    }
	    }
	    finally
	    {
		    if (wasMaximized)
            NControlHelper.EndUpdate(this, true);
	    }
    }

    /// <summary>
    /// When there is no active child or it is maximized, the proposed client rectangle becomes the
    /// container's full client area at (0,0), so there is no border or scroll bar space. For
    /// example, an 800x600 container gives (0,0)-(800,600). Otherwise the default calculation runs.
    /// </summary>
    internal unsafe void HandleNcCalcSize(ref Message m)
    {
	    var activeChild = ActiveChild;
	    if (activeChild != null && activeChild.m_State != FormWindowState.Maximized)
	    {
		    base.WndProc (ref m);
		    return;
	    }
	    
	    Rectangle parentRect = Container.ClientRectangle;
	    var nccsp = (NWin32.NCCALCSIZE_PARAMS*)m.LParam;
	    (*nccsp).rgc1.left = 0;
	    (*nccsp).rgc1.right = parentRect.Width;
	    (*nccsp).rgc1.top = 0;
	    (*nccsp).rgc1.bottom = parentRect.Height;
    }
    #endregion

    #region StickyObjectManager Handlers
    /// <summary>
    /// Passing false ends tracking. Passing true reads Container.StickyOptions, which raises
    /// ResolveStickyOptions; a null result keeps the manager's current default options. Tracking
    /// then starts over the current wrappers.
    /// </summary>
    internal void SetStickyTracking(bool track, StickHint  hint)
    {
        if (track == false)
        {
            StickyManager.EndTrack();
            return;
        }

        NStickyOptions options = Container.StickyOptions;
        if (options != null)
            StickyManager.DefaultStickyOptions = options;

        StickyManager.BeginTrack(GetStickyWrappers(), hint);
    }


    internal void UpdateMenuTarget()
    {
	    //get the menu target of the form hosting this client
        MenuTarget = NUIManager.GetMdiMenuTarget(FindForm());
    }

    /// <summary>
    /// Wraps each non-maximized child's bounds in m_arrChildren order, and when StickToEdges is set
    /// adds the client rectangle last. For example, three children with one maximized and
    /// StickToEdges set give two child wrappers followed by the edge wrapper.
    /// </summary>
    internal INStickyObjectWrapper[] GetStickyWrappers()
    {            
	    var candidates  = new ArrayList();

	    int				count = m_arrChildren.Count;
	    NMdiChild	child;
	    int				i;
	    for (i = 0; i < count; i++)
	    {	
		    child = (NMdiChild) m_arrChildren[i];
		    if (child.m_State == FormWindowState.Maximized)
			     continue;
		
		    candidates.Add(child);
	    }
	    count = candidates.Count;

	    int  total = count;
	    if (StickToEdges)
		    ++total;

        INStickyObjectWrapper[] wrappers = new NStickyObjectWrapper[total]	;

	    // Fill the array of the StickyObjectManager
        NStickyObjectWrapper wrapper;
	    for (i = 0; i < count; i++)
	    {	
		    child = (NMdiChild) candidates[i];
            wrapper = new NStickyObjectWrapper(child.Bounds, child);
		    wrappers[i] = wrapper;				
	    }

	    if (StickToEdges)
            wrappers[total - 1] = new NStickyObjectWrapper(new Rectangle(0, 0, Width, Height), null);

	    return wrappers;
    }
    #endregion
    #region Properties
    /// <summary>
    /// Returns a new array on each call, so changes to it do not affect m_arrChildren.
    /// </summary>
    public NMdiChild[] MdiChildren
    {
	    get
	    {
		    var children = new NMdiChild[m_arrChildren.Count];
		    m_arrChildren.CopyTo (children, 0);
		    return children;
	    }
    }
  
    /// <summary>
    /// Returns the first child in m_arrChildren whose stored m_State is Maximized, or null if there
    /// is none.
    /// </summary>
    public NMdiChild MaximizedChild
    {
	    get
	    {
		    int	count = m_arrChildren.Count;
		    NMdiChild child;
		    for (int i = 0; i < count; i++)
		    {
			    child = (NMdiChild) m_arrChildren[i];
			    if (child.m_State == FormWindowState.Maximized)
				    return child;
		    }			

		    return null;
	    }
    }

    /// <summary>
    /// Sends message 553 to this client's own handle and maps the returned handle back to a
    /// control; the result is null when that handle is not an NMdiChild.
    /// </summary>
    public NMdiChild ActiveChild
    {
        get
        {
            int hWnd = NUser32.SendMessage(Handle, 553, IntPtr.Zero, IntPtr.Zero);

            return Control.FromHandle(new IntPtr(hWnd)) as NMdiChild;
        }
    }
    #endregion

#region Fields

        #region Private
		/// <summary>
		/// Created in the constructor and driven by SetStickyTracking.
		/// </summary>
		[NonSerialized]
		internal NStickyObjectManager	StickyManager			= 			null;
		/// <summary>
		/// Where AddChild places the next child; it advances after each add.
		/// </summary>
		[NonSerialized]
		internal Point				NextChildLocation					= 	Point.Empty;

		/// <summary>
		/// Children in the order they were added; all the enumerations here follow this order.
		/// </summary>
		[NonSerialized]
		internal ArrayList  m_arrChildren =         null;

		/// <summary>
		/// The owning MdiContainer, set in its constructor.
		/// </summary>
		[NonSerialized]
		internal MdiContainer	Container          =		null;
		/// <summary>
		/// Resolved by UpdateMenuTarget and set to null in HandleDestroy; may be null at any time.
		/// </summary>
		[NonSerialized]
		internal INMdiMenuTarget	MenuTarget		=		null;
		#endregion   
#endregion
}

}
