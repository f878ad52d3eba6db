using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
/// <summary>
/// Holds the properties of a command.
/// </summary>
[System.ComponentModel.TypeConverter(typeof(ExpandableObjectConverter))]
[System.Serializable]
public partial class NCommandProperties : ICloneable, INImageListProvider, IDisposable, INPaletteProvider
{
	/// <summary>
	/// Creates a new NCommandProperties instance.
	/// </summary>
	public NCommandProperties()
	{
		m_sText = "";
		m_TooltipText = null;
		m_ImageIndex = -1;
		m_SelectedImageIndex = -1;
		m_PressedImageIndex = -1;
		m_ID = -1; 
		m_Style = CommandStyle.Default;
		m_ShowArrowStyle = ShowArrowStyle.Default;
		m_DropDownBehaviour = DropDownBehaviour.Default;
		m_Tag = null;
		m_ImageList = null;				 
		m_ImageInfo = new NDrawImageInfo();
		m_MenuCenteredText = false;
		m_FadeImage = false;
		m_ImageShadow = false;
		m_BeginGroup = false;
		m_CloseMenuOnClick = true; 		   
		m_ExtraFlag = false;
		m_ImageListAssigned = false; 
		m_Designable = true;
		m_TooltipImage = true; 
		m_TooltipShortcut = true;
		m_TooltipHeading = true;
		m_Shortcut = new NShortcut(0,0);
		m_MenuOptions = new NMenuOptions(this);
		m_EventPermissions = new NCommandEventPermissions();

		m_Disposed = false;
		m_EventHandlers = new EventHandlerList();
		m_MenuWindowType = null;
		m_Selectable = true;
		m_bVisible = true;

		m_Glyphs = CommonGlyphs.None;
	}
	/// <summary>
	/// Internal constructor for properties owned by a command; that command is refreshed and asked
	/// to approve changes.
	/// </summary>
	internal NCommandProperties(NCommand comm) : this()
	{
		m_Command = comm;
	}

	static NCommandProperties()
	{
		EVENT_PROPERTY_CHANGING = new object();
		EVENT_PROPERTY_CHANGED = new object();
	}

	/// <summary>
	/// NCommandProperties.Finalize
	/// </summary>
	~NCommandProperties()
	{
		Dispose(false);
	}

	#region ICloneable Members
	/// <summary>
	/// ICloneable.Clone implementation. 
	/// </summary>
	/// <returns>The cloned object.</returns>
	public object Clone()
	{
		// The clone has no owning command, so changes made to it are never vetoed by a container.
		NCommandProperties commandProperties = new NCommandProperties();
		commandProperties.Copy(this);

		return commandProperties;
	}
	#endregion


	#region IDisposable Members
	/// <summary>
	/// Releases the unmanaged resources and disposes of the managed resources used by the command properties.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
	/// <summary>
	/// Called by Dispose and Finalize actual disposal method.
	/// </summary>
	/// <param name="disposing">If true the method has been called directly or indirectly by a user's code. If false the method was called from the finalizer.</param>
	protected void Dispose( bool disposing )
	{
		// Guard against double dispose.
		if (m_Disposed)
			return;

		// Set the flag that we've been disposed.
		m_Disposed = true;

		// If we are running user-code then clean up all managed resources as well.
		if( disposing )
		{         
			// Dispose event handler list
			if(m_EventHandlers != null)
				m_EventHandlers.Dispose();

			// Call a virtual dispose method that can be overriden by derived classes to perform
			// custom disposal of managed / unmanaged objects.
			this.PerformDispose();
		}
	}

	/// <summary>
	/// Called by the Dispose method, overriden by classes that once performing 
	/// custom dispose operations should call the base method.
	/// </summary>
	protected virtual void PerformDispose()
	{
		// Nothing done by default.
	}
	#endregion


	#region INPaletteProvider Members
	/// <summary>
	/// This inherited property is not used.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
	public NPalette Palette
	{
		get
		{ 
			if(m_Command != null)
				return m_Command.Palette;
			return null;
		}
		set
		{   
		}
	}
	/// <summary>
	/// This inherited property is not used.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [EditorBrowsable(EditorBrowsableState.Never)]
	public PaletteInheritance PaletteInheritance
	{
		get
		{
			return PaletteInheritance.All;
		}
		set
		{
		}
	}
	/// <summary>
	/// This inherited method is not used.
	/// </summary>
	/// <param name="palette">System palette.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public void ApplyPalette(NPalette palette)
	{		   
	}
	#endregion

