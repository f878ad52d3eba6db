/*
 * A designer component that creates and owns an NContextMenu2 and exposes its commands, image
 * list, palette and options. It re-raises the inner menu's command clicks as its own CommandClick.
 * Before each show it copies a resolved palette into the inner menu's renderer. Show(owner, point)
 * sets the source control first so palette resolution can use it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Nevron.Utility;
using Nevron.Dom;


namespace Nevron.UI.WinForm.Controls
{
	[
	Designer(typeof(ContextMenuDesigner)),
	ToolboxBitmap(typeof(NContextMenu), "Resources.ToolboxBitmaps.NContextMenu.bmp"),
	LicenseProvider(typeof(NLicenseProvider))
	]
	public class NContextMenu : Component
	{
		#region Constructors and Destructors
		public NContextMenu()
		{
            // The license is checked before the inner menu is created. The menu's click and closed
            // events are then routed to this component's virtual handlers.
            NUIManager.ValidateLicense(this.GetType(), EditionType.Professional);

			m_Menu = new NContextMenu2();
			m_Menu.CommandClick += new CommandEventHandler(this.OnCommandClick);
			m_Menu.Closed += new EventHandler(this.OnMenuClosed);
		}

		public NContextMenu(NCommandBarsManager manager) : this()
		{
			m_Menu.CommandBarsManager = manager;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(m_Menu != null)
					m_Menu.Dispose();
			}
			base.Dispose (disposing);
		}
		#endregion

        #region Events
        [
        Category("Nevron.ContextMenu"),
		Description("Fired when a command hosted by the NContextMenu is clicked.")
        ]
        public event CommandEventHandler CommandClick
        {
            add    { Events.AddHandler(lEvCommandClick, value); }
            remove { Events.RemoveHandler(lEvCommandClick, value); }
        }
        #endregion

		#region Public Methods
        public virtual void Show(Point screenLocation)
		{
            // m_IsShowing is static, so it is shared by every NContextMenu. While any show is in
            // progress, further calls from any instance return without showing. The flag is
            // cleared once the inner Show returns.
            if (m_IsShowing) return;
			m_IsShowing = true;
			// The palette is copied again on every show, so palette changes on the source control
			// or manager take effect the next time the menu opens.
			m_Menu.m_Renderer.m_Palette.Copy(this.GetPalette());
			m_Menu.Show(screenLocation);
			m_IsShowing = false;
		}

        public virtual void Show(object owner, Point screenLocation)
        {
			m_Menu.SourceControl = owner;
            this.Show(screenLocation);
        }
		#endregion

		#region Internal
		internal object GetServiceInternal(Type t)
		{
			return this.GetService(t);
		}

        protected virtual void OnCommandClick(object sender, CommandEventArgs e)
        {
			// Handlers live in the component's event list under a static key. They are called with
			// this component as sender, not the inner menu.
			CommandEventHandler eh = (CommandEventHandler)(Events[lEvCommandClick]);
            if(eh != null)
                eh(this, e);		
        }
		protected virtual void OnMenuClosed(object sender, EventArgs e)
		{
			
		}
        protected virtual NPalette GetPalette()
        {
			// Palette lookup order: a source control that provides a palette, then the commands
			// manager's palette, then the global palette.
			if(m_Menu.SourceControl is INPaletteProvider)
				return ((INPaletteProvider)m_Menu.SourceControl).Palette;
            if(m_Menu.CommandBarsManager != null)
                return m_Menu.CommandBarsManager.m_Palette;
            else
				return NUIManager.m_Palette;                
        }
		#endregion

		#region Properties
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Nevron.ContextMenu"),
		Description("Gets the NCommandCollection for the NContextMenu.")
		]
		public NCommandCollection Commands 
		{
			get
			{
				return m_Menu.CommandItems;
			}
		}

		[
		Category("Nevron.ContextMenu"),
		Description("Gets or sets the ImageList for the NContextMenu."),
		DefaultValue(null)
		]
		public ImageList ImageList 
		{
			get
			{
				return m_Menu.ImageList;
			}
			set
			{
				m_Menu.ImageList = value;
			}
		}

		[
		Category("Nevron.ContextMenu"),
		Description("Gets or sets the NPalette used to render the NContextMenu.")
		]
		public NPalette Palette
		{
			get
			{
				return m_Menu.m_Renderer.m_Palette;
			}
			set
			{
                if(value == null) 
                {
                    throw new ArgumentException("You may not assign null as Palette.");
                }

                // The new palette takes over the current inheritance setting before it replaces
                // the old one, so assigning a palette does not reset PaletteInheritance.
                value.m_Inheritance = m_Menu.m_Renderer.m_Palette.m_Inheritance;
				m_Menu.m_Renderer.m_Palette = value;
			}
		}

		[
		Category("Nevron.ContextMenu"),
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."),
		DefaultValue(PaletteInheritance.All)
		]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return m_Menu.m_Renderer.m_Palette.m_Inheritance;
			}
			set
			{
				m_Menu.m_Renderer.m_Palette.m_Inheritance = value;
			}
		}

		[NObfuscatorVisible(false)]
		bool ShouldSerializePalette()
		{
			return m_Menu.m_Renderer.m_Palette.ShouldSerialize();
		}
		#endregion

        internal bool InDesignMode
        {
            get { return base.DesignMode; }
        }

		[
		Category("Nevron.ContextMenu"),
		Description("Gets or sets the customization options for the context menu."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NMenuOptions MenuOptions
		{
			get{ return m_Menu.Options;}
			set
			{
                if(value == null) 
                {
                    throw new ArgumentNullException("Menu Options");
                }
				m_Menu.Options = value;
			}
		}
		#region Fields
		protected internal NContextMenu2 m_Menu;

        private static object lEvCommandClick = new object();
		private static bool m_IsShowing = false;
		#endregion
	}
}
