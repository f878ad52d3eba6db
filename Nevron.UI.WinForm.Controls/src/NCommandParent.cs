using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NCommandParent

	/// <summary>
	/// Serves as a base class for Nevron command parents.
	/// A command parent is a Win control that is capable to hold related commands (NCommand objects).
	/// </summary>
	[ToolboxItem(false)]
	[LicenseProvider(typeof(NLicenseProvider))]			
	public abstract partial class NCommandParent : System.Windows.Forms.Control, INImageListProvider, INRendererProvider, INPaletteProvider, INCommandCollection
	{
		#region Events

		/// <summary>
		/// These keys identify the CommandClick and CommandPopup handlers in the control's Events
		/// list.
		/// </summary>
		static object s_CommandClickEvent   = new object();
		static object s_CommandPopupEvent	= new object();

		#endregion

		#region Data

		internal Size						MinimumCommandSize;
		internal Size						ImageSizeValue;
		internal Size						DropArrowSize;
		internal Size						AvailableSize;

		internal int						m_iArrowWidth;
		internal int						ContentWidth;
		internal int						ContentHeight;
		internal int						MaxCommandWidth;
		internal int						MaxCommandHeight;
		internal int						DefaultRangeId;

		internal bool						ResetAllowed;
		internal bool						ShowGripper;
		internal bool						ShowCaption;
		internal bool						KeepHoverWhenClosed;
		internal bool						IsDirty;
		internal bool						IsLoaded;
		internal bool						IsPreInitialized;
		internal static bool				DragCancelled;
		internal static DragDropEffects		LastDropEffect;
		internal BackgroundType				BackgroundMode;
		internal bool						BorderEnabled;
		internal bool						TooltipsEnabled;
		internal bool						DropDownDelayEnabled;
		internal bool						OwnsCommands;
		internal bool						IsDisposing;
		internal int						SuspendCount;
		internal CommandStyle				DefaultStyle;
		internal CommandLayout				CurrentLayout;

		[NonSerialized]
		internal ImageList					AssignedImageList;
		[NonSerialized]
		internal NCommandRenderer			m_Renderer;
		[NonSerialized]
		internal NCommandCollection			CommandItems;
		[NonSerialized]
		internal NCommandBarsManager		CommandBarsManager;
		[NonSerialized]
		internal int						LayoutCounter;
		[NonSerialized]
		internal bool						HasSite;
		[NonSerialized]
		internal CommandLayoutManager		m_Layout;
		[NonSerialized]
		internal CommandMouseTool			MouseTool;
		[NonSerialized]
		internal NDragDropTool				DragDropTool;
		[NonSerialized]
		internal CommandDragDropHandler		DragDropHandler;
		[NonSerialized]
		internal System.Windows.Forms.Timer m_Timer;

		[NonSerialized]
		internal NKeyboardTool				KeyboardTool = null;
		[NonSerialized]
		internal ResetCommandHolder			ResetCommand = null;

		/// <summary>
		/// A single tooltip window is shared by all command parents.
		/// </summary>
		internal static NTooltip			Tooltip;

		private const int					WM_SHOWWINDOW = 0x0018;
		#endregion

		#region Construction

		/// <summary>
		/// Creates a new instance of the NCommandParent class and 
		/// associates it with a given command bars manager.
		/// </summary>
		/// <param name="manager">The object, which will contain this command parent</param>
		public NCommandParent(NCommandBarsManager manager) : this()
		{
			CommandBarsManager = manager;
		}

		/// <summary>
		/// Creates a new instance of the NCommandParent class.
		/// </summary>
		public NCommandParent()
		{
			NUIManager.ValidateLicense(GetType(), EditionType.Professional);
			// perform initial initialization
			InitDefault();

            // appropriately set the control styles
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			m_Timer			   = new System.Windows.Forms.Timer();
			m_Timer.Interval   = NUIManager.m_Defaults.m_PopupDelay;
			m_Timer.Tick	  += new EventHandler(OnTimer);

			LayoutCounter	   = 0;
		}

		static NCommandParent()
		{
			Tooltip = new NTooltip();
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Retrieves a list of all top level commands for this command parent.
		/// </summary>
		/// <returns>A list that contains all commands for this command parent.</returns>
		public System.Collections.ArrayList GetCommands()
		{
			return GetCommands(false);
		}
		/// <summary>
		/// Retrieves a list of all top level commands for this command parent.
		/// </summary>
		/// <param name="visibleOnly">Specifies whether to retrive only the visible commands.</param>
		/// <returns>A list that contains all commands for this command parent.</returns>
		public System.Collections.ArrayList GetCommands(bool visibleOnly)
		{
			if(CommandItems == null)
				return null;

			System.Collections.ArrayList list = new System.Collections.ArrayList();
			
			NCommand comm;
			// go through all commands
			int count = CommandItems.Count;

			CommandKind currentCategory = CommandKind.Default;

			for(int i = 0; i < count; i++)
			{
				comm = CommandItems[i];

				// if the commmand meaning and the asked commmand meaning are the same add it add it
				if((comm.commandKind & currentCategory) !=0)
				{
					if(!visibleOnly || (comm.m_State.Visible && comm.m_Parent != null))
					{
						// add it and it's childs
						list.Add(comm);

						if(comm.childCommands.Count != 0)
						{
							if(!visibleOnly || comm.m_State.m_State == CommandState.DroppedDown)
								list.AddRange(GetCommandsInternal(comm, visibleOnly));
						}
					}
				}
			}

			return list;
		}
		/// <summary>
		/// Applys the current style to a given command.
		/// </summary>
		/// <param name="comm">The command to apply the style to.</param>
		public virtual void ApplyStyle(NCommand comm)
		{
			if (comm.m_Properties.m_Style == CommandStyle.Default)
			{
				comm.m_State.m_CurrStyle = DefaultStyle;
			}
			else
			{
				comm.m_State.m_CurrStyle = comm.m_Properties.m_Style;
			}

			// apply current ImageList
			if(comm.m_Properties.m_ImageList == null)
				comm.m_Properties.m_ImageList = AssignedImageList;
		}
		/// <summary>
		/// Called when a property of one of the managed commands is about to change.
		/// </summary>
		public virtual bool CanAcceptPropertyChange(string propName, object value)
		{
			return true;
		}
		/// <summary>
		/// Processes a key down event and performs a command click if this key was a registered shortcut.
		/// </summary>
		/// <param name="e"></param>
		/// <returns>
		/// True if the key processed a shortcut false otherwise.
		/// </returns>
		public virtual bool ProcessShortcut(KeyEventArgs e)
		{
			if(CommandItems == null || CommandItems.Count == 0)
				return false;

			int count = CommandItems.Count;

			for(int i = 0; i < count; i++)
			{
				NCommand comm = CommandItems[i];

				// Only enabled, visible, selectable top-level commands are checked, but their
				// children are matched by ProcessShortcutInternal without checking their own
				// enabled or visible state. The first match in collection order wins.
				if(comm.isEnabled && comm.m_Properties.m_bVisible && comm.m_Properties.m_CanSelect)
				{
					if(comm.m_Properties.m_Shortcut.m_Key == e.KeyCode &&
					   comm.m_Properties.m_Shortcut.m_Modifiers == e.Modifiers)
					{
						comm.PerformClick();
						return true;
					}
					else if(comm.childCommands.Count != 0)
					{
						NCommand comm2 = ProcessShortcutInternal(e, comm);
						if(comm2 != null)
						{
							comm2.PerformClick();
							return true;
						}
					}
				}
			}


			return false;
		}
		/// <summary>
		/// Resets the command parent to its prevoius state - in most cases to its default state.
		/// </summary>
		/// <param name="showConfirm">Indicates whether to ask confirmation.</param>
		public virtual void Reset(bool showConfirm)
		{
			if(!ResetAllowed)
				return;

			// request permision
			if (showConfirm)
			{
				DialogResult dr = MessageBox.Show("Are you sure you want to reset the state of the \"" + this.Text + "\" command parent?", "Nevron CommandBars", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
				if (dr != DialogResult.Yes)
					return;
			}

			// restore the visibility of all current commands if there is no default range
			if (DefaultRangeId == -1 || CommandBarsManager == null)
			{
				foreach (NCommand c in CommandItems)
				{
					c.SetVisibility(c.m_Properties.m_bVisible);
				}
				// refresh
				UpdateCommands(true, true);
				return;
			}

			// The collection is rebuilt while suspended so that the insert and remove handlers,
			// which return early when SuspendCount is not zero, do not re-measure after every
			// single change. One full update follows at the end.
			Suspend = true;

			// remove the reset command
			CommandItems.Remove(ResetCommand);

			int count = CommandItems.Count;

			// Commands are disposed from the end backwards because disposing a command can remove
			// it from CommandItems, and counting down keeps the remaining indices valid.
			for(int i = count - 1; i >= 0; i--)
			{
				CommandItems[i].Dispose();
			}


			// Only top-level contexts from the default range are turned into commands. Nested
			// contexts are left to NCommand.FromContext, which builds them from their parent
			// context.
			ArrayList snapShots = CommandBarsManager.m_SnapShots.GetContextsByRangeID(DefaultRangeId, true);
	
			for (int i = 0; i < snapShots.Count; i++)
			{
				NCommandContext context = snapShots[i] as NCommandContext;
				if(context.IsTopLevel)
				{
					// create a new command
					NCommand comm = NCommand.FromContext(context);
					CommandItems.Add(comm);

					// apply current style
					ApplyStyle(comm);
				}
			}
			// update
			UpdateAfterReset();
			Suspend = false;
			UpdateCommands(true, true);
		}

		/// <summary>
		/// Repaints only the commands whose UI state has changed.
		/// </summary>
		public virtual void SmartRefresh()
		{
			if(CommandItems == null) return;
			int count = CommandItems.Count;
			NCommand comm;
			Rectangle r = Rectangle.Empty;
			int updateCount = 0;
			NCommandUIState state = NCommandUIState.Empty;
			CommandKind currentCategory = CommandKind.Default;
			for(int i = 0; i< count; i++)
			{
				comm = CommandItems[i];
				if( (comm.commandKind & currentCategory) == 0 )continue;
				if(!comm.m_State.Visible)continue;
				// Reset the ui state
				state.Reset();
				// Compare the enabled states
				state.Command = comm.m_Properties.m_ReferencedCommand is NCommand ? (NCommand)comm.m_Properties.m_ReferencedCommand : comm;
				state.Context = state.Command.m_Context;
				comm.OnQueryUIState(ref  state);
				// Update as necessary
				if(!state.Changed)continue;
				// The first changed command's rectangle starts the union, since a union with
				// Rectangle.Empty would also take in the origin.
				r = updateCount == 0 ? comm.m_State.m_Rect : Rectangle.Union(r, comm.m_State.m_Rect);
				updateCount++;
			}
			if(updateCount == 0) return;
			// Invalidate the client area that needs update
			base.Invalidate(r, true);
			base.Update();
		}

		/// <summary>
		/// Updates the command layout and optionally repaints the command parent.
		/// </summary>
		/// <param name="measure">Indicates whether to measure all child commands.</param>
		/// <param name="refresh">Indicates whether to repaint the control.</param>
		public virtual void UpdateCommands(bool measure, bool refresh)
		{
			// Don't update while disposing or suspended
			if(IsDisposing || SuspendCount != 0)return;
			if(measure)
				MeasureCommands();

			// Horizontal wrapping needs the arranged rows before the control can size itself, so
			// Arrange runs first. Every other layout sizes the control first so that Arrange works
			// inside the final bounds.
			if(CurrentLayout == CommandLayout.HorizontalWrapping)
			{
				m_Layout.Arrange();
				SetSize();
			}
			else
			{
				SetSize();
				m_Layout.Arrange();
			}
			if(refresh) Invalidate(true);

			if(CommandBarsManager == null || !NCommandBarsManager.m_AllowDragDrop)
				return;

			// After a re-layout the dropped command's menu is closed and reopened so it is
			// positioned against the command's new rectangle. Pendant commands are skipped and
			// keep their menu as it is.
			NCommand dropped = CommandItems[CommandState.DroppedDown];

			if(dropped == null || dropped.commandKind == CommandKind.Pendant)
				return;

			ClearDropped(dropped);
			SetDropped(dropped);
		}
		/// <summary>
		/// Determines if the command parent contains within itself a menu window.
		/// </summary>
		/// <param name="menu">The menu window to test for hosting.</param>
		/// <returns>
		/// True if the command parent hosts the menu false otherwise.
		/// </returns>
		public virtual bool ContainsMenu(NMenuWindow menu)
		{
			if(CommandItems.Count == 0)
				return false;

			NCommand comm = CommandItems[CommandState.DroppedDown];

			if(comm == null)
				return false;

			// now if the commands menu is the one we are in
			if(comm.m_Menu == menu)
				return true;

			// however the command menu might be a window with
			// multiple levels - so we must go thourgh all child controls
			return comm.m_Menu.Contains(menu);
		}
		/// <summary>
		/// Invalidate a command retrieved via "comm" directly
		/// </summary>
		/// <param name="comm"></param>
		public virtual void InvalidateCommand(NCommand comm)
		{
			if (!CommandItems.Contains(comm)) return;
			Rectangle r = comm.m_State.m_Rect;
			if(comm.m_Properties.m_bSelected)
				r.Inflate(6, 6);
			Invalidate(r, true);
		}
		/// <summary>
		/// Applies a palette to the command parent and its child controls.
		/// </summary>
		/// <param name="palette">The palette to copy; if null the current palette is reapplied.</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			if(palette != null)
				Palette.Copy(palette);

			NUIManager.UpdateChildControls(this, Palette);

			if(BackgroundMode == BackgroundType.Transparent)
				BackColor = Color.Transparent;

			Invalidate(true);
		}
		/// <summary>
		/// Starts a drag and drop operation and clears the drag state when it is complete.
		/// </summary>
		public new DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
		{
			// The drop target records the effect in LastDropEffect and a cancel sets
			// DragCancelled, both static. They are read and cleared here after the modal drag loop
			// returns, so the next drag starts clean.
			DragDropEffects result = base.DoDragDrop(data, allowedEffects);

			bool cancelled = DragCancelled;
			DragDropEffects effect = LastDropEffect;

			LastDropEffect = DragDropEffects.None;
			DragCancelled = false;

			// The drag tool is told the drag was aborted only when a command was dragged, nothing
			// was dropped and the user did not cancel, e.g. it was released outside any drop
			// target.
			if(effect != DragDropEffects.None || cancelled)
				return result;

			if(!(data is NCommand))
				return result;

			if(DragDropTool != null)
				DragDropTool.OnDragAborted();

			return result;
		}
		#endregion

		#region Public Events

		/// <summary>
		/// Fired when a command hosted by this parent is clicked.
		/// Typically this event is fired only by a top level parents such as NToolbar and NContextMenu.
		/// </summary>
		[Category("Nevron.CommandParent")]
		[Description("Fired when a command hosted by this parent is clicked. Typically this event is fired only by a top level parents such as NToolbar and NContextMenu.")]
		public event CommandEventHandler CommandClick
		{
			add{Events.AddHandler(s_CommandClickEvent, value);}
			remove{Events.RemoveHandler(s_CommandClickEvent, value);}
		}
		/// <summary>
		/// Fired when a command hosted by this parent is about to display its drop-down menu.
		/// Typically this event is fired only by a top level parents such as NToolbar and NContextMenu.
		/// </summary>
		[Category("Nevron.CommandParent")]
		[Description("Fired when a command hosted by this parent is about to display its drop-down menu. Typically this event is fired only by a top level parents such as NToolbar and NContextMenu.")]
		public event CommandEventHandler CommandPopup
		{
			add{Events.AddHandler(s_CommandPopupEvent, value);}
			remove{Events.RemoveHandler(s_CommandPopupEvent, value);}
		}
		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets which palette values will be applied on a higher level palette change.
		/// </summary>
		[DefaultValue(PaletteInheritance.All)]
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		public virtual PaletteInheritance PaletteInheritance
		{
			get
			{
				return Palette.m_Inheritance;
			}
			set
			{
				Palette.m_Inheritance = value;
			}
		}

		/// <summary>
		/// Gets or sets the renderer for this command parent.
		/// </summary>
		[Description("Gets or sets the renderer for this command parent.")]
		[Browsable(false)]
		[DefaultValue((string)null)]
		public NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				// The new renderer receives a copy of the current palette and its inheritance, so
				// replacing the renderer keeps the colors. An existing renderer must be present.
				if(!(value is NCommandRenderer))
					throw new ArgumentException("The associated renderer must be a NCommandRenderer!");

				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.m_Inheritance = m_Renderer.m_Palette.m_Inheritance;

				m_Renderer = value as NCommandRenderer;
				m_Renderer.m_Parent = this;

				Invalidate(true);
			}
		}

		/// <summary>
		/// Gets or sets the palette used to render the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets or sets the NPalette used to render the control.")]
		[Category("Nevron.PaletteProvider")]
		public virtual NPalette Palette
		{
			get
			{
				if(m_Renderer != null)
					return m_Renderer.m_Palette;

				return null;
			}
			set
			{
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// The new palette takes the current inheritance setting, so assigning a palette
				// does not change which higher-level palette changes apply.
				value.m_Inheritance = m_Renderer.m_Palette.m_Inheritance;
				m_Renderer.m_Palette = value;

				Invalidate(true);
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}

		/// <summary>
		/// Gets or sets the image size for the command parent.
		/// </summary>
		[Description("Gets or sets the image size for the command parent.")]
		[Category("Nevron.CommandParent")]
		public virtual Size ImageSize
		{
			get
			{
				return ImageSizeValue;
			}
			set
			{
				ImageSizeValue = value;
				UpdateCommands(true, true);
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeImageSize()
		{
			// 16 by 16 is the image size treated as the default for serialization.
			return ImageSizeValue != new Size(16, 16);
		}

		/// <summary>
		/// Gets the size preferred by the current layout.
		/// </summary>
		[Browsable(false)]
		public virtual Size PrefferedSize
		{
			get
			{
				if(m_Layout == null)
					return Size;

				return m_Layout.GetPrefferedSize();
			}
		}

		/// <summary>
		/// Gets or sets the command size for the command parent.
		/// </summary>
		[Description("Gets or sets the command size for the command parent.")]
		[Category("Nevron.CommandParent")]
		public Size CommandSize
		{
			get
			{
				return MinimumCommandSize;
			}
			set
			{
				// Each side must be at least 4 pixels. ShouldSerializeCommandSize treats 20 by 20
				// as the default.
				if(value.Width < 4 || value.Height < 4)
					throw new ArgumentException("Minimum command size is Size(4, 4)!");

				MinimumCommandSize = value;
				UpdateCommands(true, true);
			}
		}
		[NObfuscatorVisible(false)]
		protected virtual bool ShouldSerializeCommandSize()
		{
			return MinimumCommandSize != new Size(20, 20);
		}

		/// <summary>
		/// Gets or sets whether a tooltip is displayed when the mouse hovers a command.
		/// </summary>
		[Description("Gets or sets a value whether the command parent will display a tooltip when the mouse hovers a command.")]
		[Category("Nevron.CommandParent")]
		[DefaultValue(true)]
		public virtual bool ShowTooltips
		{
			get
			{
				return TooltipsEnabled;
			}
			set
			{
				TooltipsEnabled = value;
			}
		}

		/// <summary>
		/// Gets the collection of commands for the parent.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Nevron.CommandParent")]
		[Description("Gets the collection of NCommand objects for the parent.")]
		public virtual NCommandCollection Commands
		{
			get
			{
				return CommandItems;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeCommands()
		{
			return Commands.Count > 0;
		}

		/// <summary>
		/// Gets or sets the ImageList for the command parent.
		/// </summary>
		[Description("Gets or sets the ImageList for the command parent. Note that if a NCommand object already has an assigned ImageList value it will keep it, otherwise it will get the value from its parent.")]
		[Category("Nevron.CommandParent")]
		[DefaultValue((string)null)]
		public ImageList ImageList
		{
			get
			{
				return AssignedImageList;
			}
			set
			{
				if(AssignedImageList == value)
					return;

				AssignedImageList = value;

				ArrayList commands = GetCommands(false);
				foreach(NCommand comm in commands)
				{
					// Commands that have their own image list keep it. Only the others follow the
					// parent's list.
					if(!comm.m_Properties.m_HasOwnImageList)
						comm.SetImageList(value);
				}

				UpdateCommands(true, true);
			}
		}

		/// <summary>
		/// Gets or sets whether the command updates are suspended.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Suspend
		{
			get
			{
				return SuspendCount != 0;
			}
			set
			{
				// Suspend is a counter, not a flag: each true adds one level and each false
				// removes one, clamped at zero so an extra false cannot push the count negative.
				// Updates resume only when every true has been matched, e.g. true, true, false
				// leaves SuspendCount at 1 and UpdateCommands still returns early.
				int count = value ? SuspendCount + 1 : SuspendCount - 1;
				count = Math.Max(0, count);
				SuspendCount = count;
			}
		}

		/// <summary>
		/// Gets or sets the default command range id.
		/// </summary>
		[DefaultValue(-1)]
		[Description("Gets or sets the default command range id for the toolbar. When such a range is specified the \"Reset\" method will populate all the commands from that range.")]
		[Category("Nevron.CommandParent")]
		public int DefaultRangeID
		{
			get
			{
				return DefaultRangeId;
			}
			set
			{
				DefaultRangeId = value;
			}
		}

		/// <summary>
		/// Gets or sets the style applied on commands with CommandStyle.Default.
		/// </summary>
		[DefaultValue(CommandStyle.Image)]
		[Category("Nevron.CommandParent")]
		[Description("Gets or sets the default command style to be applied on commands with CommandStyle.Default")]
		public virtual CommandStyle DefaultCommandStyle
		{
			get
			{
				return DefaultStyle;
			}
			set
			{
				// Default cannot be the parent's own default style, because it is the value that
				// refers back to this setting.
				if(DefaultStyle == value || value == CommandStyle.Default)
					return;

				DefaultStyle = value;
				ApplyDefaultStyles();
				UpdateCommands(true, true);
			}
		}

		/// <summary>
		/// Gets the top level command parent.
		/// </summary>
		[Browsable(false)]
		public virtual NCommandParent TopLevelParent
		{
			get
			{
				return null;
			}
		}

        /// <summary>
        /// Gets or Sets The Color to draw the Background
        /// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		/// <summary>
		/// Gets or sets the foreground color.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			return false;
		}

		/// <summary>
		/// Gets or sets whether the command parent can be reset.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value whether the command parent can be reset - that is restoring its default set of commands.")]
		[Category("Nevron.CommandParent")]
		public virtual bool AllowReset
		{
			get
			{
				return ResetAllowed;
			}
			set
			{
				ResetAllowed = value;
			}
		}

		/// <summary>
		/// Gets or sets the layout applied on commands.
		/// </summary>
		[DefaultValue(CommandLayout.HorizontalSingleRow)]
		[Category("Nevron.CommandParent")]
		[Description("Gets or sets the current layout to be applied on commands.")]
		public virtual CommandLayout CommandLayout
		{
			get
			{
				return CurrentLayout;
			}
			set
			{
				if(CurrentLayout == value)
					return;

				SetLayout(value, true);
			}
		}

		/// <summary>
		/// Gets or sets whether hovering a command in a modal loop drops it down after a delay.
		/// </summary>
		[Description("Gets or sets a value whether there will be a delay when the parent has entered modal loop and a command which will bedropped down is hovered.")]
		[DefaultValue(true)]
		[Category("Nevron.CommandParent")]
		public virtual bool AutoDropDownDelay
		{
			get
			{
				return DropDownDelayEnabled;
			}
			set
			{
				DropDownDelayEnabled = value;
			}
		}

		/// <summary>
		/// Gets or sets how the control's background is rendered.
		/// </summary>
		[Description("Gets or sets a value specifying how the control's background is rendered.")]
		[Category("Nevron.CommandParent")]
		public virtual BackgroundType BackgroundType
		{
			get
			{
				return BackgroundMode;
			}
			set
			{
				if(BackgroundMode == value)
					return;

				BackgroundMode = value;

				if(BackgroundMode == BackgroundType.Transparent)
					BackColor = Color.Transparent;
				else
					BackColor = m_Renderer.m_Palette.m_ColorTable.m_Control.Color;

				Invalidate(true);
			}
		}
		[NObfuscatorVisible(false)]
		protected virtual bool ShouldSerializeBackgroundType()
		{
			return BackgroundMode != BackgroundType.ControlSpecific;
		}

		/// <summary>
		/// Gets or sets whether the control has a border.
		/// </summary>
		[Category("Nevron.CommandParent")]
		[Description("Gets or sets a value specifying whether the control has border.")]
		public virtual bool HasBorder
		{
			get
			{
				return BorderEnabled;
			}
			set
			{
				if(BorderEnabled == value)
					return;

				BorderEnabled = value;
				Invalidate(true);
			}
		}
		[NObfuscatorVisible(false)]
		protected virtual bool ShouldSerializeHasBorder()
		{
			return BorderEnabled;
		}

		/// <summary>
		/// Gets or sets the site of the control.
		/// </summary>
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				base.Site = value;
				HasSite = value != null;
			}
		}
		#endregion

		#region Protected/Internal Methods

		/// <summary>
		/// Measures all commands - e.g. approximates their widths and heights.
		/// </summary>
		internal protected virtual void MeasureCommands()
		{
			if(IsDisposing)
				return;

			Graphics g = null;

			try
			{
				g = base.CreateGraphics();

				MaxCommandWidth = 0;
				MaxCommandHeight = 0;

                if (this.m_Renderer != null)
                {
                    this.m_Renderer.m_StringFormat.FormatFlags &= ~StringFormatFlags.DirectionVertical;
                }

				NCommand comm;
				int count = CommandItems.Count;
				MeasureCommandEventArgs args = new MeasureCommandEventArgs(null, g);

                for (int i = 0; i < count; i++)
                {
                    comm = CommandItems[i];
                    args.m_Command = comm;

                    // Commands outside the Default kind always measure themselves. In design mode
                    // (HasSite) the parent measures all default commands, so commands with their
                    // own measuring are ignored there.
                    if ((comm.commandKind & CommandKind.Default) == 0)
                    {
                        comm.OnMeasure(args);
                    }
                    else if (HasSite)
                    {
                        MeasureCommand(args);
                    }
                    else if (comm.ownsMeasure)
                    {
                        comm.OnMeasure(args);
                    }
                    else
                    {
                        MeasureCommand(args);
                    }

                    // The parent keeps the largest width and height across all commands. Layout
                    // code reads these maxima, and UpdateControlHosts may raise them further.
                    comm.m_State.m_Rect.Size = args.m_Size;
                    comm.m_State.m_TextSize  = args.m_TextSize;
                    comm.m_State.m_ContentSize = args.m_ContentSize;

                    MaxCommandWidth  = Math.Max(MaxCommandWidth,  comm.m_State.m_Rect.Width);
                    MaxCommandHeight = Math.Max(MaxCommandHeight, comm.m_State.m_Rect.Height);
                }

				UpdateControlHosts();

				g.Dispose();
			}
			catch
			{
				if(g != null)
					g.Dispose();
			}
		}
		/// <summary>
		/// Measures a given command The results of the measurment should be stored in the "comm" states.
		/// </summary>
		/// <param name="args">The arguments to use</param>
		internal protected virtual void MeasureCommand(MeasureCommandEventArgs args)
		{
			// nothing to measure
		}
		/// <summary>
		/// Updates the arrange layouts of all NControlHostCommands.
		/// </summary>
		protected virtual void UpdateControlHosts()
		{
			ArrayList controlHosts = CommandItems.GetCommands(CommandKind.ControlHost, true);

			if(controlHosts.Count == 0)
				return;

			int count = controlHosts.Count;

			for(int i = 0; i < count; i++)
			{
				NControlHostCommand comm = controlHosts[i] as NControlHostCommand;

				if(!comm.m_Properties.m_bVisible || comm.m_Control == null)
					continue;

				// At design time, hosted controls set to Hide keep their full requested size so
				// they stay visible in the designer.
				if(base.DesignMode && comm.ExceedBehavior == ExceedBoundsLogic.Hide)
				{
					comm.m_Control.Width = comm.WidthValue;
					comm.m_Control.Height = comm.HeightValue;
				}
				else if(comm.ExceedBehavior == ExceedBoundsLogic.ExceedBounds)
				{
					comm.m_Control.Width = comm.WidthValue;
					comm.m_Control.Height = comm.HeightValue;

					// we must show it!!!
					comm.SetVisibility(comm.m_Properties.m_bVisible);
					comm.m_State.m_Actual = true;
					comm.SuppressLayout = false;
				}
				else
				{
					switch(CurrentLayout)
					{
						case CommandLayout.VerticalSingleColumn:
						case CommandLayout.VerticalWrapping:
							switch(comm.ExceedBehavior)
							{
								case ExceedBoundsLogic.Hide:
								{
									// In vertical layouts hosts set to Hide are always hidden and
									// dropped from the layout, whatever size they have.
									comm.SetVisibility(false);
									comm.m_State.m_Actual = false;
									comm.m_State.m_Clipped = false;
									break;
								}
								case ExceedBoundsLogic.Resize:
								{
									// get final width
									comm.m_State.m_Rect.Width = Math.Min(AvailableSize.Width - 5, comm.m_State.m_Rect.Width);

									comm.m_State.m_Rect.Height = comm.HeightValue;

									MaxCommandWidth = Math.Max(MaxCommandWidth, comm.m_State.m_Rect.Width);

									comm.m_Control.Size = comm.m_State.m_Rect.Size;
									break;
								}
							}

							comm.SuppressLayout = true;
							break;

						case CommandLayout.HorizontalSingleRow:
						case CommandLayout.HorizontalWrapping:
						case CommandLayout.VerticalMaxWidth:
							switch(comm.ExceedBehavior)
							{
								case ExceedBoundsLogic.Hide:
								{
									comm.SetVisibility(comm.m_Properties.m_bVisible);
									comm.m_State.m_Actual = true;
									break;
								}
								case ExceedBoundsLogic.Resize:
								{
									// get final width
									comm.m_State.m_Rect.Width = comm.WidthValue;

									// In horizontal layouts the height is capped the same way,
									// available height minus 5, and the width is taken from
									// WidthValue.
									comm.m_State.m_Rect.Height = Math.Min(AvailableSize.Height - 5, comm.m_State.m_Rect.Height);

									MaxCommandHeight = Math.Max(MaxCommandHeight, comm.m_State.m_Rect.Height);

									comm.m_Control.Size = comm.m_State.m_Rect.Size;
									break;
								}
							}
							comm.SuppressLayout = false;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Draws a given command.
		/// </summary>
		/// <param name="comm">The command to draw.</param>
		/// <param name="g">Graphics to use.</param>
		protected virtual void DrawCommand(NCommand comm, Graphics g)
		{
			m_Renderer.DrawCommand(comm, g);
		}
		/// <summary>
		/// Sets the command state.
		/// </summary>
		/// <param name="comm">The commands to set the state to.</param>
		/// <param name="state">The state.</param>
		internal protected virtual void SetCommandState(NCommand comm, CommandState state)
		{
			// Setting a state the command already has does nothing, which avoids repeated select
			// and deselect callbacks and needless repaints.
			if(comm.m_State.m_State == state)return;

			switch(state)
			{
				case CommandState.Hovered:
				{
					// if we can't select this command get away
					if(!comm.m_Properties.m_CanSelect) return;
					// The timer interval is reloaded from the defaults on each hover, so any
					// change to the default popup delay applies from the next hover.
					m_Timer.Interval = NUIManager.m_Defaults.m_PopupDelay;
					SetHovered(comm);
					if(comm is NControlHostCommand)
					{
						((NControlHostCommand)comm).OnSelect();
					}
					break;
				}
				case CommandState.Pushed:
				{
					SetPushed(comm);
					break;
				}
				case CommandState.Default:
				{
					// The hovered state is captured before SetDefault overwrites it, because
					// OnDeselect should run only for a command that really was hovered.
					bool bWasHovered = comm.m_State.m_State == CommandState.Hovered;
					SetDefault(comm);
					if(bWasHovered)comm.OnDeselect();
					break;
				}
				case CommandState.DroppedDown:
				{
					SetDropped(comm);
					break;
				}
			}

			// The rectangle's child controls are invalidated as well only for control-host
			// commands that report ShouldMeasure. Other commands repaint just their own area.
			bool refresh = false;
			if(comm.commandKind == CommandKind.ControlHost)
				refresh = ((NControlHostCommand)comm).ShouldMeasure;
			Invalidate(comm.m_State.m_Rect, refresh);
		}
		/// <summary>
		/// Sets the command size to the control.
		/// </summary>
		internal protected virtual void SetSize()
		{
			// nothing to do
		}
		/// <summary>
		/// Sets the layout of the command parent.
		/// </summary>
		/// <param name="layout">The layout of the command parent.</param>
		/// <param name="update">Indicates whether to update the command parent.</param>
		internal protected virtual void SetLayout(CommandLayout layout, bool update)
		{
			CurrentLayout = layout;

			if(update)
				UpdateCommands(true, true);
		}

		/// <summary>
		/// Must be called after InitDefault, but provides additional capabilities.
		/// </summary>
		protected virtual void PreInit()
		{
			this.IsPreInitialized = true;
		}
		/// <summary>
		/// Gets the minimum size of the commmand parent.
		/// </summary>
		/// <returns></returns>
		internal protected virtual Size GetMinSize()
		{
			return MinimumCommandSize;
		}
		/// <summary>
		/// Called when the command parent is shown for the first time.
		/// </summary>
		protected virtual void OnLoad()
		{	
			UpdateCommands(true, true);
		}
		/// <summary>
		/// Queries whether a given type of command is supported by the command parent.
		/// </summary>
		/// <param name="meaning">The command meaning to query for.</param>
		/// <returns>
		/// True if the command meaning is supported false otherwise.
		/// </returns>
		protected virtual bool GetCommandSupported(CommandKind meaning)
		{
			return true;
		}

		/// <summary>
		/// Performs the complete disposal of the command parent.
		/// </summary>
		protected virtual void PerformDispose()
		{
			IsDisposing = true;

			// empty the controls to prevent exceptions on diposing
			int count = this.Controls.Count - 1;

			for(int i = count; i >= 0; i--)
				this.Controls.RemoveAt(i);

			// if we own the command collection - dispose it
			if(OwnsCommands)
				CommandItems.Dispose();

			// release the renderer 
			if(m_Renderer != null)
				m_Renderer.Dispose();

			// release the timer
			if(m_Timer != null)
				m_Timer.Dispose();

			// release the key tool
			if(KeyboardTool != null)
				KeyboardTool.Dispose();
		}

		/// <summary>
		/// Creates a new renderer and returns it.
		/// </summary>
		protected virtual NCommandRenderer CreateRendererCore()
		{
			return new NCommandRenderer(this);
		}
		/// <summary>
		/// Creates the mouse behavior tool.
		/// </summary>
		protected virtual void CreateMouseToolCore()
		{
			MouseTool = new CommandMouseTool(this);
		}
		/// <summary>
		/// Creates and returns a new command collection.
		/// </summary>
		/// <returns>
		/// The newly created command collection .
		/// </returns>
		protected virtual NCommandCollection CreateCommandsCore()
		{
			// The collection is created only after PreInit has run. Before that, null is returned.
			if(!IsPreInitialized)
				return null;

			return new NCommandCollection(this);
		}
		/// <summary>
		/// Creates the drag drop behaivor tool.
		/// </summary>
		internal virtual void CreateDragDropTool()
		{
			DragDropTool = new NDragDropTool(this);
		}

		/// <summary>
		/// Creates the drag drop handler.
		/// </summary>
		internal virtual void CreateDragDropHandler()
		{
			DragDropHandler = new CommandDragDropHandler(this);	
		}

		/// <summary>
		/// Initializes the child controls of the command parent.
		/// </summary>
		internal virtual void InitializeControls()
		{
		}

		/// <summary>
		/// Creates the layout manager.
		/// </summary>
		internal virtual void CreateLayoutManager()
		{
			m_Layout = new CommandLayoutManager(this);
		}
		/// <summary>
		/// Raises the CommandClick event.
		/// </summary>
		internal protected virtual void OnCommandClick(CommandEventArgs args)
		{
			CommandEventHandler handler = Events[s_CommandClickEvent] as CommandEventHandler;
			if(handler != null)
				handler(this, args);
		}
		/// <summary>
		/// Raises the CommandPopup event.
		/// </summary>
		internal protected virtual void OnCommandPopup(CommandEventArgs args)
		{
			CommandEventHandler handler = Events[s_CommandPopupEvent] as CommandEventHandler;
			if(handler != null)
				handler(this, args);
		}
		/// <summary>
		/// Releases the resources used by the command parent.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
				PerformDispose();

			base.Dispose(disposing);
		}
        /// <summary>
        ///  Sets the size of the control to the specified size and location.
        /// </summary>
        /// <param name="x">The new Left property value of the control. </param>
        /// <param name="y">The new Top property value of the control. </param>
        /// <param name="width">The new Width property value of the control. </param>
        /// <param name="height">The new Height property value of the control. </param>
        /// <param name="specified">A bitwise combination of the BoundsSpecified values.</param>
        ///<filterpriority>2</filterpriority> 
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Bounds are never smaller than GetMinSize, which here is the minimum command size,
			// e.g. 20 by 20 by default.
			Size minSize = GetMinSize();
			width = Math.Max(width, minSize.Width);
			height = Math.Max(height, minSize.Height);
			base.SetBoundsCore(x, y, width, height, specified);
		}
		/// <summary>
		/// Paints the border, the visible commands, the gripper and the drag mark.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r;
			Rectangle clip = e.ClipRectangle;
			Graphics g = e.Graphics;

			if(BorderEnabled)
				m_Renderer.DrawParentBorder(g);

			NCommand comm;
			int count = CommandItems.Count;

			for(int i = 0; i < count; i++)
			{
				comm = CommandItems[i];

				if(!comm.m_State.Visible)
					continue;

				r = comm.m_State.m_Rect;
				// The hit rectangle is grown by 1 pixel, or by 5 for a selected command, so
				// painting also covers the selection frame drawn outside the command.
				// InvalidateCommand inflates selected commands by 6 for the same reason.
				r.Inflate(1, 1);

				if(comm.m_Properties.m_bSelected)
					r.Inflate(4, 4);

				if(!r.IntersectsWith(clip))
					continue;

				// The paint dispatch uses the same rules as measuring, so a command is painted by
				// whoever measured it.
				if((comm.commandKind & CommandKind.Default) == 0)
					comm.OnPaint(g);
				else if(HasSite)
					DrawCommand(comm, g);
				else if(comm.ownsPaint)
					comm.OnPaint(g);
				else
					DrawCommand(comm, g);
			}

			r = m_Renderer.GetGripperRect();
			if(r.IntersectsWith(clip) && ShowGripper)
				m_Renderer.DrawGripper(g, r);

			// The drag mark is painted only when the manager allows drag and drop, and the drag
			// tool must then exist.
			if(!NCommandBarsManager.m_AllowDragDrop)
				return;

			if(clip.IntersectsWith(DragDropTool.DragMarkRect))
				m_Renderer.DrawDragMark(g, DragDropTool.DragMarkRect);
		}
		/// <summary>
		/// Paints the background and the caption.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// Only the ControlSpecific mode lets the renderer paint the background. Every other
			// mode, including Transparent, uses the standard Control painting.
			if(BackgroundMode != BackgroundType.ControlSpecific)
				base.OnPaintBackground(e);
			else
				m_Renderer.DrawParentBackground(g);

			if(ShowCaption)
				m_Renderer.DrawCaption(g);
		}
		/// <summary>
		/// Applies the palette to an added child control.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			UpdateChildControl(e.Control);
		}
		/// <summary>
		/// Forwards the mouse move to the mouse tool.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(!MouseTool.CanHandleMouse())
			{
				base.OnMouseMove(e);
				return;
			}

			MouseTool.OnMouseMove(e);
			base.OnMouseMove(e);
		}
		/// <summary>
		/// Clicks the command released by the left mouse button.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
			{
				base.OnMouseUp(e);
				return;
			}

			// A left release that ends a pending drag is not treated as a click.
			if(MouseTool.IsDragPending())
			{
				base.OnMouseUp(e);
				return;
			}

			NCommand comm = MouseTool.OnMouseUp(e);
			if(comm != null)
				comm.PerformClick();

			base.OnMouseUp(e);
		}
		/// <summary>
		/// Removes the tooltip and clears the hovered command.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			MouseTool.LastHovered = null;
			Tooltip.RemoveTooltip();

			if(!MouseTool.CanHandleMouse())
			{
				base.OnMouseLeave(e);
				return;
			}

			// With KeepHoverWhenClosed set, the hover survives the mouse leaving while no menu is
			// open. It is cleared only when a command is dropped down.
			if(KeepHoverWhenClosed)
			{
				NCommand dropped = CommandItems[CommandState.DroppedDown];
				if(dropped == null)
				{
					base.OnMouseLeave(e);
					return;
				}
			}

			NCommand hovered = CommandItems[CommandState.Hovered];
			if(hovered != null)
				ClearHovered(hovered);

			base.OnMouseLeave(e);
		}
		/// <summary>
		/// Updates the commands when the font changes.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			if(IsLoaded)
				UpdateCommands(true, true);
		}
		protected override void OnDragEnter(DragEventArgs e)
		{
			LastDropEffect = DragDropEffects.None;
			DragDropTool.OnDragEnter(e);
			base.OnDragEnter(e);
		}
		protected override void OnDragOver(DragEventArgs e)
		{
			DragDropTool.OnDragOver(e);
			base.OnDragOver(e);
		}
		protected override void OnDragDrop(DragEventArgs e)
		{
			LastDropEffect = e.Effect;
			DragDropTool.OnDragDrop(e);
			Cursor.Current = Cursors.Default;
			base.OnDragDrop(e);
		}
		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
		{
			if(e.Action == DragAction.Cancel)
				DragCancelled = true;

			base.OnQueryContinueDrag(e);
		}
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
			DragDropTool.OnDragLeave();
		}
		/// <summary>
		/// Calls OnLoad when the control is first shown.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			// While disposing, all messages go straight to the base class so OnLoad cannot run on
			// a control whose resources are being released.
			if(IsDisposing)
			{
				base.WndProc(ref m);
				return;
			}

			// WM_SHOWWINDOW with a wParam of 1 means the window is being shown. OnLoad runs on
			// every such show, and IsLoaded is set after the first one, so font changes re-measure
			// only once the control has been shown.
			if(m.Msg == WM_SHOWWINDOW)
			{
				if(m.WParam.ToInt32() == 1)
				{
					OnLoad();
					IsLoaded = true;
				}
			}

			base.WndProc(ref m);
		}
		/// <summary>
		/// Sets the command as hovered.
		/// </summary>
		/// <param name="comm">The command to set hover state to.</param>
		protected virtual void SetHovered(NCommand comm)
		{
			//  clear the last hovered command if there is such one
			NCommand hovered = CommandItems[CommandState.Hovered];
			if(hovered != null && hovered != comm)
			{
				ClearHovered(hovered);
			}

			// if it's disabled or not visibal do not select!!!
			if(!comm.m_Properties.m_CanSelect) 
				return;

			INHookProvider hp = null;

			if(this is INHookProvider)
				hp = (INHookProvider)this;

			// Outside a modal loop, or when this control is not a hook provider, hovering only
			// highlights the command and never drops it down.
			if(hp == null || !hp.LoopEntered)
			{
				comm.m_State.m_State = CommandState.Hovered;
				comm.OnSelect();
				return;
			}

			NCommand dropped = CommandItems[CommandState.DroppedDown];

			// With the delay enabled, restarting the timer pushes the drop-down back by a full
			// popup delay after each new hover. OnTimer then decides whether to drop down or
			// close.
			if(DropDownDelayEnabled)
			{
				// stop the popup timer and start it - this way the drop-down will be shown after its interval
				m_Timer.Stop();
				m_Timer.Start();

				comm.m_State.m_State = CommandState.Hovered;
				comm.OnSelect();
				return;
			}
			// the command is a drop we must expand it
			Point mouse = this.PointToClient(System.Windows.Forms.Control.MousePosition);

			// Without the delay, a command whose drop-down area is under the mouse expands at
			// once. Otherwise any other expanded command is closed, and the hovered command only
			// highlights.
			if(comm.IsDropDownAt(mouse, false))
				SetCommandState(comm, CommandState.DroppedDown);
			else
			{
				// since it's not mouse in the arrow or the menu - hide the expanded command
				if(dropped != comm)
				{
					ClearDropped(dropped);
				}

				comm.m_State.m_State = CommandState.Hovered;
				comm.OnSelect();
			}
		}
		/// <summary>
		/// Sets the specified command as pushed.
		/// </summary>
		/// <param name="comm">The command to push.</param>
		protected virtual void SetPushed(NCommand comm)
		{
			// get the dropped command
			NCommand dropped = CommandItems[CommandState.DroppedDown];

			// if there is a visible dropped command we must unexpand it
			if(dropped != null)
				ClearDropped(dropped);


			// mark it as captured
			comm.m_State.m_Capture = true;
			// set it as pressed
			comm.m_State.m_State   = CommandState.Pushed;

		}
		/// <summary>
		/// Sets the command as dropped.
		/// </summary>
		/// <param name="comm">The command to set the command to as dropped.</param>
		protected virtual void SetDropped(NCommand comm)
		{
			// get the dropdown command
			NCommand dropped = CommandItems[CommandState.DroppedDown];

			// if there is a visible dropped command we must unexpand it
			if(dropped != null)
				ClearDropped(dropped);

			// set the new state
			comm.m_State.m_State = CommandState.DroppedDown;

			// invalidate the command rectangle
			bool refreshControlHost = false;
			if(comm.commandKind == CommandKind.ControlHost)
				refreshControlHost = ((NControlHostCommand)comm).ShouldMeasure;

			Invalidate(comm.m_State.m_Rect, refreshControlHost);

			// show the command menu
			comm.ShowMenu(dropped == null);
		}
		/// <summary>
		/// Sets the command as default.
		/// </summary>
		/// <param name="comm">The command to set as default.</param>
		protected virtual void SetDefault(NCommand comm)
		{
			// if the comm is dropped - clear it
			if(comm.m_State.m_State == CommandState.DroppedDown)
				ClearDropped(comm);
			else if(comm.m_State.m_State == CommandState.Hovered)
				ClearHovered(comm);

			comm.m_State.m_State = CommandState.Default;

			bool refresh = false;
			if(comm.commandKind == CommandKind.ControlHost)
				refresh = ((NControlHostCommand)comm).ShouldMeasure;

			Invalidate(comm.m_State.m_Rect, refresh);
		}
		/// <summary>
		/// Called when a children control is added.
		/// </summary>
		/// <param name="c"></param>
		protected virtual void UpdateChildControl(Control c)
		{
			NUIManager.ApplyPalette(c, m_Renderer.m_Palette, false);
		}
		/// <summary>
		/// Called when the command parent is restored from a saved state.
		/// </summary>
		protected virtual void UpdateAfterReset()
		{
		}

		/// <summary>
		/// Gets the arrow rectangle for a given command.
		/// </summary>
		/// <param name="comm">The command for which to return its arrow rectangle</param>
		/// <returns>
		/// The arrow rectangle.
		/// </returns>
		internal protected virtual Rectangle GetArrowRect(NCommand comm)
		{
			return Rectangle.Empty;
		}
		/// <summary>
		/// Clears the hovered state of a given command
		/// </summary>
		/// <param name="comm">The command of which to clear the hovered state.</param>
		internal protected virtual void ClearHovered(NCommand comm)
		{
			comm.m_State.m_State = CommandState.Default;
			bool refresh = false;

			if(comm is NControlHostCommand)
			{
				((NControlHostCommand)comm).OnDeselect();
				refresh = ((NControlHostCommand)comm).ShouldMeasure;
			}

			Invalidate(comm.m_State.m_Rect, refresh);
		}

		/// <summary>
		/// Clears the dropped state of a given command
		/// </summary>
		/// <param name="comm">The command to clear; if null the currently dropped command is cleared.</param>
		internal protected virtual void ClearDropped(NCommand comm)
		{
			// Passing null clears whichever command is currently dropped. A command with no menu
			// is left in its state and nothing is done.
			if(comm == null)
				comm = CommandItems[CommandState.DroppedDown];

			if(comm == null) 
				return;

			if(comm.m_Menu == null) 
				return;

			comm.m_State.m_State = CommandState.Default;

			comm.CloseMenu();

			// Closing a menu also cancels any drop the mouse tool had pending.
			MouseTool.HasPendingDrop = false;

			Invalidate(comm.m_State.m_Rect, true);
		}

		/// <summary>
		/// Gets the form that owns the command parent.
		/// </summary>
		internal Form GetForm()
		{
			// When a manager with a host control exists, its form is used. Otherwise the chain of
			// owner forms is followed to the top-level owner.
			if(CommandBarsManager != null && CommandBarsManager.HostControl != null)
				return ((Control)CommandBarsManager.HostControl).FindForm();

			Form form = FindForm();
			if(form == null)
				return null;

			while(form.Owner != null)
				form = form.Owner;

			return form;
		}
		/// <summary>
		/// Releases the capture of the captured command.
		/// </summary>
		internal void ClearCapture()
		{
			NCommand comm = CommandItems.GetCapture();
			if(comm != null)
				comm.m_State.m_Capture = false;
		}
		/// <summary>
		/// Raises the MouseLeave handling of the command parent.
		/// </summary>
		internal void RaiseMouseLeave()
		{
			OnMouseLeave(EventArgs.Empty);
		}
		/// <summary>
		/// Applies the current style to all normal commands with default style.
		/// </summary>
		internal void ApplyDefaultStyles()
		{
			int count = CommandItems.Count;
			NCommand comm;

			for(int i = 0; i < count; i++)
			{
				comm = CommandItems[i];
				if(comm.commandKind == CommandKind.Normal && comm.m_Properties.m_Style == CommandStyle.Default)
					ApplyStyle(comm);
			}
		}
		/// <summary>
		/// Gets a service from the top level parent or from this control.
		/// </summary>
		internal object GetServiceInternal(Type type)
		{
			// Services come from the top-level parent when there is one, so nested parents share
			// its design-time services.
			NCommandParent topLevel = TopLevelParent;
			if(topLevel != null)
				return topLevel.GetService(type);

			return this.GetService(type);
		}
		/// <summary>
		/// Gets whether the control is in design mode.
		/// </summary>
		internal virtual bool IsDesignMode
		{
			get
			{
				return base.DesignMode;
			}
		}
		/// <summary>
		/// Gets whether this control or its top level parent is in design mode.
		/// </summary>
		internal bool IsInDesignContext
		{
			get
			{
				if(base.DesignMode)
					return true;

				NCommandParent topLevel = TopLevelParent;
				if(topLevel == null)
					return false;

				return topLevel.IsDesignMode;
			}
		}
		/// <summary>
		/// Called after a command is inserted.
		/// </summary>
		protected virtual void OnAfterInsertCommand(object sender, EventArgs e)
		{
			if(IsDisposing || SuspendCount != 0)
				return;

			NCommand comm = sender as NCommand;

			// An unsupported command kind is removed again right after insertion, with a message
			// shown to the user.
			if(!GetCommandSupported(comm.commandKind))
			{
				MessageBox.Show("This command parent does not supports the \"" + comm.commandKind + "\" command type");
				CommandItems.Remove(comm);
				return;
			}

			ApplyStyle(comm);
			UpdateCommands(true, true);
		}
		/// <summary>
		/// Called after a command is removed.
		/// </summary>
		protected virtual void OnAfterRemoveCommand(object sender, EventArgs e)
		{
			if(IsDisposing || SuspendCount != 0)
				return;

			UpdateCommands(true, true);
		}
		/// <summary>
		/// Drops down the hovered command when the popup delay elapses.
		/// </summary>
		protected virtual void OnTimer(object sender, EventArgs e)
		{
			if(IsDisposing)
				return;

			// When the timer fires with no hovered command, it stops so it does not keep ticking.
			NCommand hovered = CommandItems[CommandState.Hovered];
			if(hovered == null)
			{
				m_Timer.Stop();
				return;
			}

			Point mouse = PointToClient(Control.MousePosition);
			// The hovered command drops down only if the mouse is still over its drop-down area
			// when the delay elapses. If not, any open menu is closed.
			if(hovered.IsDropDownAt(mouse, false))
			{
				SetCommandState(hovered, CommandState.DroppedDown);
				return;
			}

			NCommand dropped = CommandItems[CommandState.DroppedDown];
			if(dropped != null)
				ClearDropped(dropped);

			m_Timer.Stop();
		}
		#endregion

		#region Private Methods

		private ArrayList GetCommandsInternal(NCommand parent, bool visibleOnly)
		{
			ArrayList list = new ArrayList();

			if(parent.childCommands.Count == 0)
				return list;

			NCommand comm;
			int count = parent.childCommands.Count;

			CommandKind currentCategory = CommandKind.Default;

			for(int i = 0; i < count; i++)
			{
				comm = parent.childCommands[i];

				if((comm.commandKind & currentCategory) != 0)
				{
					if(!visibleOnly || (comm.m_State.Visible && comm.m_Parent != null))
					{
						list.Add(comm);

						if(comm.childCommands.Count != 0)
						{
							if(!visibleOnly || comm.m_State.m_State == CommandState.DroppedDown)
								list.AddRange(GetCommandsInternal(comm, visibleOnly));
						}
					}
				}
			}

			return list;
		}

		private NCommand ProcessShortcutInternal(KeyEventArgs e, NCommand parent)
		{
			int count = parent.childCommands.Count;

			for(int i = 0; i < count; i++)
			{
				NCommand comm = parent.childCommands[i];

				// The search is depth first: a command's own shortcut is compared before its
				// children are searched.
				if(comm.m_Properties.m_Shortcut.m_Key == e.KeyCode &&
				   comm.m_Properties.m_Shortcut.m_Modifiers == e.Modifiers)
					return comm;

				if(comm.childCommands.Count != 0)
				{
					NCommand comm2 = ProcessShortcutInternal(e, comm);
					if(comm2 != null)
						return comm2;
				}
			}

			return null;
		}
		#endregion
	}
	#endregion NCommandParent
}