	/// <summary>
	/// Occurs when a property had been changed or modified.
	/// </summary>
    [Browsable(false)]
	public event CommandPropertyChangedEventHandler PropertyChanged
	{
		add    { m_EventHandlers.AddHandler(EVENT_PROPERTY_CHANGED, value);   }
		remove { m_EventHandlers.RemoveHandler(EVENT_PROPERTY_CHANGED, value);}
	}
	/// <summary>
	/// Occurs when property value is about to change
	/// </summary>
    [Browsable(false)]
	public event CommandPropertyChangingEventHandler PropertyChanging
	{
		add    { m_EventHandlers.AddHandler(EVENT_PROPERTY_CHANGING, value);   }
		remove { m_EventHandlers.RemoveHandler(EVENT_PROPERTY_CHANGING, value);}
	}

	/// <summary>
	/// Copies all the properties from one instance to another
	/// </summary>
	/// <param name="props"></param>
	public void Copy(NCommandProperties props)
	{ 
		// copy all value type attributes
		NUISystem.CopyFields(props, this);
		
		// Copy the image info and menu options into the instances this object already owns rather
		// than sharing the source's, so later edits to one object never reach the other.
		m_ImageInfo.Copy(props.m_ImageInfo);

		// The image list is copied by reference, but m_ImageListAssigned is non-serialized and is
		// not set here, so a copy may report that its list should not be serialized.
		m_ImageList = props.ImageList;
		m_Tag = props.m_Tag;

		m_MenuOptions.Copy(props.m_MenuOptions);
		m_EventPermissions.Copy(props.m_EventPermissions);
 
		// Copy the shortcut's modifiers and key into this object's own shortcut instead of taking
		// the source's instance.
		m_Shortcut.m_Modifiers = props.m_Shortcut.m_Modifiers;
		m_Shortcut.m_Key       = props.m_Shortcut.m_Key;

	}
	/// <summary>
	/// Returns a string representation of the instance
	/// </summary>
	/// <returns></returns>
	public override string ToString()
	{
		return "Command Properties";
	}

	#region Property Event Firing
	/// <summary>
	/// Returns true when the change must be cancelled. Handlers of PropertyChanging get the first
	/// say; if none cancel, the parent container can still reject the change. A command with no
	/// parent never rejects.
	/// </summary>
	protected internal virtual bool OnPropertyChanging(CommandPropertyChangingEventArgs e)
	{   
		CommandPropertyChangingEventHandler eh = (CommandPropertyChangingEventHandler)m_EventHandlers[EVENT_PROPERTY_CHANGING];
		if(eh != null)
		{
			eh(this, e);
			if(e.Cancel)
				return true;
		}

		if( m_Command == null || 
			m_Command.m_Parent == null)
			return false;

		// The parent reports whether it accepts the change, so its answer is negated to mean
		// "cancel".
		return !m_Command.m_Parent.CanAcceptPropertyChange(e.PropertyName, e.NewValue);
	}
	/// <summary>
	/// Runs after the field is written: the parent is refreshed first, then handlers see the new
	/// value together with the old one passed in the event args.
	/// </summary>
	protected internal virtual void OnPropertyChanged(CommandPropertyChangedEventArgs e)
	{
		if(m_Command != null)
			m_Command.RefreshParent(true, RefreshScope.Total);

		// fire change event
		CommandPropertyChangedEventHandler eh = (CommandPropertyChangedEventHandler)m_EventHandlers[EVENT_PROPERTY_CHANGED];
		if(eh != null)
			eh(this, e);							   
	}
	#endregion

	#region Properties
	
