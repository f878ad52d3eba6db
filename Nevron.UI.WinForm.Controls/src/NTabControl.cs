/*
 * Implements a tabbed container control whose only allowed children are NTabPage controls. An
 * internal TabControlHost with a tab strip sits along one edge and shows one NTab per page. Adding
 * a page builds its tab and removing one disposes it, and either change runs Init. Init sets the
 * border width, the dock padding that leaves room for the strip, and then the host's position
 * through LayoutTabHost. When the strip's selection changes, the selected page is shown and
 * SelectedTabChanged is raised. The palette is owned by the renderer, and most public properties
 * read or write fields of the host's tab strip directly.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;

using Nevron.GraphicsCore;
using Nevron.Utility;
using Nevron.UI;


namespace Nevron.UI.WinForm.Controls
{
	[DefaultProperty("TabPages")]
	[DefaultEvent("SelectedTabChanged")]
	[ToolboxBitmap(typeof(NTabControl), "Resources.ToolboxBitmaps.NTabControl.bmp")]
	[LicenseProvider(typeof(NLicenseProvider))]
	[Designer(typeof(NTabControlDesigner))]
	public partial class NTabControl : UserControl, INRendererProvider, INPaletteProvider, INImageListProvider, INUpdateable
	{
		#region Constructor
		/// <summary>
		/// The order of steps matters. The renderer must exist before Init, because Init reads
		/// m_Renderer.m_Palette. The host must exist before Init, because Init sizes it. tabPages
		/// is still null during the first Init, so LayoutTabHost takes its no-pages branch and
		/// hides the host.
		/// </summary>
		public NTabControl()
		{
			NUIManager.ValidateLicense(GetType(), EditionType.COMMUNITY);

			// User painting with double buffering, where all painting happens in WM_PAINT, avoids
			// flicker. ResizeRedraw repaints the whole control on every resize so the border is
			// redrawn at the new size.
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			
			// Create the renderer
			m_Renderer = CreateRendererCore();

			// Starting value only; Init sets 2 or 1 from the palette's scheme.
			borderWidth = 1;
			themeBackgroundEnabled = false;

			// Create the tab host
			tabHost = new TabControlHost(this);
			// Every selection change made by the strip, whether by click or by SetSelected,
			// reaches OnSelectedTabChanged through this handler.
			tabHost.m_TabStrip.SelectedTabChanged += new EventHandler(OnTabStripSelectedTabChanged);
			
			// Init
			Init();

			// Create tab pages
			tabPages = new NTabPageCollection(this);
			
			// HACK: call UpdateHostBackColor because the parent may not have been set when the OnParentChanged was called
			UpdateHostBackColor();
		}
		#endregion

		#region Fields

		// GUI stuff
		internal NTabControlRenderer m_Renderer;
		/// <summary>
		/// Frame thickness in pixels. It is 2 for the WindowsDefault scheme with XP themes off, and
		/// 1 otherwise. It feeds DockPadding, the MultiDocument host inset and GetContentRectangle.
		/// </summary>
		internal int borderWidth;
		/// <summary>
		/// Set on the first OnPaint. Until then Init and OnSelectedTabChanged skip the
		/// BeginUpdate/EndUpdate bracket.
		/// </summary>
		internal bool hasPainted;
		internal bool themeBackgroundEnabled;
		/// <summary>
		/// Set at the start of Dispose so that selection changes fired while children are torn down
		/// do not run OnSelectedTabChanged.
		/// </summary>
		internal bool isDisposing;

		/// <summary>
		/// Internal child control that holds the tab strip, the scroll arrows and the close button.
		/// </summary>
		internal TabControlHost tabHost;
		internal NTabPageCollection tabPages;

		#endregion

		#region Events
		/// <summary>
		/// Key object under which SelectedTabChanged handlers are stored in the control's Events
		/// list.
		/// </summary>
		private static object SelectedTabChangedEvent = new object();

		public event EventHandler				SelectedTabChanged
		{
			add{Events.AddHandler(SelectedTabChangedEvent, value);}
			remove{Events.RemoveHandler(SelectedTabChangedEvent, value);}
		}

		#endregion

		#region OnEvents

		/// <summary>
		/// The strip is re-initialised each time the control becomes visible. Nothing is done when
		/// it is hidden.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged (e);

			if(Visible)
			{
				// HACK : ensure the tab strip layout is properly initialized
				tabHost.m_TabStrip.Init();
			}
		}

		/// <summary>
		/// Runs Init once the control is placed in a container, so padding and host layout match
		/// the real size.
		/// </summary>
		protected override void InitLayout()
		{
			base.InitLayout ();
			Init();
		}
		
		/// <summary>
		/// The host is updated before the base raises EnabledChanged, so handlers already see the
		/// host's children in the new state.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e) 
		{
			tabHost.UpdateAll();

			base.OnEnabledChanged (e);
		}

		/// <summary>
		/// Non-MultiDocument styles take the host colour from the parent, so the colour must follow
		/// a new parent.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			UpdateHostBackColor();
		}

		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			UpdateHostBackColor();
		}

		/// <summary>
		/// The font affects the strip's size, and Init rebuilds the padding and host size from it.
		/// </summary>
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);

			Init();
		}
		

		protected override void OnParentFontChanged(EventArgs e)
		{
			base.OnParentFontChanged (e);

			Init();
		}

		/// <summary>
		/// isDisposing is set even when disposing is false. The renderer is disposed only on the
		/// managed path.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			isDisposing = true;

			if (disposing)
			{
				if (m_Renderer != null)
				{
					m_Renderer.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Only NTabPage children are accepted; any other child type throws ArgumentException. The
		/// page is removed before it is added so a page that is added again gets one new tab
		/// instead of two. RemoveTabPage disposes the old tab and AddTabPage creates a fresh one,
		/// and each of them runs Init.
		/// </summary>
		protected override void OnControlAdded(ControlEventArgs e)
		{
			Control child = e.Control;

			// The tab control automatically creates and adds an internal TabControlHost
			// When this host is created and added, we will simply return
			if (child is TabControlHost)
				return;

			if (!(child is NTabPage))
				throw new ArgumentException("You may add only NTabPage controls to a NTabControl!");

			NTabPage childAsPage = e.Control as NTabPage;

			RemoveTabPage(childAsPage);
			AddTabPage(childAsPage);
			

			base.OnControlAdded (e);
		}

		/// <summary>
		/// Non-page children, including the internal host, are ignored.
		/// </summary>
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			if (!(e.Control is NTabPage))
				return;

			NTabPage childAsPage = e.Control as NTabPage;
			
			RemoveTabPage(childAsPage);


			base.OnControlRemoved (e);
		}
		
		/// <summary>
		/// Passing null copies nothing and only pushes the current palette's colours and layout to
		/// the control and its children.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			ApplyPalette(null);
		}
		/// <summary>
		/// Only the outer border is drawn here; the strip and the pages are child controls and
		/// paint themselves.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{

			hasPainted = true;

			m_Renderer.DrawParentBorder(e.Graphics);
		}
		/// <summary>
		/// The theme background is used only when DrawThemeBackground is on and the palette reports
		/// XP themes enabled. Otherwise the standard background painting runs.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{

			// Do the default behavior if we do not use the theme
			if (!themeBackgroundEnabled || !m_Renderer.m_Palette.IsXPThemeEnabled)
			{
				base.OnPaintBackground(e);
				return;
			}

			// Get the client rectangle and inflate it  
			Rectangle clientRect = GetContentRectangle();
			// Grown by one pixel on each side so the themed pane also covers the border line.
			clientRect.Inflate(1,1);

			Graphics g = e.Graphics;

			// Check that the tab align is top
			if (tabHost.m_TabStrip.m_TabAlign == TabAlign.Top)
			{
				// If so draw the backgroud
				NUxTheme.DrawThemeBackground(WindowClass.TAB, g, 10, 1, clientRect);
			}
			else
			{
				// Init rectangles
				Rectangle srcRect = new Rectangle(0,0,1,1);
				// For Left, Right and Bottom, the themed pane is drawn into a bitmap sized for the
				// unrotated pane and then painted through a rotation transform. This keeps the
				// pane's tab-facing edge toward the strip.
				Rectangle dstRect = new Rectangle(0,0,1,1);

				// Create transformation matrix
				Matrix matrix = new Matrix();

				// Save the old graphics transformation
				Matrix oldTransform = g.Transform;

				// Init rectangles
				switch(tabHost.m_TabStrip.m_TabAlign)
				{
					// Case align left we need to rotate - 90 degrees the image
					case TabAlign.Left:	
						// Width and height are swapped. With clientRect 300x200, the bitmap is 200
						// wide and 300 tall. After translating to the bottom-left corner and
						// rotating -90 degrees, its 200-pixel width runs up the left edge and its
						// 300-pixel height runs to the right.
						srcRect = new Rectangle(0, 0, clientRect.Height, clientRect.Width);
						dstRect = srcRect;
						matrix.Translate(clientRect.Left, clientRect.Bottom);
						matrix.Rotate(-90);
						break;
						
						// Case align right we need to rotate 90 degrees the image
					case TabAlign.Right:
						// Rotating 90 degrees at the top-right corner makes the bitmap's width run
						// downward and its height run leftward. The y offset of 1 moves the image
						// one pixel left on screen.
						srcRect		= new Rectangle(0, 1, clientRect.Height, clientRect.Width);
						dstRect		= new Rectangle(0, 1, clientRect.Height, clientRect.Width);
						matrix.Translate(clientRect.Right, clientRect.Top);
						matrix.Rotate(90);
						break;
						
						// Case align bottom we need to rotate 180 degrees the image
					case TabAlign.Bottom:
						// Rotating 180 degrees at the bottom-right corner turns the pane upside
						// down. The y offset of 1 in the destination moves it up one pixel on
						// screen.
						srcRect = new Rectangle(0, 0, clientRect.Width, clientRect.Height);
						dstRect = new Rectangle(0, 1, clientRect.Width, clientRect.Height);
						matrix.Translate(clientRect.Right, clientRect.Bottom);
						matrix.Rotate(-180);
						break;
				}

				// The bitmap is cleared to BackColor first so any parts the theme leaves undrawn
				// match the control's colour.
				Bitmap surface = new Bitmap(srcRect.Width, srcRect.Height);
				Graphics g2 = Graphics.FromImage(surface);
				g2.Clear(BackColor);
				NUxTheme.DrawThemeBackground(WindowClass.TAB, g2, 10, 1, srcRect);
	
				// Rotate the graphics space
				g.Transform = matrix;

				// Draw the image
				g.DrawImage(surface, dstRect);

				// Restore the graphics
				g.Transform = oldTransform;

				// The bitmap graphics, the bitmap and the matrix are disposed here; the screen
				// Graphics stays owned by the caller.
				g2.Dispose();
				surface.Dispose();
				matrix.Dispose();
				
			}

		}

		/// <summary>
		/// Both dimensions are clamped to the strip's tab height plus 20. With a tab height of 20,
		/// a request for 10x500 becomes 40x500. The host is then re-laid out for the new size.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) 
		{
			int minTabHeight = tabHost.m_TabStrip.m_TabHeight;

			width  = Math.Max(minTabHeight + 20, width);
			height = Math.Max(minTabHeight + 20, height);

			base.SetBoundsCore (x, y, width, height, specified);

			LayoutTabHost();
		}

		#endregion

		#region Renderer

		/// <summary>
		/// The setter rejects anything that is not an NTabControlRenderer, including null. The
		/// current palette contents and inheritance setting are copied into the new renderer before
		/// it replaces the old one, so the look carries over.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NUIRenderer Renderer
		{
			get
			{
				return m_Renderer;
			}
			set
			{
				if (!(value is NTabControlRenderer))
					throw new ArgumentException("You should assign a valid NTabControlRenderer to a NTabControl");

				// Copy the palette to the new renderer
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;

				// Assing the new renderer 
				m_Renderer = value as NTabControlRenderer;
				m_Renderer.m_Parent = this;

				Refresh();
			}
		}

		#endregion

		#region Palette

		/// <summary>
		/// Stored on the palette itself. The Palette and Renderer setters both carry it over, so
		/// replacing either keeps this setting.
		/// </summary>
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return Palette.m_PaletteInheritance;
			}
			set
			{
				Palette.m_PaletteInheritance = value;
			}
		}

		/// <summary>
		/// The setter rejects null. The new palette takes over the current inheritance setting.
		/// Only Refresh runs; border width and padding change at the next Init.
		/// </summary>
		[Description("Gets or sets the NPalette used to render the control.")]
		[Category("Nevron.PaletteProvider")]
		[NRunTimeBrowsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("You may not assign a null as a Palette!");


				value.m_PaletteInheritance = m_Renderer.m_Palette.m_PaletteInheritance;
				m_Renderer.m_Palette = value;
				Refresh();
			}
		}
		
		/// <summary>
		/// Lets the designer persist the palette only when the palette itself reports a need to.
		/// </summary>
		[NObfuscatorVisible(false)]
		bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		/// <summary>
		/// A null palette skips the copy but still runs the refresh steps. Init runs first so the
		/// border width matches the scheme. Child controls then get the palette, BackColor and
		/// ForeColor are taken from its colour table, the host colour is reapplied, and everything
		/// including children is invalidated.
		/// </summary>
		public virtual void ApplyPalette(NPalette palette)
		{
			if (palette != null)
				m_Renderer.m_Palette.Copy(palette);

			Init();

			NUIManager.UpdateChildControls(this, m_Renderer.m_Palette);


			BackColor = m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
			ForeColor = m_Renderer.m_Palette.m_ColorTable.m_ControlText.Color;


			UpdateHostBackColor();

			Invalidate(true);
		}
		#endregion

		#region Update From
		/// <summary>
		/// Throws ArgumentException unless the source is an NTabControl. Cloneable fields, control
		/// values and strip settings are copied first. Pages are then matched by index: the first
		/// page whose copy throws ends the loop, and later pages stay as they are. The selection is
		/// copied last, and an out-of-range index is ignored by the SelectedIndex setter.
		/// </summary>
		public void UpdateFrom(object from)
		{
			if (!(from is NTabControl))
				throw new ArgumentException("The object to update from should be a NTabControl!");

			// Copy clonable atributes
			NUISystem.CopyCloneableFields(from, this);

			NTabControl fromAsTabControl = from as NTabControl;

			// Copy control atributes
			NControlHelper.CopyControlValues(fromAsTabControl, this);

			// Extended atributes
			tabHost.m_TabStrip.m_eTextOrientation	= fromAsTabControl.TextOrientation;
			tabHost.m_bHasArrows			= fromAsTabControl.HasArrows;
			tabHost.m_bHasClose			= fromAsTabControl.HasClose;
			tabHost.m_TabStrip.m_TabCurveWidth				= fromAsTabControl.TabCurveWidth;
			tabHost.m_TabStrip.m_bShowToolTips				= fromAsTabControl.ShowToolTips;
			tabHost.m_TabStrip.m_bAllowReorder				= fromAsTabControl.AllowTabReorder;
			tabHost.m_TabStrip.m_bHotTrack					= fromAsTabControl.HotTrack;
			tabHost.m_TabStrip.m_bShowFocus				= fromAsTabControl.ShowFocusRect;

			// Copy Tab pages
			for (int i = 0; i < tabPages.Count; i++)
			{
				try
				{
					tabPages[i].UpdateFrom(fromAsTabControl.tabPages[i]);
				}
				catch
				{
					break;
				}
			}

			// Other atributes
			m_Renderer.m_Palette.Copy(fromAsTabControl.Palette);
			ImageList = fromAsTabControl.ImageList;
			SelectedIndex = fromAsTabControl.SelectedIndex;

			Init();
		}
		#endregion

		#region Public Interfaces

		/// <summary>
		/// Returns without raising the event when nothing is selected. The page swap is bracketed
		/// by BeginUpdate/EndUpdate only after the handle exists and a paint has happened.
		/// </summary>
		protected virtual void OnSelectedTabChanged()
		{
			NTab selectedTab = tabHost.m_TabStrip.m_SelectedTab;

			if (selectedTab == null)
				return; 

			if (IsHandleCreated && hasPainted)
				NControlHelper.BeginUpdate(this);

			// The selected page is passed to HideAll and then made visible. A tab whose owner is
			// not an NTabPage leaves page visibility unchanged.
			NTabPage tabPage = selectedTab.m_Owner as NTabPage;
			if (tabPage != null)
			{
				tabPages.HideAll(tabPage);
				tabPage.Visible = true;
			}  
			
			// Scrolls the strip so the newly selected tab is in view.
			tabHost.EnsureVisible(selectedTab);

			if (IsHandleCreated && hasPainted)
				NControlHelper.EndUpdate(this, true);

			// When in design mode mark the control for updating
			if(DesignMode)
				ComponentChanged();

			// Handlers run last, after the page is visible and the designer has been notified.
			EventHandler handler = Events[SelectedTabChangedEvent] as EventHandler;
			if (handler != null) handler(this, EventArgs.Empty);
		}
		/// <summary>
		/// Renderer creation
		/// </summary>
		protected virtual NTabControlRenderer CreateRendererCore()
		{
			return new NTabControlRenderer(this);				
		}

		/// <summary>
		/// Recomputes border width, dock padding and host thickness from the current palette, strip
		/// size and alignment, then positions the host. Example, Top alignment, non-classic
		/// palette, strip height 24: DockPadding is 5 on every side, then Top becomes 29, and the
		/// host height is 24.
		/// </summary>
		protected internal virtual void Init()
		{
			if (IsHandleCreated && hasPainted)
				NControlHelper.BeginUpdate(this);

			// Assign the border size
			bool classicTheme = (m_Renderer.m_Palette.m_ColorScheme == ColorScheme.WindowsDefault) && !m_Renderer.m_Palette.m_XPThemeEnabled;
			borderWidth = classicTheme ? 2 : 1;


			// Initialize the tab strip
			tabHost.m_TabStrip.Init();

			// Calculate tab host size (should be inner versus the control)
			Size		tabSize = tabHost.m_TabStrip.Size;
			// Four pixels of margin plus the border on every side; the aligned side then gets the
			// strip thickness on top of that.
			DockPadding.All = borderWidth + 4;

			// Set the dock padding
			switch(tabHost.m_TabStrip.m_TabAlign)
			{
				case TabAlign.Top:
					DockPadding.Top	+= tabSize.Height;
					tabHost.Height = tabSize.Height;
					break;
				case TabAlign.Bottom:
					DockPadding.Bottom += tabSize.Height;
					tabHost.Height = tabSize.Height;
					break;
				case TabAlign.Left:
					DockPadding.Left		+= tabSize.Width;
					tabHost.Width = tabSize.Width;
					break;
				case TabAlign.Right:
					DockPadding.Right	+= tabSize.Width;
					tabHost.Width = tabSize.Width;
					break;
			}
	
			// Set the strip location
			tabHost.m_TabStrip.Location = new Point(0,0);

			LayoutTabHost();

			if (IsHandleCreated && hasPainted)
				NControlHelper.EndUpdate(this, true);
		}
		#endregion

		#region Handle Events

		/// <summary>
		/// Selection changes raised while the control is being disposed are dropped.
		/// </summary>
		void OnTabStripSelectedTabChanged(object sender, EventArgs e)
		{
			if (isDisposing)
				return;

			OnSelectedTabChanged();
		}
		#endregion

		#region Internal Interfaces
		/// <summary>
		/// With no pages, or before tabPages exists, the host is shrunk to empty and hidden. Only
		/// the MultiDocument style insets the host by the border width. Example, MultiDocument,
		/// border 2, Width 300, Top alignment: the host goes to (2,2) with width 296. For Bottom,
		/// the host's y is Height minus the strip height minus the inset.
		/// </summary>
		internal void LayoutTabHost()
		{
			// If there are no tab pages hide the tab host
			if(tabPages == null || tabPages.Count == 0)
			{
				if(tabHost != null)
				{
					tabHost.Size = Size.Empty;
					tabHost.Visible = false;
				}
				return;
			}
			else
			{
				// Ensure that we are visible
				tabHost.Visible = true;
			}

			// Update the tab host colors
			UpdateHostBackColor();

			// Init
			bool classicTheme			= m_Renderer.m_Palette.m_ColorScheme == ColorScheme.WindowsDefault && !m_Renderer.m_Palette.m_XPThemeEnabled;
			bool multiDocument			= tabHost.m_TabStrip.m_TabStyle == TabStyle.MultiDocument;
			int	 multiDocumentBorder	= multiDocument ? borderWidth : 0;

			// Set the location and the size of the tab host based on the alignment
			Size		tabSize = tabHost.m_TabStrip.Size;
			switch(tabHost.m_TabStrip.m_TabAlign)
			{
				case TabAlign.Top:
					if (classicTheme)
					{
						tabHost.Location = new Point(multiDocumentBorder, multiDocumentBorder);
						tabHost.Width = Width - 2 * multiDocumentBorder;
					}
					else
					{
						tabHost.Location = new Point(multiDocumentBorder, multiDocumentBorder);
						tabHost.Width = Width - 2 * multiDocumentBorder;
					}
					break;
				case TabAlign.Bottom:
					if (classicTheme)
					{
						tabHost.Location = new Point(multiDocumentBorder, Height - tabSize.Height - multiDocumentBorder);
						tabHost.Width = Width - 2 * multiDocumentBorder;
					}
					else
					{
						tabHost.Location = new Point(multiDocumentBorder, Height - tabSize.Height - multiDocumentBorder);
						tabHost.Width = Width - 2 * multiDocumentBorder;
					}
					break;
				case TabAlign.Left:
					if (classicTheme)
					{
						tabHost.Location = new Point(multiDocumentBorder, multiDocumentBorder);
						tabHost.Height = Height - 2 * multiDocumentBorder;
					}
					else
					{
						tabHost.Location = new Point(multiDocumentBorder, multiDocumentBorder);
						tabHost.Height = Height - 2 * multiDocumentBorder;
					}
					break;
				case TabAlign.Right:
					if (classicTheme)
					{
						tabHost.Location = new Point(Width - tabSize.Width - multiDocumentBorder, multiDocumentBorder);
						tabHost.Height = Height - 2 * multiDocumentBorder;
					}
					else
					{
						tabHost.Location = new Point(Width - tabSize.Width - multiDocumentBorder, multiDocumentBorder);
						tabHost.Height = Height - 2 * multiDocumentBorder;
					}
					break;
			}

			// Update tab host state 
			tabHost.UpdateAll();
		}
		/// <summary>
		/// Returns early without a parent. Non-MultiDocument styles give the host, the strip and
		/// the filler panel the parent's BackColor so the strip blends with what is behind it.
		/// MultiDocument uses the palette's Control.Light colour lightened twice.
		/// </summary>
		internal void UpdateHostBackColor()
		{
			if (Parent == null)
				return;

			Color parentColor = Parent.BackColor;

			// If we use the MultiDocument style we will use the palette color
			if (tabHost.m_TabStrip.m_TabStyle != TabStyle.MultiDocument)
			{
				tabHost.BackColor = parentColor;
				tabHost.m_TabStrip.BackColor = parentColor;
				tabHost.m_FakePanel.BackColor = parentColor;
				return;
			}

			// Get the palette background color
			parentColor = m_Renderer.m_Palette.m_ColorTable.m_Control.Light;

			// Here we want it ligher that it is so ...
			parentColor = ControlPaint.Light(parentColor);
			parentColor = ControlPaint.Light(parentColor);

			// Apply the color
			tabHost.BackColor = parentColor;
			tabHost.m_TabStrip.BackColor = parentColor;
			tabHost.m_FakePanel.BackColor = parentColor;
		}

		
		/// <summary>
		/// Tells the designer's change service that this control is about to change. Meant for
		/// design time, where that service is available.
		/// </summary>
		internal void ComponentChanging()
		{
			IComponentChangeService cs = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			cs.OnComponentChanging(this, null);
		}


		// Mark the control as changed
		internal void ComponentChanged()
		{
			// Reports the change to the designer's change service; the shown code calls this only
			// when DesignMode is true.
			IComponentChangeService cs = (IComponentChangeService)this.GetService(typeof(IComponentChangeService));
			cs.OnComponentChanged(this, null, null, null);
		}

		/// <summary>
		/// MultiDocument returns the client rectangle shrunk by one pixel in each direction so an
		/// outline drawn on it stays inside the control. Otherwise the page area overlaps the host
		/// by the border width so the frame meets the tabs. Example, Top alignment, 300x200
		/// control, host height and bottom 24, border 1: the result is (0,23,299,176), and 177 tall
		/// for the WindowsDefault scheme without XP themes.
		/// </summary>
		internal Rectangle GetContentRectangle()
		{
			NPalette palette = m_Renderer.m_Palette;
			Rectangle rect = ClientRectangle;
			
			// If we are in the document mode, return the basic rectangle
			if (tabHost.m_TabStrip.m_TabStyle == TabStyle.MultiDocument)
			{
				rect.Width -= 1; rect.Height -= 1;
				return rect;
			}

			// Else calculate
			bool xpTheme			= palette.m_ColorScheme == ColorScheme.WindowsDefault && palette.m_XPThemeEnabled;
			bool winDeafult			= palette.m_ColorScheme == ColorScheme.WindowsDefault && !palette.m_XPThemeEnabled;
			int  borderToUse		= xpTheme ? borderWidth : borderWidth;

			switch(tabHost.m_TabStrip.m_TabAlign)
			{
				case TabAlign.Top:
					rect = new Rectangle(0, tabHost.Bottom - borderToUse, Width - 1, Height - tabHost.Height);

					if (winDeafult)
					{
						rect.Height ++;
					}
						break;
				case TabAlign.Bottom:
					rect = new Rectangle(0, 0, Width - 1, Height- tabHost.Height + 1);
					break;
				case TabAlign.Left:
					rect = new Rectangle(tabHost.Width - borderToUse, 0, Width - tabHost.Width + borderToUse - 1, Height - 1);
					break;
				case TabAlign.Right:
					rect = new Rectangle(0, 0, Width - tabHost.Width, Height - 1);

					if (winDeafult)
					{
						rect.Width ++;
					}
					break;
			}

			// Clamped so the rectangle never starts at a negative coordinate and is never wider
			// than Width-1 or taller than Height-1.
			rect.X = Math.Max(0, rect.X);
			rect.Y = Math.Max(0, rect.Y);
			rect.Width  = Math.Min(rect.Width, Width-1);
			rect.Height = Math.Min(rect.Height, Height-1);

			return rect;
	}

		// Remove Tab
		internal void RemoveTabPage(NTabPage page)
		{
			// Remove from collection
			tabPages.RemovePage(page);

			// Get the tab
			NTab tab = page.m_Tab;
			// A page without a tab has already been detached, so nothing else happens and Init is
			// not run.
			if (tab == null)
				return;

			// Remove from manager
			tabHost.m_TabStrip.m_Tabs.Remove(tab);
			// The page-to-tab link is cleared before the tab is disposed, so the page no longer
			// refers to a disposed tab.
			page.m_Tab = null;
			tab.Dispose();

			// Init everything
			Init();
		}
		// Insert Tab
		internal void AddTabPage(NTabPage page)
		{
			// Insert in collection
			tabPages.InsertPage(page);

			// Create and Init a tab
			NTab tab = new NTab(page);

			// Store tab
			page.m_Tab = tab;

			// Init page
			page.InitIndent();

			// Insert in manager
			tabHost.m_TabStrip.m_Tabs.Add(tab);

			// Init everything
			Init();
		}
		#endregion

		#region Data

		/// <summary>
		/// Makes the base DesignMode, which is protected on Component, public while hiding it from
		/// the property grid.
		/// </summary>
		[Browsable(false)]
		public new bool DesignMode
		{
			get
			{
				return base.DesignMode;
			}
		}
		#endregion

		#region Properties

		[Category("Nevron.TabControl")]
		[Description("Gets the NTabPageCollection for that tab control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NTabPageCollection TabPages
		{
			get
			{
				return tabPages;
			}
		}

		/// <summary>
		/// Always false, so the designer never persists the collection through this property.
		/// </summary>
		[NObfuscatorVisible(false)]
		bool ShouldSerializeTabPages()
		{
			return false;
		}

		[Description("Gets or sets the tab alignment for the tab control.")]
		[Category("Nevron.TabControl")]
		[DefaultValue(TabAlign.Top)]
		public TabAlign TabAlign
		{
			get
			{
				return tabHost.m_TabStrip.m_TabAlign;
			}
			// Setting the current value is a no-op. Otherwise Init moves the padding and the host
			// to the new side, and Refresh repaints.
			set
			{
				if (tabHost.m_TabStrip.m_TabAlign == value)
					return;

				tabHost.m_TabStrip.m_TabAlign = value;
				
				// Update and redraw
				Init();
				Refresh();
			}
		}
		[DefaultValue(TabStyle.Standard)]
		[Description("Gets or sets the style of the tabs.")]
		[Category("Nevron.TabControl")]
		public TabStyle TabStyle
		{
			get
			{
				return tabHost.m_TabStrip.m_TabStyle;
			}
			// Init changes the MultiDocument inset, and UpdateHostBackColor switches between the
			// parent colour and the palette colour.
			set
			{
				if (tabHost.m_TabStrip.m_TabStyle == value)
					return;

				tabHost.m_TabStrip.m_TabStyle = value;

				// Update and redraw
				Init();
				UpdateHostBackColor();
			}
		}
		[Description("Gets or sets the orientation for the tabs text.")]
		[Category("Nevron.TabControl")]
		[DefaultValue(TextOrientation.Horizontal)]
		public TextOrientation TextOrientation
		{
			get
			{
				return tabHost.m_TabStrip.m_eTextOrientation;
			}
			set
			{
				if (tabHost.m_TabStrip.m_eTextOrientation == value)
					return;

				tabHost.m_TabStrip.m_eTextOrientation = value;
				
				// Init and draw
				Init();
			}
		}
		[Category("Nevron.TabControl")]
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the tab control will have scroll arrows.")]
		public bool HasArrows
		{
			get
			{
				return tabHost.m_bHasArrows;
			}
			// Turning the arrows off removes both scroll buttons from the filler panel; turning
			// them on only sets the flag before UpdateAll.
			set
			{
				if (value == tabHost.m_bHasArrows)
					return;

				tabHost.m_bHasArrows = value;
				if (!value)
				{
					tabHost.m_FakePanel.Controls.Remove(tabHost.m_RightScroll);
					tabHost.m_FakePanel.Controls.Remove(tabHost.m_LeftScroll);
				}
				tabHost.UpdateAll();
			}
		}
		[Category("Nevron.TabControl")]
		[Description("Gets or sets a value indicating whether the tab control will have a close button.")]
		[DefaultValue(false)]
		public bool HasClose
		{
			get
			{
				return tabHost.m_bHasClose;
			}
			// Turning the close button off removes its panel from the filler panel; UpdateAll then
			// relays out the host.
			set
			{
				if (value == tabHost.m_bHasClose)
					return;

				tabHost.m_bHasClose = value;
				if (!value)
				{
					tabHost.m_FakePanel.Controls.Remove(tabHost.m_ClosePanel);
				}
				tabHost.UpdateAll();
			}
		}
		[Description("Gets or sets the tab height of the control.")]
		[DefaultValue(20)]
		[Category("Nevron.TabControl")]
		public int TabHeight
		{
			// Read-only here. SetBoundsCore uses the same strip field for the control's minimum
			// size.
			get
			{
				return tabHost.m_TabStrip.m_TabHeight;
			}
		}

		[Category("Nevron.TabControl")]
		[Description("Gets or sets the width of the curve that is used to round the tabs.")]
		[DefaultValue(4)]
		public int TabCurveWidth
		{
			get
			{
				return tabHost.m_TabStrip.m_TabCurveWidth;
			}
			// The strip is re-initialised only when it has tabs; the host is repainted either way.
			set
			{
				if (value == tabHost.m_TabStrip.m_TabCurveWidth)
					return;

				tabHost.m_TabStrip.m_TabCurveWidth = value;
				
				if (tabHost.m_TabStrip.m_Tabs.Count > 0)
					tabHost.m_TabStrip.Init();
				tabHost.Refresh();
			}
		}
		
		[Description("Gets or sets a value whether a tooltip (if any) should be displayed when the mouse hovers a tab.")]
		[Category("Nevron.TabControl")]
		[DefaultValue(true)]
		public bool ShowToolTips
		{
			get
			{
				return tabHost.m_TabStrip.m_bShowToolTips;
			}
			set
			{
				tabHost.m_TabStrip.m_bShowToolTips = value;
			}
		}
		[Description("Gets or sets the image list associated with the tab control.")]
		[Category("Nevron.TabControl")]
		[DefaultValue(null)]
		public ImageList ImageList
		{
			get
			{
				return tabHost.m_TabStrip.m_ImageList;
			}
			// Re-initialises only the strip after the image list is assigned.
			set
			{
				tabHost.m_TabStrip.m_ImageList = value;
				tabHost.m_TabStrip.Init();
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public NTabPage SelectedTab
		{
			// Returns null when nothing is selected or when the selected tab's owner is not an
			// NTabPage.
			get
			{
				NTab selectedTab = tabHost.m_TabStrip.m_SelectedTab;
				if (selectedTab == null)
					return null;

				return selectedTab.m_Owner as NTabPage;
			}
			set
			{
				// A page with no tab in this control, where GetTab returns null, is ignored.
				NTab tab = tabPages.GetTab(value);
				if (tab != null)
					tabHost.m_TabStrip.SetSelected(tab);
			}
		}
		[Browsable(false)]
		public int SelectedIndex
		{
			// The index is the tab's position in the strip's list, or -1 when nothing is selected.
			get
			{
				return tabHost.m_TabStrip.m_Tabs.IndexOf(tabHost.m_TabStrip.m_SelectedTab); 
			}
			set
			{
				// Out-of-range values are ignored; with 3 tabs, only 0 to 2 select anything.
				if (value < 0 || value > tabHost.m_TabStrip.m_Tabs.Count - 1)
					return;

				NTab tab = tabHost.m_TabStrip.m_Tabs[value];
				tabHost.m_TabStrip.SetSelected(tab);
			}
		}

		[DefaultValue(false)]
		[Category("Nevron.TabControl")]
		[Description("Gets or sets a value whether user can reorder tabs using mouse dragging.")]
		public bool AllowTabReorder
		{
			get
			{
				return tabHost.m_TabStrip.m_bAllowReorder;
			}
			set
			{
				tabHost.m_TabStrip.m_bAllowReorder = value;
			}
		}
		[DefaultValue(true)]
		[Category("Nevron.TabControl")]
		[Description("Gets or sets a value whether each tab will display feedback when hovered.")]
		public bool HotTrack
		{
			get
			{
				return tabHost.m_TabStrip.m_bHotTrack;
			}
			set
			{
				tabHost.m_TabStrip.m_bHotTrack = value;
			}
		}
		[DefaultValue(true)]
		[Category("Nevron.TabControl")]
		[Description("Gets or sets a value whether a selected tab will display focus rect.")]
		public bool ShowFocusRect
		{
			get
			{
				return tabHost.m_TabStrip.m_bShowFocus;
			}
			set
			{
				tabHost.m_TabStrip.m_bShowFocus = value;
				Refresh();
			}
		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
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

		/// <summary>
		/// Never serialized, because ApplyPalette overwrites BackColor from the palette's colour
		/// table.
		/// </summary>
		[NObfuscatorVisible(false)]
		bool ShouldSerializeBackColor()
		{
			return false;
		}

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
		/// <summary>
		/// Never serialized, because ApplyPalette overwrites ForeColor from the palette's colour
		/// table.
		/// </summary>
		[NObfuscatorVisible(false)]
		bool ShouldSerializeForeColor()
		{
			return false;
		}

		[Browsable(false)]
		public bool Selectable
		{
			get
			{
				return tabHost.m_TabStrip.m_Selectable;
			}
			// The getter reads the strip's field, while the setter goes through the strip's
			// Selectable property.
			set
			{
				tabHost.m_TabStrip.Selectable = value;
			}
		}

		[DefaultValue(false)]
		[Category("Nevron.TabControl")]
		[Description("Gets or sets a value whether a theme background when current color scheme is WindowsDefault.")]
		public bool DrawThemeBackground
		{
			get
			{
				return themeBackgroundEnabled;
			}
			// Only takes effect when the palette has XP themes enabled; Invalidate(true) repaints
			// the children too.
			set
			{
				if(themeBackgroundEnabled == value)
					return;

				themeBackgroundEnabled = value;
				Invalidate(true);
			}
		}

		#endregion
	}
}
