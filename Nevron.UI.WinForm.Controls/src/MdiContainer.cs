/*
 * MdiContainer is the public control that owns one MdiClient2, docked to fill it, and one
 * MdiSystemMenu. It passes document adding, layout, window cycling and sticky settings on to that
 * client. Layout and next-window requests are sent as MDI messages to the client handle, where
 * MdiClient2.WndProc handles them. On each resize the container passes its previous client height
 * to the client so minimized children can be shifted. StickyOptions raises ResolveStickyOptions
 * before returning DefaultStickyOptions, so a handler can replace the options through the setter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
[ToolboxItem(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
[LicenseProvider(typeof(NLicenseProvider))]
[Browsable(false)]
public class MdiContainer : Control
{  
    #region Fields
		/// <summary>
		/// Returned by StickyOptions; starts as a fresh NStickyOptions from the constructor.
		/// </summary>
		internal NStickyOptions	DefaultStickyOptions		            = 	null;

        [NonSerialized]
        internal MdiClient2         ClientControl =        null;

		[NonSerialized]
		internal INPaletteProvider	PaletteProviderValue	=	null;

		[NonSerialized]
		internal MdiSystemMenu			m_Menu		=		null;

        [NonSerialized]
        internal bool           IsHandleDestroying ;

	    /// <summary>
	    /// Key under which ResolveStickyOptions handlers are stored in Events; it is created once
	    /// in the static constructor.
	    /// </summary>
	    private static object ResolveStickyOptionsKey        =       null;
		#endregion
#region Constructors
    public MdiContainer ()
    {
        NUIManager.ValidateLicense (GetType(), EditionType.Enterprise);
        SetStyle (ControlStyles.ResizeRedraw, true);

        //create the MDI client for this form
	    ClientControl = new MdiClient2 ();
	    // The client reads this link for its own client rectangle and for the sticky options.
	    ClientControl.Container = this;
	    ClientControl.Dock = System.Windows.Forms.DockStyle.Fill;
   	    Controls.Add(ClientControl);

	    // The menu reads Container for the active child and the palette.
	    m_Menu = new MdiSystemMenu ();
	    m_Menu.Container = this;

        this.DefaultStickyOptions = new NStickyOptions ();
    }

    static MdiContainer()
    {
        ResolveStickyOptionsKey = new object();
    }
	#endregion
		
    #region Methods - Public
    public void AddDocument(NUIDocument doc)
    {
	    ClientControl.AddChild(doc, true);
    }
	
    public void AddDocument(NUIDocument doc, bool activate)
    {
	    ClientControl.AddChild(doc, activate);
    }

    public void BatchAdd(ArrayList  documents)
    {
	    ClientControl.BatchAdd(documents);
    }

    public NMdiChild ActiveChild
    {
	    get
	    {
		    return ClientControl.ActiveChild;
	    }
    }

	    
    /// <summary>
    /// Does nothing until the client handle exists. Each case goes through MdiClient2's arrange
    /// path, which sets IsArrangingChildren and, for tile and cascade, resets the menu.
    /// </summary>
    public void LayoutMdi(MdiLayout layout)
    {		
	    if(ClientControl == null || ClientControl.IsHandleCreated == false)
		    return;

	    switch(layout)
	    {	
		    case MdiLayout.Cascade:
			    NUser32.SendMessage(ClientControl.Handle, 551/*WM_MDICASCADE*/, IntPtr.Zero, IntPtr.Zero);
			    break;
		    case MdiLayout.TileHorizontal:
			    NUser32.SendMessage(ClientControl.Handle, 550/*WM_MDITILE*/, new IntPtr(1) /*MDITILE_HORIZONTAL*/ , IntPtr.Zero);
			    break;
		    case MdiLayout.TileVertical:
			    NUser32.SendMessage(ClientControl.Handle, 550/*WM_MDITILE*/, IntPtr.Zero, IntPtr.Zero);
			    break;
		    case MdiLayout.ArrangeIcons:
			    NUser32.SendMessage(ClientControl.Handle, 552/*WM_MDICONARRANGE*/, IntPtr.Zero, IntPtr.Zero);
			    break;
	    }
    }

    /// <summary>
    /// Forward sends zero in lParam to move to the next child; 1 moves to the previous one.
    /// </summary>
    public void NextWindow(bool forward)
    {	
	    if(ClientControl == null || ClientControl.IsHandleCreated == false)
		    return;

	    NMdiChild activeChild = ClientControl.ActiveChild;
	    if (activeChild == null)
		    return;

	    // WParam carries the active child's handle; MdiClient2.HandleMdiNext keeps a maximized
	    // state across the switch.
	    IntPtr handle = (activeChild == null) ? IntPtr.Zero : activeChild.Handle;
	    IntPtr next		= (forward) ? IntPtr.Zero : new IntPtr(1);

        NUser32.SendMessage(ClientControl.Handle, 548/*WM_MDINEXT*/, handle, next);
    }  

    /// <summary>
    /// Forces a new non-client size calculation for every child in m_arrChildren; it is called by
    /// BatchAdd after layout resumes.
    /// </summary>
    public void RedrawFrames()
    {	
	    if(ClientControl == null)
		    return;
		
	    int  count =	ClientControl.m_arrChildren.Count;
		for (int i = 0; i < count; i++)
		{
			var actChild = (NMdiChild) ClientControl.m_arrChildren[i];			
			NUser32.SendNCCalcSize(actChild.Handle);			
		}
    }

    /// <summary>
    /// Handlers are kept in the Events list and invoked each time StickyOptions is read.
    /// </summary>
    public event EventHandler ResolveStickyOptions
        {
            add { Events.AddHandler(ResolveStickyOptionsKey, value); }
            remove { Events.RemoveHandler(ResolveStickyOptionsKey, value); }
        }
		#endregion

    #region Methods - Protected
        /// <summary>
        /// The old client height is taken before the base call so the client can work out how far
        /// the bottom edge moved. For example, 400 shrinking to 300 moves a minimized child's y
        /// from 370 to 270.
        /// </summary>
        protected override void SetBoundsCore(
            int x,
            int y,
            int width,
            int height,
            BoundsSpecified specified)
        {
	        int 	oldHeight = ClientRectangle.Height;

             base.SetBoundsCore (x, y, width, height, specified);
		
	        if(ClientControl == null)
		        return;

            ClientControl.AdjustMinimizedChildren (oldHeight);
        }

    /// <summary>
    /// Passes focus received by the container on to the active MDI child.
    /// </summary>
    protected override void OnGotFocus(EventArgs e)
    {
	    base.OnGotFocus (e);
	    NMdiChild activeChild = ClientControl.ActiveChild;
        if (ClientControl == null || activeChild == null)
		    return;

	    activeChild.Activate();
    }

    /// <summary>
    /// IsHandleDestroying is true from WM_DESTROY until the next WM_CREATE. It is updated before
    /// base processing, so code running during that processing already sees the new value.
    /// </summary>
    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case 2/*NUIMessages.WM_DESTROY*/:
                IsHandleDestroying = true;
                break;
            case 1/*NUIMessages.WM_CREATE*/:
                IsHandleDestroying = false;
                break;
        }

        base.WndProc(ref m);
    }

    protected override void OnHandleCreated (EventArgs e)
    {
        IsHandleDestroying = false;
        base.OnHandleCreated (e);
    }
        #endregion

        #region Properties
        /// <summary>
        /// Read by MdiSystemMenu.Show and assigned to its menu each time it opens.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
            public INPaletteProvider PaletteProvider 
        {
            get { return PaletteProviderValue; }
            set 
            { 
                PaletteProviderValue = value;
            } 
        }   
        #region StickyObjectManager

        
        /// <summary>
        /// Stored on the client control, which the constructor always creates.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool StickyChildren 
        {
            get { return ClientControl.StickyChildren; }
            set { ClientControl.StickyChildren = value; }
        }

		
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public bool StickToEdges 
        {
            get { return ClientControl.StickToEdges; }
            set { ClientControl.StickToEdges = value; }
        }

        /// <summary>
        /// Raises ResolveStickyOptions on every read, so a handler can set new options before they
        /// are returned.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public NStickyOptions StickyOptions
        {
            get 
            {
                var handeler = (EventHandler)Events[ResolveStickyOptionsKey];
                if (handeler != null)
                    handeler(this, EventArgs.Empty);

                return DefaultStickyOptions; 
            }
            set { DefaultStickyOptions = value; }
        }
        #endregion    
        #endregion
}
}