	/// <summary>
	/// Gets or sets the text associated with the command.
	/// </summary>
	[DefaultValue("")]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the text associated with the command.")]
	[NRunTimeBrowsable(true)]
	public string Text
	{
		get
		{
			return m_sText;
		}
		// Every vetoable setter follows the same order: an equal value returns early without
		// raising events, then PropertyChanging may veto, then the old value is kept, then the
		// field is written, then PropertyChanged is raised. Writing the field before the veto
		// would leave a rejected value in place.
		set
		{
			if(m_sText == value)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Text", value, m_Command)))
				return;
			string old = m_sText;
			m_sText = value;
			OnPropertyChanged(new CommandPropertyChangedEventArgs("Text", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets the tooltip text to be displayed when the command is selected.
	/// </summary>
	[DefaultValue(null)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the tooltip text to be displayed when the command is selected.")]
	[NRunTimeBrowsable(true)]
	public string TooltipText
	{
		get
		{
			return m_TooltipText;
		}
		set
		{
			if(m_TooltipText == value)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("TooltipText", value, m_Command)))
				return;
			string old = m_TooltipText;
			m_TooltipText = value;
			OnPropertyChanged(new CommandPropertyChangedEventArgs("TooltipText", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets the image index from the assigned image list.
	/// </summary>
	[DefaultValue(-1)]
	[Category("Nevron.CommandProperties")]
	[Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))]
	[Description("Gets or sets the image index from the assigned image list.")]
	[NRunTimeBrowsable(true)]
	public int ImageIndex
	{
		get
		{
			return m_ImageIndex;
		}
		set
		{
			if(m_ImageIndex == value)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("ImageIndex", value, m_Command)))
				return;
			int old = m_ImageIndex;

			m_ImageIndex = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("ImageIndex", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets the image index to use when the command is hovered(selected).
	/// </summary>
	[DefaultValue(-1)]
	[Category("Nevron.CommandProperties")]
	[Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))]
	[Description("Gets or sets the image index to use when the command is hovered(selected).")]
	[NRunTimeBrowsable(true)]
	public int SelectedImageIndex
	{
		get
		{
			return m_SelectedImageIndex;
		}
		set
		{
			if(m_SelectedImageIndex == value)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("SelectedImageIndex", value, m_Command)))
				return;
			int old = m_SelectedImageIndex;

			m_SelectedImageIndex = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("SelectedImageIndex", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets the image index to use when the command is pressed(pushed).
	/// </summary>
	[DefaultValue(-1)]
	[Category("Nevron.CommandProperties")]
	[Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))]
	[Description("Gets or sets the image index to use when the command is pressed(pushed).")]
	[NRunTimeBrowsable(true)]
	public int PressedImageIndex
	{
		get
		{
			return m_PressedImageIndex;
		}
		set
		{
			if(m_PressedImageIndex == value)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("PressedImageIndex", value, m_Command)))
				return;
			int old = m_PressedImageIndex;

			m_PressedImageIndex = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("PressedImageIndex", old, m_Command));
		}
	}

