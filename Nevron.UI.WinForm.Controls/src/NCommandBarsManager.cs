/*
 * Coordinates toolbar docking for a host control: four dock panels (left, right, top, bottom), a
 * collection of docking toolbars, and a command registry holding contexts and ranges. InitDefault
 * builds the docks, palette, default Ctrl+Shift+E editor shortcut and registry, then registers
 * with the UI and keyboard managers; assigning ParentControl later moves the docks and toolbars
 * onto the host. Keyboard messages arrive through OnKeyPreview and are routed to the editor
 * shortcut, toolbar shortcuts and mnemonics, the registry, or Alt-key menu activation. Command
 * events are kept in the component's Events list under static keys, palette changes are pushed to
 * docks and floating toolbars, and Hide/Show nest through the HideDepth counter. OnLoad runs once,
 * restoring cached toolbar rows before floating the undocked toolbars.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using Nevron;
using System.ComponentModel.Design;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
[LicenseProvider(typeof(NLicenseProvider))]
[DefaultProperty("ImageList")]
[ToolboxBitmap(typeof(NCommandBarsManager), "Resources.ToolboxBitmaps.NCommandBarsManager.bmp")]
[Designer(typeof(CommandBarsDesigner))]
public partial class NCommandBarsManager : 
	Component,
	INImageListProvider,
	INPaletteProvider,
	INShortcutProvider,
	INSerializable,
	INKeyboardListener,
	ISupportInitialize
{
	#region Constructors
	/// <summary>
	/// InitDefault has to run before ParentControl is assigned, because the setter calls SetParent,
	/// which walks the DockPanels and DockingToolbars that InitDefault creates.
	/// </summary>
	public NCommandBarsManager(ContainerControl parent)
	{			
		InitDefault();
		ParentControl = parent;
	}
	public NCommandBarsManager()
	{			
		InitDefault();
	}		
	/// <summary>
	/// Adding the manager to the container makes the container dispose it together with the other
	/// components.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public NCommandBarsManager(IContainer container)
	{
		InitDefault();
		container.Add(this);
	}
	#endregion

	#region Events
	/// <summary>
	/// Each event stores its handlers in Component.Events under a static key object, so no
	/// per-instance delegate field is needed.
	/// </summary>
	[Category("Nevron.CommandBarsManager")]
	[Description("Notifies that a command, sharing the specified context is abound to be executed. This event is useful if you want to prevent a command from being executed under certain conditions.")]
	public event CommandContextCancelEventHandler CommandContextExecuting // context command is executing
	{
		add
		{
			Events.AddHandler(s_EventCommandContextExecuting, value);
		}
		remove
		{
			Events.RemoveHandler(s_EventCommandContextExecuting, value);
		}
	}
	[Category("Nevron.CommandBarsManager")]
	[Description("Notifies that a command, sharing the specified context has been executed.")]
	public event CommandContextEventHandler CommandContextExecuted // context command executed
	{
		add
		{
			Events.AddHandler(s_EventCommandContextExecuted, value);
		}
		remove
		{
			Events.RemoveHandler(s_EventCommandContextExecuted, value);
		}
	}
	[Category("Nevron.CommandBarsManager")]
	[Description("Notifies that a command has been clicked.")]
	public event CommandEventHandler CommandClicked // command clicked
	{
		add
		{
			Events.AddHandler(s_EventCommandClicked, value);
		}
		remove
		{
			Events.RemoveHandler(s_EventCommandClicked, value);
		}
	}
	[Category("Nevron.CommandBarsManager")]
	[Description("Notifies that a command is about to show its context menu.")]
	public event CommandEventHandler CommandPopup // command popup
	{
		add
		{
			Events.AddHandler(s_EventCommandPopup, value);
		}
		remove
		{
			Events.RemoveHandler(s_EventCommandPopup, value);
		}
	}
	[Category("Nevron.CommandBarsManager")]
	[Description("Fired just before the command is painted. Use this event if you want to dynamically update the command's state.")]
	public event QueryCommandUIStateEventHandler QueryCommandUIState
	{
		add
		{
			Events.AddHandler(s_EventQueryCommandUIState, value);
		}
		remove
		{
			Events.RemoveHandler(s_EventQueryCommandUIState, value);
		}
	}
	#endregion

	#region Public
	/// <summary>
	/// Does nothing when an editor is already open, when there is no host, or when AllowCustomize
	/// is false; isCustomizing is static, so one open editor blocks every manager instance.
	/// </summary>
	public void ShowEditor()
	{
		if(isCustomizing || HostControl == null || !CustomizeAllowed)
			return;

		Form parent = HostControl.FindForm();

		// At run time the host must sit on a form, which becomes the editor's owner; at design
		// time the editor can open with a null owner.
		if(parent == null && !IsDesignTime)
			return;

		
		isCustomizing = true;

		// discard cached editor
		CustomizeForm = new CustomizeForm(this);
		
		// At design time the tab page at index 2 is removed; at run time the visibility of the
		// three pages comes from EditorConfiguration.
		if(IsDesignTime)
		{
			CustomizeForm.m_tabControl.TabPages.RemoveAt(2);
		}
		else
		{		
			// set tab page visible states
			
			CustomizeForm.m_tabPageToolbars.Visible = EditorConfiguration.m_bToolbars;
			CustomizeForm.m_tabPageCommands.Visible = EditorConfiguration.m_bCommands;			
			CustomizeForm.m_tabPageOptions.Visible  = EditorConfiguration.m_bOptions;
		}

		// reset the visual styles of the popup and the toolbars

		foreach(NToolbar toolbar in DockingToolbars)
		{
			// Every toolbar becomes a drop target while editing, and any toolbar loop that is
			// running is exited before the editor appears.
			toolbar.AllowDrop = true;
			if(toolbar.LoopActive)
				toolbar.ExitLoop();
		}
		
		CustomizeForm.Owner = parent;
		CustomizeForm.Show();
		IsEditing = true;
		// The window procedure hook is always attached, while the message filter is added only at
		// run time.
		MessageHook.WndProcHook();

		if(!IsDesignTime)
			MessageHook.AddFilter();
	}		
	/// <summary>
	/// Linear search over the four docks; styles that have no dock, such as Fill or None, return
	/// null.
	/// </summary>
	public NToolbarDock GetDock(DockStyle style)
	{
		foreach(NToolbarDock dock in DockPanels)
		{
			if(dock.Dock == style)
				return dock;
		}

		return null;
	}
	#region INShortcutProvider Members
	/// <summary>
	/// The list holds the toolbars first, then the contexts, then every command known to the
	/// registry.
	/// </summary>
	public ArrayList GetShortcutProviders()
	{
		ArrayList list = new ArrayList();

		list.AddRange(DockingToolbars);
		list.AddRange(CommandRegistry.m_arrContexts);
		list.AddRange( CommandRegistry.GetAllCommands() );

		return list;
	}
	#endregion
	/// <summary>
	/// Floating toolbars that are not parentable are refreshed through their floating parent window
	/// when they have one. Docked toolbars are left to the dock refresh below.
	/// </summary>
	public virtual void Refresh()
	{				
		int count = DockingToolbars.Count;

		for(int i = 0; i < count; i++)
		{
			NDockingToolbar toolbar = DockingToolbars[i];
			if( !toolbar.m_bIsParentable && toolbar.m_DockStyle == DockStyle.None)
			{
				if(toolbar.Parent == null)
					toolbar.Refresh();
				else
					toolbar.Parent.Refresh();
			}
		}

		count = DockPanels.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbarDock dock = (NToolbarDock)DockPanels[i];
			dock.Refresh();
		}		  
	}

	// smartely refreshes ONLY the state of all visible commands.
	public virtual void SmartRefresh()
	{
		int count = DockingToolbars.Count;
		for(int i = 0; i < count; i++)
		{									
			NDockingToolbar toolbar = DockingToolbars[i];
			if(toolbar.Visible && !toolbar.m_bIsParentable)
				toolbar.SmartRefresh();
		}
	}

	public virtual void Reset()
	{
		Clear();
	}
	/// <summary>
	/// The Hide/Show pair keeps HideDepth balanced. Toolbars, image lists, contexts and ranges are
	/// emptied, while the palette, shortcut and ImageList property are kept.
	/// </summary>
	public virtual void Clear()
	{
		Hide();
		
		// delete all toolbars
		DockingToolbars.Clear();

		// delete all imagelists
		if(m_arrImageLists != null)
			m_arrImageLists.Clear();

		// bye bye commands & co.
		CommandRegistry.m_arrContexts.Clear();
		CommandRegistry.m_arrRanges.Clear();		
		
		Show();
	}
	public virtual void LayoutDocks()
	{
		if(HostControl == null)
			return;
		
		// Update suppression on the host is applied only after its handle exists; before that only
		// the rows are recomputed.
		if(HostControl.IsHandleCreated) NControlHelper.BeginUpdate(HostControl);
		
		// reset all rows
		int count = DockPanels.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbarDock dock = (NToolbarDock)DockPanels[i];
			dock.UpdateRows(false);
		}		
		
		if(HostControl.IsHandleCreated)	NControlHelper.EndUpdate(HostControl, true);
	}
	/// <summary>
	/// Pair this with EndUpdate. For floating toolbars the parent window is suspended rather than
	/// the toolbar.
	/// </summary>
	public virtual void BeginUpdate()
	{
		int count = DockPanels.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbarDock dock = (NToolbarDock)DockPanels[i];

			if(dock.IsHandleCreated) NControlHelper.BeginUpdate(dock);
		}

		count = DockingToolbars.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbar tb = DockingToolbars[i];

			if(tb.m_DockStyle == DockStyle.None && tb.IsHandleCreated)
				NControlHelper.BeginUpdate(tb.Parent);
		}
	}
	/// <summary>
	/// With refresh set to false the docks and floating windows resume but Refresh is not called.
	/// </summary>
	public virtual void EndUpdate(bool refresh)
	{
		int count = DockPanels.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbarDock dock = (NToolbarDock)DockPanels[i];
 
			NControlHelper.EndUpdate(dock, false);
		}

		// fix the bug which occurs when calling BeginUpdate/EndUpdate from within a handler,
		// while in customizing mode

		count = DockingToolbars.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbar tb = DockingToolbars[i];

			if(tb.m_DockStyle == DockStyle.None)
				NControlHelper.EndUpdate(tb.Parent, false);
		}


		if(!refresh) return;
		
		Refresh();
	}

	// just like BeginUpdate/EndUpdate's two methods, but changes
	// are only for the docks and no refresh or activation is performed
	public virtual void SuspendDocksLayout()
	{
		int count = DockPanels.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbarDock dock = (NToolbarDock)DockPanels[i];
			dock.SuspendCount ++;
		}
	}
	/// <summary>
	/// RefreshDockLayouts runs on every call, even when the counter is still above zero; rows are
	/// laid out again only when performLayout is true.
	/// </summary>
	public virtual void ResumeDocksLayout(bool performLayout)
	{
		int count = DockPanels.Count;
		for(int i = 0; i < count; i++)
		{
			NToolbarDock dock = (NToolbarDock)DockPanels[i];
			dock.SuspendCount --;
			dock.RefreshDockLayouts();
			
			if(performLayout)
				dock.UpdateRows(false);			
		}
	}
	public virtual void Show()
	{
		if(HostControl == null)
			return;
		// The counter is clamped at zero, so an extra Show is harmless. Example: Hide, Hide, Show
		// leaves depth 1 and nothing is shown; a second Show reaches 0 and shows everything.
		HideDepth --;
		HideDepth = Math.Max(0, HideDepth);
		if(HideDepth > 0)
			return;

		HostControl.SuspendLayout();
		foreach(NToolbarDock dock in DockPanels)
		{
			dock.Visible = true;
		}
		foreach(NDockingToolbar toolbar in DockingToolbars)
		{
			// A floating toolbar is shown or hidden through its parent window rather than through
			// a dock.
			if(toolbar.m_DockStyle == DockStyle.None)
			{
				toolbar.Parent.Visible = true;
			}
		}
		HostControl.ResumeLayout();		
	}
	public virtual void Hide()
	{
		if(HostControl == null)
			return;
		// Only the first Hide, which takes the depth from 0 to 1, hides anything; deeper calls
		// only count.
		HideDepth ++;
		if(HideDepth > 1)
			return;

		HostControl.SuspendLayout();		
		foreach(NToolbarDock dock in DockPanels)
		{
			dock.Visible = false;
		}
		foreach(NDockingToolbar toolbar in DockingToolbars)
		{
			if(toolbar.m_DockStyle == DockStyle.None)
			{
				toolbar.Parent.Visible = false;
			}
		}
		HostControl.ResumeLayout();
	}
	#endregion
	#region Protected
	protected override void Dispose(bool disposing)
	{
		// Set before anything is disposed so that RemoveDockingToolbar ignores the removals
		// triggered while the toolbars dispose.
		IsDisposing = true;

		if(disposing)
		{
			// be unregistered
			if(!NUIManager.s_bComponentsInitializing)
				NUIManager.UnregisterComponent(this);

			// Undoes the keyboard registration made in InitDefault.
			NKeyboardManager.Instance.RemoveListener(this);

			// free all resources
		
			if(IsEditing) CustomizeForm.Close();

			// free all imagelists
			if(m_arrImageLists != null)
				m_arrImageLists.Clear();

			// free toolbars first
			if(!NUIManager.s_bComponentsInitializing)
			{
				DockingToolbars.Dispose();

				// free all docks last (to prevent stack overflows within NToolbar.Dispose method)
				DisposeDockPanels();
			}

			// free command ranges & contexts
			CommandRegistry.m_arrRanges.Clear();
			CommandRegistry.m_arrContexts.Dispose();
		}

		base.Dispose (disposing);
	}

	internal void DisposeDockPanels()
	{
		// When the host itself is disposing, the docks parented to it are disposed by WinForms
		// together with its child controls.
		if(HostControl != null && HostControl.Disposing)
			return;

		foreach(NToolbarDock dock in DockPanels)
		{
			if(HostControl != null)
				HostControl.Controls.Remove(dock);
			dock.Dispose();
		}

		DockPanels.Clear();
	}

	// called on OnPaint. Calls the event
	protected internal virtual void OnQueryCommandUIState(ref NCommandUIState state)
	{
		// Without a subscriber the state is left unchanged. Otherwise the handler edits e.UIState,
		// whose values are copied back into the caller's ref state.
		QueryCommandUIStateEventHandler handler = Events[s_EventQueryCommandUIState] as QueryCommandUIStateEventHandler;
		if(handler == null)
			return;

		QueryCommandUIStateEventArgs e = new QueryCommandUIStateEventArgs(state.Command, state);
		handler(this, e);
		state.Copy(e.UIState);
	}

	// notifies the framework that a commnad is executing
	// returns whether to continue with the execution
	protected internal virtual bool OnCommandContextExecuting(CommandContextCancelEventArgs e)
	{
		CommandContextCancelEventHandler handler = Events[s_EventCommandContextExecuting] as CommandContextCancelEventHandler;
		// With no subscriber the command always runs; otherwise execution continues unless a
		// handler set Cancel.
		if(handler != null)
		{
			handler(this, e);
			
			// cancel execution if told so
			return !e.Cancel;
		}
		return true;
	}

	protected internal virtual bool OnCommandContextExecuted(CommandContextEventArgs e)
	{
		CommandContextEventHandler handler = Events[s_EventCommandContextExecuted] as CommandContextEventHandler;
		if(handler != null)
		{
			// The return value only reports whether any handler was attached, not what the handler
			// did.
			handler(this, e);
			return true;
		}
		return false;
	}		

	protected internal virtual bool OnCommandClicked(CommandEventArgs e)
	{
		// Returns true only when a subscriber exists, so callers can tell whether the click was
		// handled externally.
		CommandEventHandler handler = Events[s_EventCommandClicked] as CommandEventHandler;
		if(handler != null)
		{
			handler(this, e);
			return true;
		}
		return false;
	}

	protected internal virtual void OnCommandPopup(CommandEventArgs e)
	{
		CommandEventHandler handler = Events[s_EventCommandPopup] as CommandEventHandler;
		if(handler != null)
			handler(this, e);
	}

	// should return true if the shortcut has been processed
	protected internal virtual bool OnShortcut(KeyEventArgs e)
	{
		// Disabled while editing. Both key and modifiers must match exactly, so Ctrl+Shift+Alt+E
		// does not open the editor under the default shortcut.
		if(m_Shortcut == null || IsEditing)
			return false;
		
		if( m_Shortcut.m_Key != e.KeyCode || m_Shortcut.m_Modifiers != e.Modifiers)
			return false;

		ShowEditor();

		return true;
	}
	protected internal virtual void RealizeFloatingToolbars()
	{
		// Starting from Point.Empty makes the first toolbar float near the host's top-left corner.
		Point startLoc = Point.Empty;
		int count = DockingToolbars.Count;

		for(int i = 0; i < count; i++)
		{
			NDockingToolbar toolbar = DockingToolbars[i];
			if(toolbar.m_DockStyle != DockStyle.None)
				continue;
			
			// Each result is passed back in, so toolbars cascade: every toolbar is shifted again
			// by the left dock width plus 10 and the top dock height plus 10 from the previous
			// one.
			startLoc = ComputeFloatingPoint(startLoc);				
			toolbar.m_DockStyle = DockStyle.Top;			
			toolbar.MakeFloating(startLoc, false);
			toolbar.Visible = toolbar.Visible;
		}
	}

	protected internal virtual void OnLoad()
	{
		// The IsLoaded guard makes the method run only once; rows are restored before the undocked
		// toolbars are floated.
		if(IsLoaded)
			return;

		IsLoaded = true;

		RestoreToolbarRows();
		RealizeFloatingToolbars();
	}
	#endregion
	#region NCommandBarsManager Members
	#region Internal
	/// <summary>
	/// Returns the first visible dock whose screen bounds, grown by SnapDistance on every side,
	/// contain the mouse. Example: a 100x30 dock at screen (0,0) with SnapDistance 10 catches the
	/// mouse anywhere in (-10,-10) to (110,40).
	/// </summary>
	internal NToolbarDock FindToolbarUnderMouse()
	{
		NToolbarDock dock = null;

		for(int i = 0; i < DockPanels.Count; i++)
		{
			dock = DockPanels[i] as NToolbarDock;
			if(!dock.Visible)
				continue;

			Rectangle dockBounds = dock.Parent.RectangleToScreen(dock.Bounds);

			dockBounds.Inflate(dock.SnapDistance, dock.SnapDistance);

			if(dockBounds.Contains(Control.MousePosition))
				return dock;					
		}

		return null;
	}
	internal void SetDockVisible(DockStyle style, bool visible)
	{
		if(HostControl == null)
			return;
		NToolbarDock dock = GetDock(style);

		if(!visible)
		{
			// Hiding a dock first floats each of its toolbars at its current screen position;
			// walking from the end keeps the remaining indexes valid if toolbars leave
			// dock.Controls.
			int count = dock.Controls.Count;	

			for(int i = count - 1; i >= 0; i--)
			{
				NDockingToolbar currentToolbar = dock.Controls[i] as NDockingToolbar;

				Point p    = dock.PointToScreen(currentToolbar.Location);
				currentToolbar.MakeFloating(p, false);
			}
		}

		dock.UpdateRows(false);
		dock.Visible = visible;
	}
	internal Point ComputeFloatingPoint(Point pt)
	{
		// Returns Point.Empty without a host and the host's Location when the host has no parent.
		if(HostControl == null)
			return Point.Empty;
		Control parent = HostControl.Parent;

		if(parent == null)
			return HostControl.Location;

		Rectangle bounds = parent.RectangleToScreen(HostControl.Bounds);
		// Point.Empty means no start point was given, so an actual (0,0) argument also starts from
		// the host's screen top-left.
		Point p =	pt != Point.Empty ? pt : bounds.Location;

		p.X += GetDock(DockStyle.Left).Width  + 10;
		p.Y += GetDock(DockStyle.Top).Height + 10;

		return p;
	}
	/// <summary>
	/// Floats one toolbar at the position ComputeFloatingPoint derives from pt, using the same
	/// offsets as the cascade in RealizeFloatingToolbars.
	/// </summary>
	internal void MakeToolbarFloating(NDockingToolbar tb, Point pt)
	{
		tb.m_DockStyle = DockStyle.Top;
		Point start    = ComputeFloatingPoint(pt);
		
		tb.MakeFloating(start, false);
		tb.Visible = tb.Visible;
	}
	internal void InitDefault() 
	{ 
		// License validation runs before any state is created.
		NUIManager.ValidateLicense(this.GetType(), EditionType.PRO);
		
		m_arrImageLists		= new NImageListCollection();
		DockPanels			= new ArrayList(); 
		DockingToolbars       = new NDockingToolbarCollection(this);
		EditorConfiguration	= new NCommandBarsEditorConfig();

		CreateDockPanels();
		m_Palette = new NUIPalette();
		m_Palette.PaletteChanged	+= new PaletteChangeEventHandler( OnPaletteChanged );
		// Default editor shortcut; ShouldSerializeShortcut treats exactly this combination as the
		// default.
		m_Shortcut			= new NShortcut(Keys.E, Keys.Control | Keys.Shift);
		CommandRegistry	= new NCommandManager(this);
		MessageHook = new CommandBarsMessageFilter(this);

		AltMenuArmed    = false;
		CustomizeAllowed	= true;
		AltKeyPressCount = 0;

		// Dispose unregisters from NUIManager and removes the keyboard listener added below.
		NUIManager.RegisterComponent(this);

		NKeyboardManager.Instance.AddListener(this);
	}
	internal bool IsDesigning
	{
		get
		{
			return DesignMode;
		}
	}
	internal object GetServiceInternal(Type type)
	{
		return GetService(type);
	}		
	internal void CreateDockPanels()
	{					
		NToolbarDock dock;		
		
		// At design time the docks are created through the designer host so they become sited
		// components; at run time they are constructed directly.
		IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
		Type type = typeof(NToolbarDock);

		if(IsDesignTime)
		{			
			dock = host.CreateComponent(type) as NToolbarDock;
			dock.CommandBarsManager = this;
		}
		else
		{
			dock = new NToolbarDock(this);
		}
		DockPanels.Add(dock);
		// The docks are added in the order Left, Right, Top, Bottom, and each copies the manager
		// palette into its renderer.
		dock.Dock = DockStyle.Left;
		dock.m_Renderer.m_Palette.Copy(m_Palette);
						
		if(IsDesignTime)
		{
			dock = host.CreateComponent(type) as NToolbarDock;
			dock.CommandBarsManager = this;
		}
		else
		{
			dock = new NToolbarDock(this);
		}
		DockPanels.Add(dock);
		dock.Dock = DockStyle.Right;
		dock.m_Renderer.m_Palette.Copy(m_Palette);

		if(IsDesignTime)
		{
			dock = host.CreateComponent(type) as NToolbarDock;
			dock.CommandBarsManager = this;
		}
		else
		{
			dock = new NToolbarDock(this);
		}
		DockPanels.Add(dock);
		dock.Dock = DockStyle.Top;
		dock.m_Renderer.m_Palette.Copy(m_Palette);

		if(IsDesignTime)
		{
			dock = host.CreateComponent(type) as NToolbarDock;
			dock.CommandBarsManager = this;
		}
		else
		{
			dock = new NToolbarDock(this);
		}
		DockPanels.Add(dock);
		dock.Dock = DockStyle.Bottom;
		dock.m_Renderer.m_Palette.Copy(m_Palette);

		// OnParentDispose recreates docks only after this flag has been set.
		DocksCreated = true;
	}
	internal void SetParent()
	{
		// Each dock is reparented to the current host and its rows laid out again, then the
		// toolbar collection is reparented as well.
		if(HostControl != null && HostControl.IsHandleCreated)
			NControlHelper.BeginUpdate(HostControl);
		
		foreach(NToolbarDock dock in DockPanels)
		{							
			dock.Parent = HostControl;					
			dock.UpdateRows(false);
		}
		
		DockingToolbars.SetParent( false );

		if(HostControl != null && HostControl.IsHandleCreated)
			NControlHelper.EndUpdate(HostControl, true);
	}
	internal void SubscribeParentDisposed()
	{
		// Skipped in design mode; the ParentControl setter unsubscribes from the old host before
		// switching to the new one.
		if(DesignMode || HostControl == null)
			return;

		HostControl.Disposed  += new EventHandler(OnParentDispose);
	}
	internal void UnsubscribeParentDisposed()
	{
		if(DesignMode || HostControl == null)
			return;
		
		HostControl.Disposed  -= new EventHandler(OnParentDispose);
	}	
	internal void SetSelectedCommand(NCommand comm)
	{			
		bool IsInDesignMode = DesignMode;
		// When the selection changes, the old command is cleared; if the new one sits on a
		// toolbar, dropped-down commands are closed too. The second clear inside
		// ClearDroppedCommands returns early because SelectedCommand is already null.
		if(SelectedCommand != null && SelectedCommand != comm)
		{
			ClearSelectedCommand();
			
			if(comm.m_Parent is NToolbar)
				ClearDroppedCommands(true);
		}
		SelectedCommand = comm;		
			
		// The editor's property grid follows the selection only at run time while editing.
		if(IsEditing == false || IsInDesignMode)
			return;
		if(CustomizeForm == null)
			return;
		CustomizeForm.m_propGrid.EditObject(comm);
	}		
	internal void ClearDroppedCommands(bool bRemoveActive)
	{				
		foreach(NToolbar tb in DockingToolbars)
		{									
			if(tb.CommandItems == null)
				return;
			// Each toolbar can have a dropped-down command, found by state in its CommandItems.
			NCommand comm = tb.CommandItems[CommandState.DroppedDown];
			if(comm != null)
				tb.ClearDropped(comm);
		}
		if(bRemoveActive)
			ClearSelectedCommand();
	}
	internal void ClearSelectedCommand()
	{						
		if(SelectedCommand == null)
			return;

		SelectedCommand.isUpdatePending = false;

		// At run time the property grid is emptied before the selection is dropped.
		if(CustomizeForm != null && !IsDesignTime)
			CustomizeForm.m_propGrid.EditObject(null);
		
		// invalidate the command so it gets repainted without the flat styles
		NCommandParent parent = SelectedCommand.m_Parent;
		if(parent == null) return;

		// The old bounds are invalidated so the command repaints without its selection look.
		parent.Invalidate( SelectedCommand.m_State.m_Bounds, true );
		SelectedCommand = null;
	}
	internal void CopyPaletteToDocks()
	{
		foreach(NToolbarDock dock in DockPanels)
		{						
			// The dock palette copies the manager palette with SuspendEvents set during the copy;
			// the dock and its children are then updated from m_Palette.
			dock.m_Renderer.m_Palette.SuspendEvents = true;
			dock.m_Renderer.m_Palette.Copy(m_Palette);
			dock.m_Renderer.m_Palette.SuspendEvents = false;
			dock.Invalidate(true);
			NUIManager.UpdateChildControls(dock, m_Palette);
		}
	}
	internal void ApplyPaletteToDocks()
	{
		// Called from PaletteChanged. Cached renderers are cleared first, then each dock applies
		// the palette; floating toolbars sit outside the docks, so they get it directly.
		CommandRegistry.ClearRenderers();

		foreach(NToolbarDock dock in DockPanels)
		{
			dock.ApplyPalette(m_Palette);
		}

		for(int i = 0; i < DockingToolbars.Count; i++)    
		{
			NDockingToolbar tb = DockingToolbars[i];
			if(tb.m_DockStyle == DockStyle.None)
				tb.ApplyPalette(m_Palette);
		}
	}
	internal void RefreshDockLayouts()
	{
		foreach(NToolbarDock dock in DockPanels)
		{
			dock.RefreshDockLayouts();
		}
	}

	internal void RemoveDockingToolbar(NDockingToolbar tb)
	{
		// Ignored while the manager or the toolbar collection is being disposed, and for toolbars
		// that are not in the collection.
		if(IsDisposing || DockingToolbars.IsDisposed)
			return;
		if(DockingToolbars.Contains(tb))
			DockingToolbars.Remove(tb);
	}
	internal void RestoreToolbarRows()	
	{
		int count = DockingToolbars.Count;
		SuspendDocksLayout();
		for(int i = 0; i < count; i ++)
		{
			NDockingToolbar toolbar = DockingToolbars[i];
			// A cached row index of -1 means no row was cached. The suspend/resume pair lets all
			// docks lay out their rows once, at the end.
			if(toolbar.m_DockStyle != DockStyle.None && toolbar.m_CachedRowIndex != -1)
				toolbar.RowIndex = toolbar.m_CachedRowIndex;			
		}
		ResumeDocksLayout(true);
	}
	internal void ReapplyDockStyles()	
	{
		int count = DockingToolbars.Count;
		SuspendDocksLayout();
		for(int i = 0; i < count; i ++)
		{
			NDockingToolbar toolbar = DockingToolbars[i];
			// Docked toolbars are realigned to their own dock style inside a single suspend/resume
			// pass.
			if(toolbar.m_DockStyle != DockStyle.None)
				toolbar.RealignToolbar( toolbar.m_DockStyle );
		}
		ResumeDocksLayout(true);
	}
	internal void NotifyComponentChanged()
	{
		// GetService returns null when the component is not sited, so outside a designer this does
		// nothing.
		IComponentChangeService s = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
		if(s == null)return;
		s.OnComponentChanged(this, null, null, null);
	}
	#endregion
	#region Event handling
	private void OnParentDispose(object sender, System.EventArgs e)
	{
		// After the host is disposed the old docks are dropped and four new, unparented docks are
		// created, unless the manager itself is disposing.
		if(!DocksCreated || IsDisposing)
		   return;
		
		DockPanels.Clear();
		CreateDockPanels();
	}
	private void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
	{
		ApplyPaletteToDocks();
	}
	#endregion
	#endregion
	#region Properties
	[Category("Nevron.CommandBarsManager")]
	[DefaultValue(null)]
	[TypeConverter(typeof(ReferenceConverter))]
	[Description("Gets or sets the ImageList to apply to all abjects managed by the manager.")]
	public ImageList ImageList
	{
		get
		{
			return ImageListValue;
		}
		// The new list is pushed to every context except those flagged with a local image list.
		set
		{
			ImageListValue = value;

			foreach(NCommandContext context in CommandRegistry.m_arrContexts)
			{
				if(context.m_Properties.m_bLocalImageList)
					continue;
				
				context.m_Properties.m_ImageList = value;
			}
		}
	}

	public void ApplyPalette( NPalette palette)
	{		
		// A null palette is ignored. Renderers are cleared and the values are copied into the
		// manager palette with its events suspended.
		if(palette == null)
			return;

		CommandRegistry.ClearRenderers();
		
		m_Palette.SuspendEvents = true;
		Palette.Copy( palette );
		m_Palette.SuspendEvents = false;
		
		// When a host is assigned the method returns after the copy; docks and floating toolbars
		// are updated here only when there is no host.
		if(HostControl != null)
			return;
		
		for(int i = 0; i < DockPanels.Count; i++)
		{						
			NToolbarDock dock = (NToolbarDock)DockPanels[i];
			dock.Palette.SuspendEvents = true;
			dock.ApplyPalette(palette);
			dock.Palette.SuspendEvents = false;
		}
		
		for(int i = 0; i < DockingToolbars.Count; i ++)
		{
			NDockingToolbar toolbar = DockingToolbars[i];
			if(toolbar.m_DockStyle == DockStyle.None)
				toolbar.ApplyPalette( Palette );
		}
	}
	
	[Category("Nevron.PaletteProvider")]
	[DefaultValue(PaletteInheritance.All)]
	[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
	public PaletteInheritance PaletteInheritance
	{
		get
		{
			// Stored on the palette itself, so a new palette assigned through Palette takes over
			// the old value.
			return Palette.InheritEvent;
		}
		set
		{
			Palette.InheritEvent = value;
		}
	}
	
	[Category("Nevron.PaletteProvider")]
	[Description("Gets or sets the NPalette to be used for the entire framework.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public NPalette Palette
	{
		get
		{
			return m_Palette;
		}
		set
		{
			// Null is rejected with ArgumentException; the incoming palette takes the current
			// InheritEvent before replacing m_Palette.
			if(value == null)
				throw new ArgumentException("You may not assign null as a Palette!");
			value.InheritEvent = m_Palette.InheritEvent;
			m_Palette = value;
			// must call refresh since the palette may not be connected to the global one
			Refresh();
		}
	}
	[NObfuscatorVisible(false)]
	private bool ShouldSerializePalette()
	{
		return m_Palette.ShouldSerialize();
	}
	
	[Category("Nevron.CommandBarsManager")]
	[Description("Gets or sets the keyboard shortcut combination used to trigger the \"Customize\" editor.")]
	public NShortcut Shortcut
	{
		get
		{
			return m_Shortcut;
		}
		set
		{
			m_Shortcut = value;
		}
	}		
	[NObfuscatorVisible(false)]
	 private bool ShouldSerializeShortcut()
	{
		// Serialized only when it differs from the Ctrl+Shift+E default set in InitDefault.
		if(m_Shortcut.m_Key != Keys.E)
			return true;
		if(m_Shortcut.m_Modifiers != (Keys.Control | Keys.Shift))
			return true;
		return false;
	}
	[Browsable(false)]
	public string Description
	{
		get
		{
			return "NCommandBars Manager";
		}
	}
	#region INSerializable Members

	public virtual NSerializationData GetSerializationData()
	{
		// The data object holds a reference to this manager rather than a snapshot.
		NCommandBarsManagerData data = new NCommandBarsManagerData();
		data.Manager = this;

		return data;
	}


	#endregion
	#endregion
	#region INKeyboardListener Members

	public bool OnKeyPreview(KeyEventArgs e, ref Message m)
	{
		// Returning true consumes the key. Keys are ignored while editing or while any window
		// holds the mouse capture.
		if(IsEditing || NUser32.GetCapture() != IntPtr.Zero)
			return false;

		if(HostControl == null)
			return false;

		Control active = NUIManager.GetActiveControl();
		
		if(active == null)
			return false;
		
		// The active control must be the host or one of its ancestors, such as the form, for the
		// manager to handle the key.
		if(active != HostControl && !active.Contains(HostControl))
			return false;

		// PreviewKey subscribers get the first chance; setting Handled stops the default
		// processing.
		KeyEventHandler handler = Events[s_EventKeyPreview] as KeyEventHandler;
		if(handler != null)
		{
			handler(this, e);
			if(e.Handled)
				return true;
		}

		int keyCode = m.WParam.ToInt32();
				
		NMenuBar menu = DockingToolbars.GetMenu();

		switch(m.Msg)
		{
			case 0x100: // WM_KEYDOWN
				// Any key down disarms the Alt menu. Keys pressed without modifiers are left to
				// the focused control; otherwise the editor shortcut, toolbar shortcuts and
				// registry shortcuts are tried in that order.
				AltMenuArmed = false;

				if(Control.ModifierKeys == Keys.None)
					return false;

				// Perform the default processing
				if(OnShortcut(e))
					return true;
				if(DockingToolbars.ProcessShortcut(e))
					return true;
				if(CommandRegistry.ProcessShortcut(e))
					return true;

				return false;				
			
			// A mnemonic on the visible menu takes priority; otherwise a key event is rebuilt from
			// the character code and current modifiers and runs the same shortcut chain.
			case 0x0106: // WM_SYSCHAR
				AltMenuArmed = false;

				// check if the key corespons to a mnemonic for the current visible menu
				bool isMnemonic = DockingToolbars.ProcessMnemonic((char)keyCode);

				if(isMnemonic)
					return true;
				
				e = new KeyEventArgs( (Keys)m.WParam.ToInt32() | Control.ModifierKeys);

				if(OnShortcut(e))
					return true;
				if(DockingToolbars.ProcessShortcut(e))
					return true;
				if(CommandRegistry.ProcessShortcut(e))
					return true;												
				return false;                
				
			case 0x0104: // WM_SYSKEYDOWN
				if(menu == null || !menu.Visible)
					return false;

				// Pressing Alt while a menu loop is running leaves the loop.
				if(menu.LoopActive)
				{
					menu.ExitLoop();
					AltMenuArmed = false;
					return false;
				}
				
				// Only non-Alt keys are counted. Example: Alt then F gives count 1 and stays
				// armed, and the F key's WM_SYSCHAR then disarms; a second non-Alt key gives count
				// 2 and disarms here.
				if((int)m.WParam != 0x12) // VK_MENU
					AltKeyPressCount ++;

				if(AltKeyPressCount > 1)
				{
					AltMenuArmed = false;
					return false;
				}

				AltMenuArmed = true;
				return false;				
			
			case 0x0105: // WM_SYSKEYUP
				// 0x40000 is the Keys.Alt bit, so the menu opens only when armed and Alt is no
				// longer held at key up.
				bool bExit = AltMenuArmed && ((int)e.Modifiers & 0x40000) == 0;
				
				// reset flags
				AltKeyPressCount  = 0;
				AltMenuArmed     = false;
				
				if(menu == null || menu.CommandItems.Count == 0 || !menu.Visible)
					return false;
				// Once the menu is visible with commands, the key up is consumed even when the
				// menu is not opened.
				if(!bExit)
					return true;

				AltMenuArmed = false;
				// try to select the first menu command
				ArrayList arrCommands = menu.Commands.GetCommands(CommandKind.Default, false);
				
				// no commands
				if(arrCommands.Count == 0)
					return true;

				// Selects the first default command and starts the menu's keyboard loop.
				menu.KeyboardTool.SelectCommand( arrCommands[0] as NCommand);
				menu.EnterLoop();
				return true;				

			default: 
				return false;
		}
	}

	[Description("Fired before the default processing of keyboard events occurs.")]
	[Category("Nevron.CommandBarsManager")]
	public event KeyEventHandler PreviewKey
	{
		add
		{
			Events.AddHandler(s_EventKeyPreview, value);
		}
		remove
		{
			Events.RemoveHandler(s_EventKeyPreview, value);
		}
	}

	#endregion

	#region ISupportInitialize implementation

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void BeginInit()
	{
		// IsInitializing stays true between BeginInit and EndInit; EndInit also marks the
		// component as initialized.
		IsInitializing = true;
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public virtual void EndInit()
	{
		IsInitialized = true;
		IsInitializing = false;
	}

	#endregion

	#region INObjectWithEditorConfig Members

	[Browsable(false)]
	public NCommandManager CommandManager
	{
		get
		{
			return CommandRegistry;
		}
	}

	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public NCommandBarsEditorConfig EditorConfig
	{
		get
		{
			return EditorConfiguration;
		}
		set
		{
			// Null is ignored, so the editor configuration always keeps an instance.
			if(value == null)
				return;
		
			EditorConfiguration = value;
		}
	}
	#endregion

	#region Public Properties
	[Description("Gets the toolbar collection for the framework.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Category("Nevron.CommandBarsManager")]
	[Browsable(false)]
	public virtual NDockingToolbarCollection Toolbars
	{
		get
		{
			return DockingToolbars;
		}
	}
	[Description("Gets or sets the control the docking framework will be on.")]
	[Category("Nevron.CommandBarsManager")]
	[DefaultValue(null)]
	[TypeConverter(typeof(ReferenceConverter))]
	public ScrollableControl ParentControl
	{
		get
		{
			return HostControl;
		}
		set
		{
			// Reassigning the same host does nothing. Otherwise the Disposed subscription moves to
			// the new host before SetParent moves the docks and toolbars.
			if(value == HostControl)
				return;

			UnsubscribeParentDisposed();

			HostControl = value;
			SubscribeParentDisposed();
			SetParent();			
			
		}
	}	
	[Description("Gets the collection of command contexts for the framework.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Category("Nevron.CommandBarsManager")]
	public virtual NCommandContextCollection Contexts
	{
		get
		{
			return CommandRegistry.m_arrContexts;
		}
	}
	[NObfuscatorVisible(false)]
	private bool ShouldSerializeContexts()
	{
		// Contexts are serialized only when the collection is not empty.
		return CommandRegistry.m_arrContexts.Count > 0;
	}
	[Description("Gets the collection of command context ranges for the framework.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[Category("Nevron.CommandBarsManager")]
	public virtual NRangeCollection Ranges
	{
		get
		{
			return CommandRegistry.m_arrRanges;
		}
	}
	[NObfuscatorVisible(false)]
	private bool ShouldSerializeRanges()
	{
		// Ranges are serialized only when the collection is not empty.
		return CommandRegistry.m_arrRanges.Count > 0;
	}	
	[Description("Gets or sets a value whether the Manager can enter \"Customizing\" mode.")]
	[Category("Nevron.CommandBarsManager")]
	[DefaultValue(true)]
	public bool AllowCustomize
	{
		get
		{
			return CustomizeAllowed;
		}
		set
		{
			CustomizeAllowed = value;
		}
	}
	/// <summary>
	/// Reads the static flag, so the value is shared by every manager instance.
	/// </summary>
	[Browsable(false)]
	public static bool Customizing
	{
		get
		{
			return isCustomizing;
		}
	}
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public NImageListCollection ImageLists
	{
		get
		{
			return m_arrImageLists;
		}
	}
	#endregion

	/// <summary>
	/// Holds the NToolbarDock for each side, in the order created by CreateDockPanels.
	/// </summary>
	[NonSerialized] internal ArrayList DockPanels;

	// command bars editor configs. Caches the state of the editor
	internal NCommandBarsEditorConfig EditorConfiguration;

	internal NShortcut m_Shortcut;
	internal NPalette  m_Palette;

	/// <summary>
	/// Counts non-Alt WM_SYSKEYDOWN messages since the last WM_SYSKEYUP; a value above 1 disarms
	/// the Alt menu.
	/// </summary>
	internal int AltKeyPressCount;
	/// <summary>
	/// Nesting depth for Hide/Show, never below zero; the docks are visible only at zero.
	/// </summary>
	internal int HideDepth;
		
	/// <summary>
	/// Set by a lone Alt press; the next WM_SYSKEYUP opens the menu when it is still set.
	/// </summary>
	internal bool AltMenuArmed;
	internal bool CustomizeAllowed;

	[NonSerialized] internal NDockingToolbarCollection  DockingToolbars;		
	[NonSerialized] internal NCommandManager CommandRegistry;
	[NonSerialized] internal ImageList ImageListValue;
	[NonSerialized] internal NImageListCollection m_arrImageLists;
	[NonSerialized] internal bool IsLoaded;	
	[NonSerialized] internal bool IsDesignTime;
	[NonSerialized] internal bool DocksCreated;
	[NonSerialized] internal bool IsEditing;
	[NonSerialized] internal bool IsDisposing;
	[NonSerialized] internal bool IsInitializing;
	[NonSerialized] internal bool IsInitialized;
	[NonSerialized] internal ScrollableControl HostControl;
	[NonSerialized] internal CommandBarsMessageFilter MessageHook;
	[NonSerialized] internal CustomizeForm CustomizeForm;
	[NonSerialized] internal NCommand SelectedCommand;

	/// <summary>
	/// Static identity keys for the Events list; they are shared by every instance and compared by
	/// reference.
	/// </summary>
	private static object s_EventCommandContextExecuting  = new object();
	private static object s_EventCommandContextExecuted   = new object();
	private static object s_EventCommandClicked           = new object();
	private static object s_EventCommandPopup             = new object();
	private static object s_EventQueryCommandUIState      = new object();
	private static object s_EventKeyPreview               = new object();

	/// <summary>
	/// Set by ShowEditor and shared across all managers through the Customizing property.
	/// </summary>
	internal static bool isCustomizing;
}
}
