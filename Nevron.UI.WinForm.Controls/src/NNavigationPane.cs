using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;

using Nevron.Dom;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NNavigationPane

	/// <summary>
	/// The NNavigationPane class is an advanced NPanel derivative, which has a caption 
	/// displayed at the bottom. On top of the caption bar are displayed buttons for each 
	/// band that the pane has. The features builtin into the NNavigationPane class allow for
	/// painting a standard navigation pane like the one in Outlook 11.	
	/// </summary>
	[ToolboxBitmap(typeof(NNavigationPane), "Resources.ToolboxBitmaps.NNavigationPane.bmp")]
	[Designer(typeof(NavigationPaneDesigner))]
	[DefaultEvent("SelectedBandChanged")]
	[LicenseProvider(typeof(NLicenseProvider))]
	public partial class NNavigationPane : NControl, INRendererProvider, INPaletteProvider, ISupportInitialize
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NNavigationPane()
		{
			NUIManager.ValidateLicense(GetType(), EditionType.Standard);
		}

		/// <summary>
		/// Static Constructor
		/// </summary>
		static NNavigationPane()
		{
			MinImageDimension = 8;

			MinButtonDimension = 16;

			MinBandSize = 20;

			s_EventSelectedBandChanged = new object();

			string sId = "Nevron.UI.WinForm.Controls.Resources.NavPaneImages";

			ArrowUpImage   = NResourceHelper.BitmapFromResource(typeof(NNavigationPane), "ArrowUp.png", sId);
			ArrowDownImage = NResourceHelper.BitmapFromResource(typeof(NNavigationPane), "ArrowDown.png", sId);
			DefaultImage	 = NResourceHelper.BitmapFromResource(typeof(NNavigationPane), "Default.png", sId);
			DefaultSmallImage = NResourceHelper.BitmapFromResource(typeof(NNavigationPane), "DefaultSmall.png", sId);
		}

		#endregion

		#region Fields
		internal Font						ButtonFontCache;
		internal Font						CaptionFont;

		internal Size						ImageSizeValue;
		internal Size						ButtonSizeValue;
		internal Size						MinClientSizeValue;

		internal CaptionItem				CaptionHost;

		internal bool						NeedsLayout;
		internal bool						DrawBorderValue;
		internal bool						IsLoaded;
		internal bool						IsInitializing;
		internal bool						IsInitialized;
		internal int						PendingSelectedIndex;
		internal int						MinCaptionHeightValue;
		internal NNavigationPaneRenderer	m_Renderer;
		internal PaneHost					ButtonContainer;

		internal static int					MinImageDimension;
		internal static int					MinButtonDimension;
		internal static int					MinBandSize;
		internal static Image				ArrowUpImage;
		internal static Image				ArrowDownImage;
		internal static Image				DefaultImage;
		internal static Image				DefaultSmallImage;

		private static object				s_EventSelectedBandChanged;
		#endregion
        
		#region Public Properties

		/// <summary>
		/// Gets or sets the renderer that is rendering the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				// Only a NNavigationPaneRenderer is accepted, because painting calls its caption
				// and border drawing.
				if(!(value is NNavigationPaneRenderer))
				{
					throw new ArgumentException("You may assign only a valid NNavigationPaneRenderer to a NNavigationPane.");
				}

				// The new renderer takes over the current palette contents and inheritance so that
				// the look does not change when the renderer is replaced.
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.PaletteInheritance = m_Renderer.m_Palette.PaletteInheritance;

				m_Renderer = value as NNavigationPaneRenderer;				
				m_Renderer.m_Parent = this;

				Refresh();
			}
		}
		#endregion
		#region Palette Support
	
		/// <summary>
		/// Applies the given palette to the object
		/// </summary>
		/// <param name="palette">The palette to apply. If set to null, then only anchor appearances will be applied.</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			if(palette != null)
			{
				// A null palette skips the copy but still pushes the current palette to child
				// controls.
				m_Renderer.m_Palette.Copy(palette);
			}

			NUIManager.UpdateChildControls(this, this.Palette);

            Invalidate( true );
		}

		/// <summary>
		/// The palette, used to render the control. If palette is null you may use defaults from Renderer.
		/// </summary>
		[Description("Gets or sets the NPalette used to render the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				return this.Renderer.m_Palette;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentException("You may not assign null as Palette.");
				}
				// The assigned palette takes the current inheritance setting so the control keeps
				// its inheritance behaviour.
				value.PaletteInheritance = m_Renderer.m_Palette.PaletteInheritance;

				m_Renderer.m_Palette = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Determines whether the Palette should be serialized.
		/// </summary>
		/// <returns>true if Palette should be serialized; otherwise - false.</returns>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}

		/// <summary>
		/// If PaletteInheritance is set to new values other than PaletteInheritance.All
		/// then the given custom appearances in the control will not change, when the Palette is changed.
		/// </summary>
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return this.Palette.PaletteInheritance;
			}
			set
			{
				this.Palette.PaletteInheritance = value;
			}
		}
		#endregion
		#region ISupportInitialize Members

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void BeginInit()
		{
			IsInitializing = true;
			// -1 marks that no SelectedIndex was assigned during initialization.
			PendingSelectedIndex = -1;
		}


		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void EndInit()
		{
			// Layout is suspended so that applying the pending index does not lay the pane out
			// repeatedly before EndInit's own layout pass.
			this.SuspendLayout();
			IsInitializing = false;
			IsInitialized = true;

			if(PendingSelectedIndex != -1)
			{
				this.SelectedIndex = PendingSelectedIndex;
			}

			this.ResumeLayout(false);

			// OnLayout returned early while IsInitializing was true, so one explicit layout is
			// needed here to place the caption and buttons.
			this.OnLayout(new LayoutEventArgs(null, null));
		}
		#endregion
		#region Public Events

		/// <summary>
		/// An event which fires when the selected band is changed.
		/// </summary>
		public event EventHandler SelectedBandChanged
		{
			add
			{
				this.Events.AddHandler(s_EventSelectedBandChanged, value);
			}
			remove
			{
				this.Events.RemoveHandler(s_EventSelectedBandChanged, value);
			}
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Shows the editor dialog associated with the control, allowing the end-user to modify properties.
		/// </summary>
		public void ShowEditor()
		{
			NavigationPaneEditor editor = new NavigationPaneEditor(this);

			NUIManager.ApplyPalette(editor, m_Renderer.m_Palette, true);

			if(editor.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			ApplyEditorChanges(editor);
		}

		/// <summary>
		/// Clears all bands.
		/// </summary>
		public virtual void ClearBands()
		{
			this.SuspendLayout();

			bool handle = this.IsHandleCreated;
			if(handle)
			{
				NControlHelper.BeginUpdate(this);
			}

			// Remove bands
			Control.ControlCollection ctrls = this.Controls;
			int count = ctrls.Count;
			NNavigationPaneBand band;
			// Walking backwards keeps the indices of the remaining children valid while bands are
			// removed.
			for(int i = count - 1; i >= 0; i--)
			{
				band = ctrls[i] as NNavigationPaneBand;

				if(band != null)
				{
					ctrls.Remove(band);
				}
			}

			this.ResumeLayout(true);
			if(handle)
			{
				NControlHelper.EndUpdate(this, true);
			}				
		}
		#endregion
		#region Protected Properties
		
		/// <summary>
		/// Gets the rectangle which represents window's client rectangle.
		/// </summary>
		public override System.Drawing.Rectangle DisplayRectangle
		{
			get
			{
				// Before the button container exists the base rectangle is used.
				if(ButtonContainer == null)
				{
					return base.DisplayRectangle;	
				}

				Rectangle result = this.ClientRectangle;

				if(DrawBorderValue)
				{
					result.Inflate(-1, -1);
				}
				// The bands' area is the client area, less the border, the buttons at the bottom
				// and the caption on top.
				result.Height -= ButtonContainer.Height;
				
				if(CaptionHost != null && CaptionHost.Visible)
				{
					int cph = CaptionHost.Height;
					result.Y += cph;
					result.Height -= cph;
				}
				
				return result;
			}
		}
		#endregion
		#region Protected Methods

		/// <summary>
		/// Creates a new renderer.
		/// </summary>
		/// <returns>A newly created renderer.</returns>
		protected virtual NNavigationPaneRenderer CreateRendererCore()
		{
			return new NNavigationPaneRenderer(this);
		}

		/// <summary>
		/// Gets the bounds of the button container.
		/// </summary>
		/// <returns>A rectangle representing the bounds of the button container.</returns>
		protected virtual Rectangle GetButtonContainerBounds()
		{
			// The space left for the buttons is the control height minus the reserved minimum
			// client height and the caption; for a 300 high pane with MinClientSize height 32 and
			// a 25 high caption, that gives 243.
			int cph = this.Height - MinClientSizeValue.Height;
			if(CaptionHost != null && CaptionHost.Visible)
			{
				cph -= CaptionHost.Height;
			}
			
			int neededHeight = ButtonContainer.CalculateLayoutHeight(cph);

			Rectangle client = this.ClientRectangle;
			
			int inflate = DrawBorderValue ? 1 : 0;
			
			return new Rectangle(
				inflate,
				client.Height - neededHeight - inflate,
				client.Width - 2 * inflate,
				neededHeight);
		}

		/// <summary>
		/// Determines whether the container can accept the given control.
		/// </summary>
		/// <param name="control">The control to test.</param>
		/// <returns>true if the container can accept the given control; otherwise - false.</returns>
		protected virtual bool CanAcceptControl(Control control)
		{
			if(control == ButtonContainer)
			{
				return true;
			}
			
			return control is NNavigationPaneBand;
		}

		/// <summary>
		/// Called when a NNavigationPaneBand is added.
		/// </summary>
		/// <param name="band">The NNavigationPaneBand that is added.</param>
		protected virtual void AddBandCore(NNavigationPaneBand band)
		{
			this.SuspendLayout();

			// Adding any band makes the caption visible; RemoveBandCore hides it again when the
			// last band is removed.
			CaptionHost.Visible = true;
			
			band.bandButton.ImageSize = ImageSizeValue;

			ButtonContainer.AddButton(band.bandButton);
			band.Dock = DockStyle.Fill;

			// The first band added becomes active; every later band is hidden until it is
			// activated.
			if(this.ActiveBand == null)
			{				
				band.Active = true;
			}
			else
			{
				band.Visible = false;
			}

			ButtonContainer.LayoutButtons();
			this.ResumeLayout(true);
		}

		/// <summary>
		/// Called when a NNavigationPaneBand is removed.
		/// </summary>
		/// <param name="band">The NNavigationPaneBand that is removed.</param>
		protected virtual void RemoveBandCore(NNavigationPaneBand band)
		{
			this.SuspendLayout();
			bool active = band.Active;
			ButtonContainer.RemoveButton(band.bandButton);

			// The removed band is no longer counted, so Count > 1 means at least one band remains
			// besides the button container.
			if(active && this.Controls.Count > 1)
			{
				// Controls[1] is the first band after the button container; the cast assumes only
				// the container and bands are children, which CanAcceptControl enforces.
				NNavigationPaneBand first = (NNavigationPaneBand)this.Controls[1];
				first.Active = true;
			}

			ButtonContainer.LayoutButtons();
			// The caption is hidden once no bands remain beside the button container.
			CaptionHost.Visible = this.Controls.Count > 1;

			this.ResumeLayout(true);
		}

		/// <summary>
		/// Fires the event SelectedBandChanged.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected virtual void OnSelectedBandChanged(EventArgs e)
		{
			EventHandler handler = this.Events[s_EventSelectedBandChanged] as EventHandler;

			if(handler != null)
			{
				handler(this, e);
			}
		}
		#endregion
		#region Protected Default Properties

		/// <summary>
		/// Gets the default command for button editor configure button.
		/// </summary>
		protected internal virtual NCommand[] GetConfigureCommands()
		{
			NCommand[] commands = new NCommand[4];

			NCommand command;
			NCommand child;

			ArrayList buttons = ButtonContainer.m_Element.GetOverflowButtons();
			NNodeList allButtons = ButtonContainer.m_Element.Children(null);

			int length = buttons.Count;
            int allLength = allButtons.Count;

			command = new NCommand();
			command.Properties.Image = ArrowUpImage;
			command.Properties.Text = "Show &More Buttons";
			command.Properties.CommandId = (int)ConfigureCommandId.MoreButtons;
			// More buttons is only enabled when some buttons are in the overflow.
			command.isEnabled = (length > 0);
			commands[0] = command;

			command = new NCommand();
			command.Properties.Image = ArrowDownImage;
			command.Properties.Text = "Show &Fewer Buttons";
			command.Properties.CommandId = (int)ConfigureCommandId.FewerButtons;
			// Fewer buttons is only enabled while at least one button is still shown outside the
			// overflow.
			command.isEnabled = length < ButtonContainer.m_Element.ChildrenCount(null);
			commands[1] = command;

			command = new NCommand();
			command.Properties.Text = "Na&vigation Pane Options...";
			command.Properties.CommandId = (int)ConfigureCommandId.Options;
			commands[2] = command;

			command = new NCommand();
			command.Properties.Text = "&Add or Remove Buttons";
			// This entry gets no command id; it only groups one checkable child per button,
			// including hidden ones.
			commands[3] = command;

			BandButton button;
			for(int i = 0; i < allLength; i++)
			{
				button = (BandButton)allButtons[i];

				child = new NCommand();
				child.Properties.Image = button.Owner.smallImage;
				child.Properties.Text = button.Text;
				
				child.Properties.Tag = button;
				child.isChecked = button.Visible;
				command.childCommands.Add(child);
			}

			return commands;
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Called when an configure command is clicked.
		/// </summary>
		/// <param name="args">Event arguments.</param>
		protected internal virtual void OnConfigureCommandClicked(CommandEventArgs args)
		{
			bool attach = true;

			NCommand command = args.Command;
			BandButton navButton = command.Properties.Tag as BandButton;

			// Entries without a button in their Tag are the fixed More, Fewer and Options
			// commands.
			if(navButton == null)
			{
				this.ExecuteCommand(command.Properties.CommandId);
				return;
			}

			// XOR with true flips the button's visibility on each click of its menu entry.
			navButton.Visible ^= attach;
	
			this.OnLayout(new LayoutEventArgs(null, null));
			ButtonContainer.LayoutButtons();
		}

		/// <summary>
		/// Executes a command.
		/// </summary>
		/// <param name="id">The command id.</param>
		protected virtual void ExecuteCommand(int id)
		{
			Size BSBLH = ButtonContainer.m_Element.ButtonSideBarLargeHeight;

			switch((ConfigureCommandId)id)
			{
				case ConfigureCommandId.MoreButtons:
				case ConfigureCommandId.FewerButtons:
					// More or Fewer changes the requested height by one large button row;
					// CalculateLayoutHeight then settles it to a height the layout can actually
					// use.
					int buttonHeight = ButtonContainer.Height;
					int neededHeight = id == (int)ConfigureCommandId.FewerButtons 
						? buttonHeight - BSBLH.Height : buttonHeight + BSBLH.Height;
					ButtonContainer.m_RequestedHeight = neededHeight;
					ButtonContainer.Height = ButtonContainer.CalculateLayoutHeight(neededHeight);
					// The requested height is reset to the settled height so the next step starts
					// from the real size.
					ButtonContainer.m_RequestedHeight = ButtonContainer.Height;

					break;

				case ConfigureCommandId.Options:
					
					ShowEditor();
					break;
			}
		}


		/// <summary>
		/// Called when a context menu is requested on the given band
		/// </summary>
		/// <param name="band"></param>
		/// <param name="screen"></param>
		protected internal virtual void OnContextMenuRequested( NNavigationPaneBand band, Point screen )
		{
			// if the band is null or there is not context menu, do nothing
			if( band == null )
				return;
			if( band.m_ContextMenu == null )
				return;

			band.m_ContextMenu.Show( this, screen );
		}

		#endregion
		#region Protected Default Properties
		/// <summary>
		/// Gets the minimum size of the control.
		/// </summary>
		public virtual Size MinimumSize
		{
			get
			{
				// The two extra pixels allow for the one-pixel border on each side.
				int minHeight = ButtonContainer.MinimumHeight + MinClientSizeValue.Height + 2;
				
				if(CaptionHost != null && CaptionHost.Visible)
				{
					minHeight += CaptionHost.Height;
				}

				// The minimum width is tied to the large button height plus the border.
				int minWidth = ButtonContainer.m_Element.ButtonSideBarLargeHeight.Height + 2;

				return new Size(minWidth, minHeight);
			}
		}

		/// <summary>
		/// Gets the default button font.
		/// </summary>
		protected virtual Font DefaultButtonFont
		{
			get
			{
				try
				{
					// A new Font is returned on every call, so the caller owns and must dispose
					// it; Control.DefaultFont is used when creating the font fails.
					return new Font("Tahoma", 8.25f, FontStyle.Bold);
				}
				catch
				{
					return Control.DefaultFont;
				}
			}
		}

		/// <summary>
		/// Gets the default caption font.
		/// </summary>
		protected virtual Font DefaultCaptionFont
		{
			get
			{
				try
				{
					return new Font("Tahoma", 10.0f, FontStyle.Bold);
				}
				catch
				{
					return Control.DefaultFont;
				}
			}
		}

		/// <summary>
		/// Gets the default navigation pane size.
		/// </summary>
		protected override Size DefaultSize
		{
			get
			{
				return new Size(250, 300);
			}
		}
		#endregion
		#region Protected Overridden Methods

		/// <summary>
		/// Called when the control is disposed.
		/// </summary>
		/// <param name="disposing">Indicates whether the object is disposing.</param>
		protected override void PerformDispose(bool disposing)
		{
			base.PerformDispose(disposing);

			if(m_Renderer != null)
			{
				m_Renderer.Dispose();
				m_Renderer = null;
			}

			if(ButtonFontCache != null)
			{
				ButtonFontCache.Dispose();
				ButtonFontCache = null;
			}

			if(CaptionFont != null)
			{
				CaptionFont.Dispose();
				CaptionFont = null;
			}

			if(CaptionHost != null)
			{
				CaptionHost.Dispose();
			}
	}

		/// <summary>
		/// Called when the control paints.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if(DrawBorderValue)
			{
				m_Renderer.DrawParentBorder(e.Graphics);
			}

			if(CaptionHost == null || !CaptionHost.Visible)
			{
				return;
			}

			Graphics gr = e.Graphics;
			Rectangle clip = e.ClipRectangle;

			// The caption is only drawn when it overlaps the area being repainted.
			if(CaptionHost.Bounds.IntersectsWith(clip))
			{
				m_Renderer.DrawCaption(gr, CaptionHost);
			}
		}

		/// <summary>
		/// Called when the control performs a layout.
		/// </summary>
		/// <param name="levent">Event arguments.</param>
		protected override void OnLayout(LayoutEventArgs levent)
		{
			// Layout is skipped during BeginInit/EndInit because sizes and bands are still being
			// assigned; EndInit performs the layout afterwards.
			if(IsInitializing)
			{
				return;
			}
			DoLayout();

			base.OnLayout (levent);
		}

		/// <summary>
		/// Called when a control is added to the container.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			Control c = e.Control;

			// Children other than the button container and bands are rejected with an exception.
			if(!CanAcceptControl(c))
			{
				throw new ArgumentException("The navigation pane cannot accept the following control: " + c); 
			}

			base.OnControlAdded (e);

			NNavigationPaneBand band = c as NNavigationPaneBand;
			if(band == null)
			{
				return;
			}

			AddBandCore(band);

			// The palette is applied after AddBandCore so the new band matches the pane's look.
			NUIManager.ApplyPalette(band, Palette, false);
		}

		/// <summary>
		/// Called when a control is removed from the container.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved (e);

			NNavigationPaneBand band = e.Control as NNavigationPaneBand;
			if(band == null)
			{
				return;
			}

			RemoveBandCore(band);
		}


		/// <summary>
		/// Called when the control is loaded.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			this.OnLayout(new LayoutEventArgs(null, null));
		}
		#endregion
		#region Protected Overridden WndProcs
		/// <summary>
		/// Overriden WM_CONTROLMESSAGE message handler.
		/// </summary>
		/// <param name="m"></param>
		protected override bool OnWMContextMenu(ref Message m)
		{
			int xPos = NUser32.LoWord(m.LParam);
			int yPos = NUser32.HiWord(m.LParam);

			// Coordinates of -1,-1 mean the menu was requested from the keyboard, so the control's
			// top-left corner in screen coordinates is used instead.
			if(xPos == -1 && yPos == -1)
			{
				Control parent = this.Parent;
				if(parent == null)
				{
					return false;
				}

				Point screenLocation = parent.PointToScreen(this.Location);
				xPos = screenLocation.X;
				yPos = screenLocation.Y;
			}

			Point screen = new Point(xPos, yPos);
			Point client = this.PointToClient(screen);
			NNavigationPaneBand band = null;

			if(ButtonContainer.Bounds.Contains(client))
			{
				client = ButtonContainer.PointToClient(screen);
				
				BandButton button = ButtonContainer.m_Element.ChildFromPoint(client, true) as BandButton;
				if(button != null)
				{
					band = button.Owner;
				}
				else
				{
					// A point over the bar that hits no button is tested against the overflow
					// commands, whose Tag holds their band's button.
					client = ButtonContainer.BackButton.PointToClient(screen);
					NCommand command = ButtonContainer.BackButton.Commands[client];
					if(command != null)
					{
						button = command.Properties.Tag as BandButton;
						if(button != null)
						{
							band = button.Owner;
						}
					}
				}
			}
			else
			{
				// A right click anywhere outside the button area opens the active band's menu.
				band = this.ActiveBand;
			}

			if(band == null)
			{
				return false;
			}

			OnContextMenuRequested(band, screen);
			return true;
		}
		#endregion
		#region Internal Methods

		/// <summary>
		/// Applies the current image size to the caption and the buttons.
		/// </summary>
		internal void ApplyImageSize()
		{
			this.SuspendLayout();

			CaptionHost.ImageSize = ImageSizeValue;

			NNodeList buttons = ButtonContainer.m_Element.Children(null);
			int count = buttons.Count;
			NUIItem item;
			for(int i = 0; i < count; i++)
			{
				item = (NUIItem)buttons[i];
				item.ImageSize = ImageSizeValue;
			}

			this.ResumeLayout(false);
			this.OnLayout(new LayoutEventArgs(null, null));
		}

		/// <summary>
		/// Lays out the control and its children.
		/// </summary>
		internal void DoLayout()
		{
			Rectangle client = this.ClientRectangle;

			if(CaptionHost != null && CaptionHost.Visible)
			{
				this.CaptionHost.PerformAutoSize();

				if(DrawBorderValue)
				{
					client.Inflate(-1, -1);
				}

				CaptionHost.Suspend();
				// The caption sits at the top, spanning the width inside the border at its
				// auto-sized height.
				CaptionHost.Bounds = new Rectangle(client.Left, client.Top, client.Width, CaptionHost.Height);			
				CaptionHost.Resume(false);
			}
			if(ButtonContainer != null && !ButtonContainer.IsDisposed)
			{
	
				if(ButtonContainer.IsHandleCreated)
				{
					NControlHelper.BeginUpdate(ButtonContainer);
				}
				ButtonContainer.Bounds = this.GetButtonContainerBounds();
				if(ButtonContainer.IsHandleCreated)
				{
					NControlHelper.EndUpdate(ButtonContainer, true);
				}

				// A one-pixel strip at the bottom of the client area is repainted after the
				// container moves.
				Rectangle buttonInvalidate = new Rectangle(client.Left, client.Bottom, client.Width, 1);

				Invalidate( buttonInvalidate );
			}
		}

		/// <summary>
		/// Applies the editor affects on pane.
		/// </summary>
		/// <param name="editor">The editor to be applied.</param>
		internal void ApplyEditorChanges(NavigationPaneEditor editor)
		{
			NListBox list = editor.m_ButtonsListBox;
			NListBoxItem item;

			Control.ControlCollection pane = this.Controls;
			NUIElementContainer bar = ButtonContainer.m_Element;

			int count = list.Items.Count;
			NNavigationPaneBand control = null;

			// Button order in the bar follows the editor list order, and each button's visibility
			// follows its checked state.
			for(int i = 0; i < count; i++)
			{
				item = list.Items[i];
				control = (NNavigationPaneBand)item.TagObject;
				control.bandButton.Visible = item.Checked;	
				bar.SetChildIndex(control.bandButton, i);
			}

			// Bands are reordered in a second pass so that the pane's Controls order matches the
			// button order chosen in the editor.
			for(int i = 0; i < count; i++)
			{
				item = list.Items[i];
				control = (NNavigationPaneBand)item.TagObject;

				// Controls index 0 is kept for the button container, so the band shown first in
				// the editor list goes to index 1.
				pane.SetChildIndex(control, i + 1 /* for button container */);
			}

			this.OnLayout(new LayoutEventArgs(null, null));
			ButtonContainer.LayoutButtons();

			// Forces the designer to reserialize the structure of the control
			this.NotifyComponentChanged();
		}

      
       

		/// <summary>
		/// Raises the OnComponentChanged method
		/// </summary>
		internal void NotifyComponentChanged()
		{
			IComponentChangeService changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
			if(changeService != null) 
			{
				changeService.OnComponentChanged(this, null, null, null);
			}
		}

		/// <summary>
		/// Adjusts the pane according to child bands.
		/// </summary>
		internal void CheckFirstVisibleBand()
		{
			Control.ControlCollection ctrls = this.Controls;
			int count = ctrls.Count;
			NNavigationPaneBand band;
			for(int i = 0; i < count; i++)
			{
				band = ctrls[i] as NNavigationPaneBand;
				// The button of the first visible band becomes checked.
				if(band != null && band.IsVisible)
				{
					band.bandButton.SetChecked();

					return;
				}
			}
		}

		/// <summary>
		/// Raises the SelectedBandChanged event.
		/// </summary>
		internal void RaiseSelectedBandChanged()
		{
			OnSelectedBandChanged(EventArgs.Empty);
		}

		#endregion
		#region Event Handlers
		
		/// <summary>
		/// Gets called when the pane's caption changes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnCaptionChanged(object sender, EventArgs e)
		{
            if (IsInitializing)
                return;

			OnLayout(new LayoutEventArgs(null, null));
			Invalidate(CaptionHost.Bounds);
		}
		#endregion
		#region Public Properties
		
		/// <summary>
		/// Gets or sets the active band
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NNavigationPaneBand ActiveBand
		{
			get
			{
				Control.ControlCollection ctrls = this.Controls;
				int count = ctrls.Count;
				NNavigationPaneBand band;
				for(int i = 0; i < count; i++)
				{
					band = ctrls[i] as NNavigationPaneBand;

					if(band != null && band.Active)
					{
						return band;
					}
				}

				return null;
			}
			set
			{
				if(value == null)
				{
					return;
				}

				value.Active = true;
			}
		}


		/// <summary>
		/// Gets or sets the size at witch caption and buttons (back and scroll buttons) images are 
		/// rendered.
		/// </summary>
		[Description("Gets or sets the size to be used when rendering caption's and buttons' images.")]
		public Size ImageSize
		{
			get
			{
				return ImageSizeValue;
			}
			set
			{
				// Equal values are compared before clamping, so setting a value that clamps to the
				// current size still relays out.
				if(ImageSizeValue == value)
				{
					return;
				}

				// Each dimension is raised to at least MinImageDimension (8), so 4x30 becomes
				// 8x30.
				value.Width = Math.Max(value.Width, MinImageDimension);
				value.Height = Math.Max(value.Height, MinImageDimension);
				ImageSizeValue = value;
				
				ApplyImageSize();
			}
		}

		/// <summary>
		/// Gets or sets the size of the pane's buttons.
		/// </summary>
		[Description("Gets or sets the size of the pane's buttons.")]
		public Size ButtonSize
		{
			get
			{
				return ButtonSizeValue;
			}
			set
			{
				if(ButtonSizeValue == value)
				{
					return;
				}

				// Each dimension is raised to at least MinButtonDimension (16).
				value.Width = Math.Max(value.Width, MinButtonDimension);
				value.Height = Math.Max(value.Height, MinButtonDimension);
				ButtonSizeValue = value;

				if(IsInitializing)
				{
					return;
				}
			
				OnLayout(new LayoutEventArgs(null, null));
				ButtonContainer.LayoutButtons();
				Invalidate(true);
			}
		}

		/// <summary>
		/// Gets or sets the minimum client size. This is used to calculate the pane
		/// buttons height.
		/// </summary>
		[Description("Gets or sets the minimum referred client size.")]
		public Size MinClientSize
		{
			get
			{
				return MinClientSizeValue;
			}
			set
			{
				if(MinClientSizeValue == value)
				{
					return;
				}

				// Negative sizes are clamped to zero.
				value.Width = Math.Max(value.Width, 0);
				value.Height = Math.Max(value.Height, 0);
				MinClientSizeValue = value;

				if(IsInitializing)
				{
					return;
				}

				OnLayout(new LayoutEventArgs(null, null));
				this.Invalidate(true);
			}
		}

		/// <summary>
		/// Gets or sets the buttons preferred height (might not actually reach that when the control is layed out).
		/// </summary>
		[Browsable(false)]
		[DefaultValue(0)]
		public int ButtonsPrefferedHeight
		{
			get
			{
				return this.ButtonContainer.PreferredHeight;
			}

			set
			{
				if(this.ButtonContainer.PreferredHeight == value)
				{
					return;
				}

				// The equality check runs before clamping, so any negative value is stored as 0.
				value = Math.Max(0, value);
				this.ButtonContainer.PreferredHeight = value;

				this.PerformLayout(null, null);
			}
		}

		/// <summary>
		/// Gets or sets the selected index within the pane.
		/// </summary>
		[Browsable(false)]
		public int SelectedIndex
		{
			get
			{
              NNavigationPaneBand band = this.ActiveBand;
              
				if(band == null)
				{
					return -1;
				}
				
				// Index 0 of Controls holds the button container, so band indices are shifted down
				// by one; a band at Controls[3] reports SelectedIndex 2.
				return this.Controls.IndexOf(band) - 1;
			}
			set
			{
				// PendingSelectedIndex caches the SelectedIndex for later initialization. This is necessary
				// because when using the BeginInit and EndInit methods to initialize the pane tree with editor support, 
				// The active band will be set only at the end of EndInit.
				if(IsInitializing)
				{
    				// While initializing, the value is only stored; EndInit applies it after the
    				// bands have been added, and -1 means nothing is pending.
    				PendingSelectedIndex = value;
					return;
				}

				// Out-of-range values are ignored rather than thrown; with the container plus
				// three bands (Count 4), only values 0 to 2 pass.
				if(value < 0 || value + 1 >= this.Controls.Count)
				{
					return;
				}

				// we have to add 1 because of the button container
				NNavigationPaneBand band = this.Controls[value + 1] as NNavigationPaneBand;

				if(band != null)
				{
					band.Active = true;
				}
			}
		}
	
		/// <summary>
		/// Gets all child navigation pane bands.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NNavigationPaneBand[] Bands
		{
			get
			{
				Control.ControlCollection ctrls = this.Controls;
				int count = ctrls.Count;
				// The array is sized for every child except the button container, which relies on
				// all other children being bands.
				NNavigationPaneBand[] bands = new NNavigationPaneBand[count - 1];

				NNavigationPaneBand band;
				int index = 0;
				for(int i = 0; i < count; i++)
				{
					band = ctrls[i] as NNavigationPaneBand;

					if(band != null)
					{
						bands[index] = band;
						index++;
					}
				}

				return bands;
			}
		}


		/// <summary>
		/// Gets or sets the button font.
		/// </summary>
		[Description("Gets or sets the font to be used for rendering buttons' text")]
		public Font ButtonFont
		{
			get
			{
				return ButtonFontCache;
			}
			set
			{
				// Clean up
				if(ButtonFontCache != null)
				{
					ButtonFontCache.Dispose();
				}

				// Set empty font
				if(value == null)
				{
					// A null value falls back to a newly created default font.
					ButtonFontCache = this.DefaultButtonFont;
				}
				else
				{
					ButtonFontCache = value;
				}

				// Invalidate
				this.Invalidate(true);
			}
		}


		/// <summary>
		/// Gets the caption bar.
		/// </summary>
		[Description("Gets the NUIItem which represents the caption part of the pane.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Nevron.UI.NUIItem CaptionItem
		{
			get
			{
				return CaptionHost;
			}
		}


		/// <summary>
		/// Gets or sets a value which determines whether the pane will draw its border rectangle.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets a value whether a border around the control will be rendered.")]
		public bool DrawBorder
		{
			get
			{
				return DrawBorderValue;
			}

			set
			{
				if(DrawBorderValue == value)
				{
					return;
				}

				DrawBorderValue = value;

				// Before the handle exists only the flag is stored; the first layout picks it up.
				if(!IsHandleCreated)
				{
					return;
				}

				this.PerformLayout();
				this.Invalidate(true);
			}
		}


		/// <summary>
		/// Gets or sets the caption height.
		/// </summary>
		[DefaultValue(25)]
		[Description("Gets or sets the minimum height of the caption. Note that the height of the caption is also controlled by the caption font.")]
		public int MinCaptionHeight
		{
			get
			{
				return MinCaptionHeightValue;
			}
			set
			{
				if(MinCaptionHeightValue == value)
				{
					return;
				}

				MinCaptionHeightValue = value;

				if(IsInitializing)
				{
					return;
				}

				DoLayout();

				PerformLayout();
			}
		}
		#endregion
		#region Protected Shoud Serialize Properties

		/// <summary>
		/// Determines whether image size should be serialized.
		/// </summary>
		/// <returns>true if image size should be serialized; otherwise - false.</returns>
		protected virtual bool ShouldSerializeImageSize()
		{
			// 24x24 is the size treated as default; only other sizes are written by the designer.
			return ImageSizeValue != new Size(24, 24);
		}

		/// <summary>
		/// Determines whether button size should be serialized.
		/// </summary>
		/// <returns>true if button size should be serialized; otherwise - false.</returns>
		protected virtual bool ShouldSerializeButtonSize()
		{
			// Button sizes other than 32x32 are serialized.
			return ButtonSizeValue != new Size(32, 32);
		}

		/// <summary>
		/// Determines whether min client size should be serialized.
		/// </summary>
		/// <returns>true if min client size should be serialized; otherwise - false.</returns>
		protected virtual bool ShouldSerializeMinClientSize()
		{
			// Minimum client sizes other than 32x32 are serialized.
			return MinClientSizeValue != new Size(32, 32);
		}

		/// <summary>
		/// Determines whether caption font should be serialized.
		/// </summary>
		/// <returns>true if caption font should be serialized; otherwise - false.</returns>
		protected virtual bool ShouldSerializeCaptionFont()
		{
			if(CaptionFont == null)
			{
				return false;
			}

			// Only a caption font that differs from 11pt bold Verdana is serialized.
			if(CaptionFont.SizeInPoints != 11.0f)
			{
				return true;
			}
			else if(CaptionFont.Name != "Verdana")
			{
				return true;
			}
			else if(CaptionFont.Style != FontStyle.Bold)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Determines whether button font should be serialized.
		/// </summary>
		/// <returns>true if button font should be serialized; otherwise - false.</returns>
		protected virtual bool ShouldSerializeButtonFont()
		{
			if(ButtonFontCache == null)
			{
				return false;
			}

			// Only a button font that differs from 8.25pt bold Tahoma is serialized.
			if(ButtonFontCache.SizeInPoints != 8.25f)
			{
				return true;
			}
			else if(ButtonFontCache.Name != "Tahoma")
			{
				return true;
			}
			else if(ButtonFontCache.Style != FontStyle.Bold)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	
		#endregion
		#region Nested Types

		/// <summary>
		/// Configure options for NNavigationPane class.
		/// </summary>
		public enum ConfigureCommandId
		{
			MoreButtons = 0,
			FewerButtons = 1,
			Options = 2
		}

		#endregion
	}

	#endregion
}