	/// <summary>
	/// Gets or sets the unique identifier of the command.
	/// </summary>
	[DefaultValue(-1)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the unique identifier of the command.")]
    [NDesignOnlyBrowsable(true)]
	public int ID
	{
		get
		{
			return m_ID;
		}
		set
		{
			if(m_ID == value)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("ID", value, m_Command)))
				return;

			int old = m_ID;

			m_ID = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("ID", old, m_Command));
		}
	}

	/// <summary>
	/// Gets or sets an object associated with the command.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object Tag
	{
		get
		{
			return m_Tag;
		}
		set
		{
			if(m_Tag == value)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Tag", value, m_Command)))
				return;

			object old = m_Tag;

			m_Tag = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("Tag", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value whether the command image(if any) will be faded when drawn in default state.
	/// </summary>
	[DefaultValue(false)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value whether the command image(if any) will be faded when drawn in default state.")]
	[NRunTimeBrowsable(true)]
	public bool FadeImage
	{
		get
		{
			return m_FadeImage;
		}
		set
		{
			if(value == m_FadeImage)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("FadeImage", value, m_Command)))
				return;

			bool old = m_FadeImage;

			m_FadeImage = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("FadeImage", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value whether the command image(if any) will have shadow when hovered.
	/// </summary>
	[DefaultValue(false)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value whether the command image(if any) will have shadow when hovered.")]
	[NRunTimeBrowsable(true)]
	public bool ImageShadow
	{
		get
		{
			return m_ImageShadow;
		}
		set
		{
			if(value == m_ImageShadow)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("ImageShadow", value, m_Command)))
				return;

			bool old = m_ImageShadow;

			m_ImageShadow = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("ImageShadow", old, m_Command));
		}
	}

	/// <summary>
	/// Gets or sets a value whether the command will begin a group.
	/// </summary>
	[DefaultValue(false)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value whether the command will begin a group.")]
	[NRunTimeBrowsable(true)]
	public bool BeginGroup
	{
		get
		{
			return m_BeginGroup;
		}
		set
		{
			if(value == m_BeginGroup)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("BeginGroup", value, m_Command)))
				return;

			bool old = m_BeginGroup;

			m_BeginGroup = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("BeginGroup", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value whether the text will be centered if the command is parented by a NMenuWindow.
	/// </summary>
	[DefaultValue(false)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value whether the text will be centered if the command is parented by a NMenuWindow.")]
	[NRunTimeBrowsable(true)]
	public bool MenuCenteredText
	{
		get
		{
			return m_MenuCenteredText;
		}
		set
		{
			if(value == m_MenuCenteredText)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("MenuCenteredText", value, m_Command)))
				return;

			bool old = m_MenuCenteredText;

			m_MenuCenteredText = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("MenuCenteredText", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value whether the command will indicate with arrow that it contains children commands.
	/// </summary>
	[DefaultValue(ShowArrowStyle.Default)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value whether the command will indicate with arrow that it contains children commands.")]
	[NRunTimeBrowsable(true)]
	public ShowArrowStyle ShowArrowStyle
	{
		get
		{
			return m_ShowArrowStyle;
		}
		set
		{
			if(value == m_ShowArrowStyle)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("ShowArrowStyle", value, m_Command)))
				return;

			ShowArrowStyle old = m_ShowArrowStyle;

			m_ShowArrowStyle = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("ShowArrowStyle", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets the drop-down behavior of the command.
	/// </summary>
	[DefaultValue(DropDownBehaviour.Default)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the drop-down behavior of the command.")]
	[NRunTimeBrowsable(true)]
	public DropDownBehaviour DropDownBehaviour
	{
		get
		{
			return m_DropDownBehaviour;
		}
		set
		{
			if(value == m_DropDownBehaviour)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("DropDownBehaviour", value, m_Command)))
				return;

			DropDownBehaviour old = m_DropDownBehaviour;

			m_DropDownBehaviour = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("DropDownBehaviour", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether the command will close its parent menu (if the parent is a menu window) when clicked.
	/// </summary>
	[DefaultValue(true)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value indicating whether the command will close its parent menu (if the parent is a menu window) when clicked.")]
	[NRunTimeBrowsable(true)]
	public bool CloseMenuOnClick
	{
		get
		{
			return m_CloseMenuOnClick;
		}
		set
		{
			if(m_CloseMenuOnClick == value)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("CloseMenuOnClick", value, m_Command)))
				return;

			bool old = CloseMenuOnClick;

			m_CloseMenuOnClick = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("CloseMenuOnClick", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether command's image will be displayed in its tooltip.
	/// </summary>
	[DefaultValue(true)]
	[Description("Gets or sets a value indicating whether command's image will be displayed in its tooltip.")]
	public bool TooltipImage
	{
		// The three tooltip flags are set directly, with no veto and no change events, so the
		// parent is not refreshed when they change.
		get
		{
			return m_TooltipImage;
		}
		set
		{
			m_TooltipImage = value;
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether command's shortcut will be displayed in its tooltip.
	/// </summary>           
	[DefaultValue(true)]
	[Description("Gets or sets a value indicating whether command's shortcut will be displayed in its tooltip.")]
	public bool TooltipShortcut
	{
		get
		{
			return m_TooltipShortcut;
		}
		set
		{
			m_TooltipShortcut = value;
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether command's tooltip will display the text of the command as a heading.
	/// </summary>                                                   
	[DefaultValue(true)]	 
	[Description("Gets or sets a value indicating whether command's tooltip will display the text of the command as a heading.")]
	public bool TooltipHeading
	{
		get
		{
			return m_TooltipHeading;
		}
		set
		{
			m_TooltipHeading = value;
		}
	}
	/// <summary>
	/// Gets or sets the ImageList for the command and its children commands.
	/// </summary>
	[Category("Nevron.Command")]
	[Description("Gets or sets the ImageList for the command and its children commands.")]
	[TypeConverter(typeof(ReferenceConverter))]
    [NDesignOnlyBrowsable(true)]
	public ImageList ImageList
	{
		get
		{
			return m_ImageList;
		}
		set
		{ 
			if( m_ImageList == value) 
				return;  

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("ImageList", value, m_Command)))
				return;

			// The image list counts as assigned only while it is non-null;
			// ShouldSerializeImageList reads this flag so that only an explicitly set list is
			// serialized.
			m_ImageListAssigned = (value != null);

			ImageList old = m_ImageList;
			m_ImageList = value;
			// The command receives the new list before PropertyChanged is raised, so handlers
			// observe the command already using it.
			if(m_Command != null)
				m_Command.SetImageList(value);

			OnPropertyChanged(new CommandPropertyChangedEventArgs("ImageList", old, m_Command));
		}
	}	
	[NObfuscatorVisible(false)]
	private bool ShouldSerializeImageList()
	{
		// A null list is never serialized, whatever the flag says.
		if(m_ImageList == null)
			return false;
		return m_ImageListAssigned;
	}
	/// <summary>
	/// Gets or sets the keyboard shortcut associated with the command.
	/// </summary>
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the keyboard shortcut associated with the command.")]
	public NShortcut Shortcut
	{
		get
		{
			return m_Shortcut;
		}
		set
		{   
			// Equals compares the shortcut by value, so assigning an equal shortcut raises no
			// events.
			if(m_Shortcut.Equals(value))
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Shortcut", value, m_Command)))
				return;

			// Keep a separate copy of the old shortcut for the event args, so the value reported
			// as old does not depend on the instance that is being replaced.
			NShortcut old =  new NShortcut(m_Shortcut.m_Modifiers, m_Shortcut.m_Key);
		
			m_Shortcut = value; 

			 OnPropertyChanged(new CommandPropertyChangedEventArgs("Shortcut", old, m_Command));
		}
	}	
	[NObfuscatorVisible(false)]
	private bool ShouldSerializeShortcut()
	{  
		return !m_Shortcut.IsEmpty();
	}
	/// <summary>
	/// Gets or sets the style of the command.
	/// </summary>
	[DefaultValue(CommandStyle.Default)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the style of the command.")]
	[NRunTimeBrowsable(true)]
	public CommandStyle Style
	{
		get 
		{
			return m_Style;
		}
		set
		{ 
			if(m_Style == value)
				return;

			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Style", value, m_Command)))
				return;

			CommandStyle old = m_Style;
						  
			m_Style = value;   
			
			// Use the parent's default style if the property is set to default
			if(m_Command != null)
			{
				if(value == CommandStyle.Default)
				{
					if(m_Command.m_Parent != null)
						m_Command.m_State.m_CurrStyle = m_Command.m_Parent.DefaultStyle;
				}
				else
					m_Command.m_State.m_CurrStyle = value;
			}

			OnPropertyChanged(new CommandPropertyChangedEventArgs("Style", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value whether this command might be changed at run-time.
	/// </summary>
	[Category("Nevron.CommandProperties")]
	[NRunTimeBrowsable(true)]
	[DefaultValue(true)]
	[Description("Gets or sets a value whether this command might be changed at run-time.")]
	public bool Designable
	{
		get
		{
			return m_Designable;
		}
		set
		{ 
			if(value == m_Designable)
				return; 
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Designable", value, m_Command)))
				return;

			bool old = m_Designable;

			m_Designable = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("Designable", old, m_Command));
		}
	}	
	/// <summary>
	/// Gets or sets a value whether the command is selectable.
	/// </summary>
	[DefaultValue(true)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value whether the command is selectable.")]
	[NRunTimeBrowsable(true)]
	public bool Selectable
	{
		get
		{
			return m_Selectable;
		}
		set
		{
			if(value == m_Selectable)
				return;
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Selectable", value, m_Command)))
				return;

			bool old = m_Selectable;

			m_Selectable = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("Selectable", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets a value indicationg whether the command will be visible.
	/// </summary>                               
	[DefaultValue(true)]
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets a value indicationg whether the command will be visible.")]
	public bool Visible
	{
		get
		{
			return m_bVisible;
		}
		set
		{
			if(m_bVisible == value)
				return; 
			if(OnPropertyChanging(new CommandPropertyChangingEventArgs("Visible", value, m_Command)))
				return;

			bool old = m_bVisible;

			m_bVisible = value;

			OnPropertyChanged(new CommandPropertyChangedEventArgs("Visible", old, m_Command));
		}
	}
	/// <summary>
	/// Gets or sets the menu options used to specify the command's child menu appearance.
	/// </summary>
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the menu options used to specify the command's child menu appearance.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public NMenuOptions MenuOptions
	{
		get
		{
			return m_MenuOptions;
		}
		// The options object is replaced without raising change events.
		set
		{				
			// A null value is rejected because other code reads m_MenuOptions without checking for
			// null.
			if(value == null)
				throw new ArgumentException("You may not set null as MenuOptions.");

			m_MenuOptions = value;
		}
	}
	[NObfuscatorVisible(false)]
	private bool ShouldSerializeMenuOptions()
	{
		// Delegates the decision to NUISystem, so the options are serialized only when that helper
		// says they should be.
		return NUISystem.ShouldSerializeObject(m_MenuOptions);
	}
	/// <summary>
	/// Gets or sets the type of the associated menu window.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	[Browsable(false)]
	public Type MenuWindowType
	{
		get
		{
			return m_MenuWindowType;
		}
		set
		{
		    m_MenuWindowType = value;
		}
	}
	/// <summary>
	/// Gets or sets the image info used to draw command image.
	/// </summary>
	[Category("Nevron.CommandProperties")]
	[Description("Gets or sets the image info used to draw command image.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public NDrawImageInfo ImageInfo
	{
		get
		{
			// Read-only: the image info is changed through its own members and never replaced,
			// which lets Copy update it in place.
			return m_ImageInfo;
		}
	}

	private bool ShouldSerializeImageInfo()
	{
		return NUISystem.ShouldSerializeObject(m_ImageInfo);
	}
	
	#endregion

	#region Member Fields

    /// <summary>
    /// Fields marked NonSerialized hold runtime state or references that are rebuilt after load,
    /// such as the owner command, the tag, the handler list and the image list.
    /// </summary>
    [NonSerialized]
    internal bool m_Disposed;
	
	internal string m_sText;
    internal string m_TooltipText;

	[NonSerialized]
	internal bool m_ImageListAssigned;

	internal bool m_ExtraFlag;

	internal int m_ImageIndex;
	internal int m_SelectedImageIndex;
	internal int m_PressedImageIndex;
		
	internal int m_ID;

	[NonSerialized]
	internal NCommand m_Command;
    
	/// <summary>
	/// Fields marked NNonCloneableField are skipped by CopyFields and copied member by member in
	/// Copy.
	/// </summary>
	[NNonCloneableField]
	internal NMenuOptions m_MenuOptions;
	[NNonCloneableField]
	internal NCommandEventPermissions m_EventPermissions;

	[NonSerialized]
	internal ImageList m_ImageList;

	internal CommandStyle m_Style;
	internal ShowArrowStyle m_ShowArrowStyle;
	internal DropDownBehaviour m_DropDownBehaviour;
	
	[NonSerialized]
	internal object m_Tag;

	[NNonCloneableField]
	internal NShortcut m_Shortcut;

	[NonSerialized]
	internal EventHandlerList m_EventHandlers;
	[NNonCloneableField]
	internal NDrawImageInfo m_ImageInfo;

	internal bool m_FadeImage;
	internal bool m_ImageShadow;
	internal bool m_BeginGroup;
	internal bool m_MenuCenteredText;
	internal bool m_CloseMenuOnClick;
	internal bool m_Designable;
	internal bool m_Selectable;
	internal bool m_bVisible;
	internal bool m_TooltipImage;
	internal bool m_TooltipShortcut;
	internal bool m_TooltipHeading;

	private static readonly object EVENT_PROPERTY_CHANGING;
	private static readonly object EVENT_PROPERTY_CHANGED;

	internal System.Type m_MenuWindowType;

	internal CommonGlyphs m_Glyphs;
	#endregion
}

}
