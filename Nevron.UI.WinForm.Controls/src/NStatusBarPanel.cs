using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls 
{
	#region NStatusBarPanel

	/// <summary>
	/// Represents a status panel in a NStatusBar control. Apart from string or image status panels, this class provides
	/// functionality to host a control in the panel.
	/// </summary>
	[ToolboxItem(false)]
	public class NStatusBarPanel : StatusBarPanel, INImageListProvider
	{
		#region Declarations

		/// <summary>
		/// Control to be hosted in the panel
		/// </summary>
		internal Control m_Control;

		/// <summary>
		/// Panel rectangle
		/// </summary>
		internal Rectangle LayoutBounds;

		/// <summary>
		/// Real panel rectangle
		/// </summary>
		internal Rectangle ContentBounds;

		internal Size m_TextSize;

		internal bool m_bVisible;

		internal int ImageIndexValue;

		internal Color m_BackColor;
		 
		internal Color ForeColorValue;

		internal BorderStyle3D BorderStyleValue;

		internal NPadding PaddingValue; 

		[NonSerialized]
		internal int Position;

		[NonSerialized]
		internal NStatusBar m_Parent;

		[NonSerialized]
		internal int BorderWidth;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public NStatusBarPanel()
		{
			this.m_Control = null;
			// -1 means no image index; GetImage treats any index outside the list as no image.
			this.ImageIndexValue = -1;
			this.LayoutBounds = Rectangle.Empty;
			this.ContentBounds = Rectangle.Empty;
			this.m_bVisible = true;
			this.m_BackColor = Color.Empty;
			this.ForeColorValue = Color.Empty;
			this.BorderStyleValue = BorderStyle3D.Raised;
			this.m_TextSize = Size.Empty;
			// Padding starts as a non-null object, which ApplyPadding relies on and the Padding
			// setter keeps.
			this.PaddingValue = new NPadding();
		}

		/// <summary>
		/// Constructor taking the text of the panel
		/// </summary>
		/// <param name="text"> Text of the panel.</param>
		public NStatusBarPanel(string text) : this()
		{
			this.Text = text;
		}

		/// <summary>
		/// Constructor taking the text and the image index of the panel
		/// </summary>
		/// <param name="text"> Text of the panel.</param>
		/// <param name="imageIndex"> Image index of the panel.</param>
		public NStatusBarPanel(string text, int imageIndex) : this()
		{
			this.Text = text;
			this.ImageIndexValue = imageIndex;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the paddings to be applied to the hosted control.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the padding information to be applied on hosted control."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPadding Padding
		{
			get
			{
				return PaddingValue;
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("Padding");

				PaddingValue = value;
			}
		}

		[NObfuscatorVisible(false)]
		private bool ShouldSerializePadding()
		{
			return NUISystem.ShouldSerializeObject(PaddingValue);
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void OnPaddingChanged()
		{
			// Only moves the hosted control; the panel bounds are not recomputed here.
			this.UpdateControl();
		}

		/// <summary>
		/// Gets or sets the ImageList to be used to acquire the images by the status bar panel from.
		/// </summary>	
		[Browsable(false), 
		EditorBrowsable(EditorBrowsableState.Never), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageList ImageList
		{
			get
			{
				if (this.Parent != null)
					return this.Parent.ImageList;

				return null;
			}

			set
			{
				// cannot assign or store
			}
		}

		/// <summary>
		/// Gets the image of the panel.
		/// </summary>
		/// <returns> Image of the panel.</returns>
		protected internal virtual Image GetImage()
		{
			if (this.Parent == null)
				return null;

			// An Icon set on the panel wins over the image list, and a new bitmap is made on each
			// call.
			if (this.Icon != null)
				return this.Icon.ToBitmap();

			ImageList imageList = this.Parent.ImageList;

			if (imageList == null)
				return null;

			// An index outside 0 to Count - 1 gives no image rather than an exception.
			if (ImageIndexValue < 0 || ImageIndexValue > imageList.Images.Count - 1)
				return null;

			return imageList.Images[ImageIndexValue];
		}

		/// <summary>
		/// Called to update the hosted control bounds
		/// </summary>
		protected internal virtual void UpdateControl()
		{
			if (m_Control == null || Parent == null)
				return;

			// The hosted control is moved into the status bar, which then gives it the bar's
			// palette through OnControlAdded.
			if (m_Control.Parent != Parent)
				m_Control.Parent = Parent;

			Rectangle rControlBounds = ContentBounds;
			this.ApplyPadding(ref rControlBounds);
			m_Control.Size = rControlBounds.Size;

			Size controlSize = m_Control.Size;
			// The control is centred in the padded content area; once its Size is set to that
			// area, the offsets are zero unless the control limits its own size.
			m_Control.Location = new Point(
				rControlBounds.Left + (rControlBounds.Width - controlSize.Width) / 2,
				rControlBounds.Top + (rControlBounds.Height - controlSize.Height) / 2);

			// ensure the width of the panel is okay!
			if (this.m_Control.Width > this.Width + 2)
				this.MinWidth = this.m_Control.Width + 2;
		}

		/// <summary>
		/// Called to set the panel and control bounds
		/// </summary>
		/// <param name="r"> Rectangle to set.</param>
		protected internal virtual void SetBounds(Rectangle r)
		{
			// LayoutBounds keeps the full slot for painting and hit-testing, and ContentBounds is
			// the inner area.
			this.LayoutBounds = r;

			// With separators on, two pixels on the right are kept free for the separator line.
			if (m_Parent != null && m_Parent.SeparatorsEnabled)
				r.Width -= 2;

			// Example: a slot of (0, 0, 100, 22) becomes (1, 1, 98, 20), or (1, 1, 96, 20) with
			// separators.
			r.Inflate(-1, -1);

			if (m_Control != null)
			{
				// Panels hosting a control return early, so they keep ContentBounds at full inner
				// height and BorderWidth is not updated.
				this.ContentBounds = r;
				return;
			}
			
			this.ContentBounds = r;
			// Text and image panels lose one more pixel at the bottom.
			this.ContentBounds.Height -= 1;

			switch (BorderStyleValue)
			{
				case BorderStyle3D.Sunken :
				case BorderStyle3D.Bump :
				case BorderStyle3D.Etched :
				case BorderStyle3D.Float :
					BorderWidth = 1;
					break;
				case BorderStyle3D.FloatDiamond :
					BorderWidth = 2;
					break;
				default :
					BorderWidth = 0;
					break;
			}
		}

		/// <summary>
		/// Computes the size of the panel's text using a given graphics object.
		/// </summary>
		/// <param name="g"> Graphics object to compute with.</param>
		protected internal virtual void Measure(Graphics g)
		{
			NStatusBar parent = this.Parent;

			if (parent == null)
				return;

			// A panel that is not yet in an NStatusBar keeps its previous text size.
			m_TextSize = NUIRenderer.MeasureText(g, this.Text, parent.Font, parent.m_Renderer.m_TextFormatFlags);
		}

		/// <summary>
		/// Applies the current padding to the passed in rectangle.
		/// </summary>
		/// <param name="r"> Rectangle to apply paddings to.</param>
		protected virtual void ApplyPadding(ref Rectangle r)
		{
			int left = PaddingValue.Left;
			// Example: a 100 x 20 area with padding 2 on every side becomes 96 x 16, moved by 2
			// pixels each way; large padding can make the size negative.
			r.X += left;
			r.Width -= left + PaddingValue.Right;

			int top = PaddingValue.Top;
			r.Y += top;
			r.Height -= top + PaddingValue.Bottom;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the bounds of the panel.
		/// </summary>
		[Browsable(false)]
		public Rectangle Bounds
		{
			get
			{
				return LayoutBounds;
			}
		}

		/// <summary>
		/// Gets or sets a value whether the panel is visible.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets a value whether the panel is visible."),
		DefaultValue(true)]
		public bool Visible
		{
			get
			{
				return m_bVisible;
			}

			set
			{
				if (m_bVisible == value)
					return;

				m_bVisible = value;
				// A visibility change triggers a layout pass, which calls UpdatePanels.
				if (m_Parent != null)
					m_Parent.PerformLayout();
			}
		}

		/// <summary>
		/// Gets or sets the the image index of the image of the panel.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the border style for the NStatusBarPanel."),
		DefaultValue(-1)]
		public int ImageIndex
		{
			get
			{
				return ImageIndexValue;
			}

			set
			{
				ImageIndexValue = value;

				// Only this panel's slot is repainted; layout is not recomputed.
				if (Parent != null)
					Parent.Invalidate(LayoutBounds);
			}
		}

		/// <summary>
		/// Gets or sets the text of the panel.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the text of the panel."),
		DefaultValue("")]
		public string Text
		{
			get
			{
				return base.Text;
			}

			set
			{
				
				// Any exception from setting the text or laying out is swallowed, so a failed
				// assignment is silent.
				try
				{
					base.Text = value;

					if (this.Parent != null)
						this.Parent.UpdatePanels();
				}

				catch
				{}
			}
		}

		/// <summary>
		/// Gets the parent of the panel.
		/// </summary>
		[
		Browsable(false)
		]
		public NStatusBar Parent
		{
			get
			{
				return base.Parent as NStatusBar;
			}
		}

		/// <summary>
		/// Gets or sets the border style for the NStatusBarPanel.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the border style for the NStatusBarPanel."),
		DefaultValue(BorderStyle3D.Raised)]
		public BorderStyle3D BorderStyle
		{
			get
			{
				return BorderStyleValue;
			}

			set
			{
				if (BorderStyleValue == value)
					return;

				BorderStyleValue = value;

				if (this.Parent != null)
					this.Parent.Invalidate(LayoutBounds);
			}
		}

		/// <summary>
		/// Gets or sets the control hosted in the panel.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the control hosted by the NStatusBarPanel."),
		DefaultValue(null)]
		public Control Control
		{
			get
			{
				return m_Control;
			}
			set
			{
				// No check is made here against the control already being hosted elsewhere; the
				// next layout pass moves it into the bar.
				// The previous control leaves the bar once it is no longer m_Control, or the layout
				// that its removal runs would host it again.
				Control previous = m_Control;
				m_Control = value;
				if (previous != null && previous != value && Parent != null)
					Parent.Controls.Remove(previous);
				if (Parent != null)
					Parent.PerformLayout();
			}
		}

		/// <summary>
		/// Gets the index of the panel taking only visible panels in mind.
		/// </summary>
		[Browsable(false)]
		public int Index
		{
			get
			{
				return Position;
			}
		}

		/// <summary>
		/// Gets or sets the Color for the panel's background.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the Color used to fill the panel's background.")]
		public Color BackColor
		{
			get
			{
				// An empty colour means the palette's light control colour; once a colour is set,
				// it no longer follows the palette.
				if ( m_BackColor == Color.Empty && this.Parent != null )
					return Parent.m_Renderer.m_Palette.m_ColorTable.m_Control.Light;

				return m_BackColor;
			}

			set
			{
				if (m_BackColor == value)
					return;

				m_BackColor = value;

				if (Parent != null)
					Parent.Invalidate(LayoutBounds);
			}
		}

		
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			return m_BackColor != Color.Empty;
		}
		/// <summary>
		/// Gets or sets the foreground Color for the panel.
		/// </summary>
		[Category("Nevron.StatusBarPanel"),
		Description("Gets or sets the Color used to draw panel's text.")]
		public Color ForeColor
		{
			get
			{
				// An empty colour means the palette's text colour is used.
				if ( ForeColorValue == Color.Empty && this.Parent != null )
					return Parent.m_Renderer.m_Palette.m_ColorTable.m_Text.Color;

				return ForeColorValue;
			}

			set
			{
				if (ForeColorValue == value)
					return;

				ForeColorValue = value;
			
				if (Parent != null)
					Parent.Invalidate(LayoutBounds);
			}
		}

		
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			return ForeColorValue != Color.Empty;
		}
		#endregion
	}

	#endregion

	#region NStatusBarPanelCollection

	/// <summary>
	/// Represents a collection of NStatusBarPanel objects in a NStatusBar control.
	/// </summary>
	public class NStatusBarPanelCollection : StatusBar.StatusBarPanelCollection
	{
		#region Declarations

		/// <summary>
		/// Parent reference
		/// </summary>
		internal NStatusBar Owner;
		#endregion

		#region Constructors

		/// <summary>
		/// Constructor taking the owning status bar
		/// </summary>
		/// <param name="sb"> Owning status bar </param>
		public NStatusBarPanelCollection(NStatusBar sb) :base(sb)
		{
			Owner = sb;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds a NStatusBarPanel to the collection.
		/// </summary>
		/// <param name="panel"> A NStatusBarPanel that represents the panel to add to the control.</param>
		/// <returns> The zero-based index of the panel within the collection.</returns>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int Add(StatusBarPanel panel)
		{
			if (!(panel is NStatusBarPanel))
				throw new ArgumentException("You may add only NStatusBarPanel panels to a NStatusBar!");

			// This overload does not set m_Parent or call OnPanelAdded; that happens in Insert.
			return base.Add(panel);
		}

		/// <summary>
		/// Adds a panel with the specified text to the collection.
		/// </summary>
		/// <param name="text"> A string representing the text of the panel displayed in the NStatusBar.</param>
		/// <returns> A NStatusBarPanel that represents the panel added to the control.</returns>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override StatusBarPanel Add(string text)
		{
			NStatusBarPanel panel = new NStatusBarPanel();
			panel.Text = text;
			this.Add(panel);
			return panel; 
		}

		/// <summary>
		/// Adds an array of NStatusBarPanel objects to the collection.
		/// </summary>
		/// <param name="panels"> An array of NStatusBarPanel objects representing the panels to add to the control.</param>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override void AddRange(StatusBarPanel[] panels)
		{
			// Items that are not NStatusBarPanel are skipped silently, unlike Add, which throws.
			foreach (StatusBarPanel sb in panels)
				if (sb is NStatusBarPanel)
					this.Add(sb);
		}

		/// <summary>
		/// Inserts a NStatusBarPanel into the collection at the specified location.
		/// </summary>
		/// <param name="index"> A zero-based index value that represents the location in the collection to insert the panel.</param>
		/// <param name="panel"> A NStatusBarPanel that represents the panel to insert.</param>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override void Insert(int index, StatusBarPanel panel)
		{
			if (!(panel is NStatusBarPanel))
				throw new ArgumentException("You may add only NStatusBarPanel panels to a NStatusBar!");

			base.Insert(index, panel);
			NStatusBarPanel panel2 = (NStatusBarPanel)panel;
			// m_Parent is set before OnPanelAdded so the measuring and layout it triggers can see
			// SeparatorsEnabled.
			panel2.m_Parent = Owner;
			
			if (Owner != null)
				Owner.OnPanelAdded(panel2);
		}	

		/// <summary>
		/// Removes all panels from the NStatusBar control.
		/// </summary>
		public override void Clear()
		{
			base.Clear();

			// Clearing the panels also removes every child control of the bar, not only hosted
			// panel controls.
			if (Owner != null)
				Owner.Controls.Clear();
		}

		/// <summary>
		/// Removes a NStatusBarPanel from the collection.
		/// </summary>
		/// <param name="panel"> A NStatusBarPanel that represents the panel to remove from the control.</param>
		public override void Remove(StatusBarPanel panel)
		{
			if (!(panel is NStatusBarPanel))
				throw new ArgumentException("You may add only NStatusBarPanels to a NStatusBar.");

			NStatusBarPanel sb = panel as NStatusBarPanel;

			// The hosted control is taken off the bar before the panel is removed, so it does not
			// stay on screen.
			if (sb.m_Control != null)
				Owner.Controls.Remove(sb.m_Control);
			
			sb.m_Parent = null;

			base.Remove(panel);
		}

		/// <summary>
		/// Removes the panel at the specified index within the collection.
		/// </summary>
		/// <param name="index"> The index of the NStatusBarPanel control.</param>
		public override void RemoveAt(int index)
		{
			try
			{
				// A bad index or missing control is ignored here; base.RemoveAt still runs and
				// reports a bad index itself.
				Control ctrl = this[index].m_Control;
				if (ctrl != null)
					Owner.Controls.Remove(ctrl);
			}
			catch
			{
			}

			base.RemoveAt(index);
		}
	
		/// <summary>
		/// Adds a NStatusBarPanel to the collection.
		/// </summary>
		/// <param name="panel"> A NStatusBarPanel that represents the panel to add to the control.</param>
		/// <returns> The zero-based index of the panel within the collection.</returns>
		public int Add (NStatusBarPanel panel)
		{
			return base.Add (panel);
		}

		/// <summary>
		/// Adds an array of NStatusBarPanel objects to the collection.
		/// </summary>
		/// <param name="panels"> An array of NStatusBarPanel objects representing the panels to add to the control.</param>
		public void AddRange(NStatusBarPanel[] panels) 
		{
			for (int i = 0; i < panels.Length; i++)
				Add (panels[i]);
		}

		/// <summary>
		/// Inserts a NStatusBarPanel into the collection at the specified location.
		/// </summary>
		/// <param name="index"> A zero-based index value that represents the location in the collection to insert the panel.</param>
		/// <param name="panel"> A NStatusBarPanel that represents the panel to insert.</param>
		public void Insert(int index, NStatusBarPanel panel) 
		{
			this.Insert(index, (StatusBarPanel)panel);
		}

		/// <summary>
		/// Gets or sets the NStatusBarPanel at the specified index location.
		/// </summary>
		public new NStatusBarPanel this[int index]
		{
			get
			{
				// Returns null, not an exception, if the stored panel is not an NStatusBarPanel.
				return base[index] as NStatusBarPanel; 
			}
			set
			{
				base[index] = value;    
			}
		}

		#endregion
	}

#endregion
}
