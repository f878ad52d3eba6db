/*
 * Provides a CheckBox that paints itself entirely through an NButtonRenderer, while a CheckBoxInfo
 * created in the constructor tracks layout, focus and interactive state. Mouse, keyboard, focus
 * and enable events are forwarded to that info object or reset it. OnPaint reads the info object
 * to draw the glyph or button background, the text, the image and the focus rectangle. The
 * control's own BackColor and ForeColor are hidden from the designer and never serialized. The
 * Renderer and Palette setters carry the palette inheritance scopes over, so replacing either one
 * keeps the inheritance setting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	[Designer(typeof(NButtonDesigner))]
	[ToolboxBitmap(typeof(NCheckBox), "Resources.ToolboxBitmaps.NCheckBox.bmp")]
	[LicenseProvider(typeof(NLicenseProvider))]
	public class NCheckBox : CheckBox, 
		INRendererProvider, INPaletteProvider, INUpdateable, INInteractiveControl, INImageListProvider
	{
		#region Constructors
		/// <summary>
		/// License validation runs before any setup. UserPaint with AllPaintingInWmPaint routes all
		/// drawing to OnPaint, DoubleBuffer reduces flicker, and SupportsTransparentBackColor lets
		/// TransparentBackground assign Color.Transparent.
		/// </summary>
		public NCheckBox()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.Pro);

			this.SetStyle(
				ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer |
				ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
				ControlStyles.SupportsTransparentBackColor, 
				true);
			this.SetStyle(ControlStyles.Opaque, false);
			
			m_Renderer = new NButtonRenderer(this);
			m_Info = new CheckBoxInfo(this);

			m_bTransparentBackground = false;		
		}
		#endregion

		#region Implementation
		/// <summary>
		/// IsDisposing is raised before the renderer and base are torn down, so OnMouseUp stops
		/// forwarding to the info object once disposal has started.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			IsDisposing = true;
			if(disposing && m_Renderer != null)
				m_Renderer.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Overridden. PaintEventArgs.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			bool drawGlyph = false;

			// Measure runs first, so the info's layout reflects the current Graphics before any
			// rendering call uses it.
			m_Info.Measure(g);

			// Normal appearance draws the separate check glyph, while Button appearance paints the
			// whole background in a style that reflects CheckState. drawGlyph tells DrawFocusRect
			// which of the two layouts it is framing.
			switch(this.Appearance)
			{
				case Appearance.Normal:
					m_Renderer.DrawCheckGlyph(e.Graphics, m_Info);
					drawGlyph = true;
					break;
				case Appearance.Button:
					m_Renderer.DrawCheckBackground(g, m_Info, this.CheckState);
					break;
			}

			m_Renderer.DrawText(g, m_Info);
			m_Renderer.DrawImage(g, m_Info);

			// The focus rectangle is drawn only when the info allows it and the control actually
			// has focus.
			if (!m_Info.FocusRectVisible || !this.Focused) 
				return;

			m_Renderer.DrawFocusRect(g, m_Info, drawGlyph);
		}
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Resets the visual state and clears pending mouse and key presses, so a control
			// disabled or enabled mid-press does not keep a pressed look.
			m_Info.SetState(InteractiveState.Default);
			m_Info.IsMouseDown = false;
			m_Info.IsKeyDown = false;

			base.OnEnabledChanged(e);
		}
		#endregion

		#region "Mouse Handling"
		/// <summary>
		/// Overridden. MouseEventArgs.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Base handling runs first; once disposal has begun, the info object is no longer
			// updated.
			base.OnMouseUp(e);
			if (IsDisposing)
				return;

			m_Info.OnMouseUp(e);
		}
		/// <summary>
		/// Overridden. MouseEventArgs.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			m_Info.OnMouseMove(e);
		}
		/// <summary>
		/// Overridden. MouseEventArgs.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_Info.OnMouseDown(e);
		}
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			m_Info.OnMouseEnter();
		}
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_Info.OnMouseLeave();
		}
		#endregion

		#region "Focus Handling"
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// A repaint on focus change matters only when the focus rectangle can be shown;
			// OnLostFocus applies the same rule.
			if(m_Info.FocusRectVisible)
				this.Refresh();
		}
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			if(m_Info.FocusRectVisible)
				this.Refresh();
		}
		#endregion

		#region "Property related stuff"
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Lets the info object react when the control is placed in a new container or the
			// container's color changes.
			m_Info.UpdateBackColor();
		}
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			m_Info.UpdateBackColor();
		}
		/// <summary>
		/// Overridden. Keys.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			// Space is declared an input key, so OnKeyDown and OnKeyUp below receive it.
			if(keyData == Keys.Space)
				return true;
			return base.IsInputKey (keyData);
		}
		/// <summary>
		/// Overridden. KeyEventArgs.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Space)
			{
				// Holding Space shows the pressed look, as a mouse press would.
				m_Info.SetState(InteractiveState.Pressed);
				m_Info.IsKeyDown = true;
			}

			base.OnKeyDown (e);
		}
		/// <summary>
		/// Overridden. KeyEventArgs.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Space)
			{
				m_Info.IsKeyDown = false;
				// On release the cursor decides the next look: Hovered if it is still inside the
				// client area, otherwise Default.
				Point pt = this.PointToClient(MousePosition);
				InteractiveState state = this.ClientRectangle.Contains(pt) ? 
					InteractiveState.Hovered : InteractiveState.Default;
				m_Info.SetState(state);
			}
			base.OnKeyUp (e);
		}
		/// <summary>
		/// Overridden. EventArgs.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			// Clears the mouse-press flag before the base click handling runs.
			m_Info.IsMouseDown = false;
			base.OnClick (e);
		}
		#endregion

		#region Renderer & Palette functionality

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
				// A null or non-button renderer is rejected. The old palette's contents and
				// inheritance scopes are copied into the new renderer's palette, and the renderer
				// is then bound to this control and repainted.
				if (!(value is NButtonRenderer))
				{
					throw new ArgumentException("You may assign only a valid NButtonRenderer to a NCheckBox control.");
				}

				// Set parent.
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.m_InheritanceScopes = m_Renderer.m_Palette.m_InheritanceScopes;
			
				m_Renderer = value as NButtonRenderer;
				m_Renderer.m_Parent = this;

				this.Refresh();
			}
		}

		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets the NPalette used to render the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NPalette Palette
		{
			get
			{
				return m_Renderer.m_Palette;
			}
			set
			{
				// The supplied palette is assigned as is rather than copied. It takes over the
				// current inheritance scopes, so PaletteInheritance survives the swap.
				if (value == null)
				{
					throw new ArgumentException("You may not assign null as Palette.");
				}
			
				value.m_InheritanceScopes = m_Renderer.m_Palette.m_InheritanceScopes;
			
				m_Renderer.m_Palette = value;
				
				this.Refresh();
			}
		}

		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		[DefaultValue(PaletteInheritance.All)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				// The value is stored on the palette itself, not on the control.
				return this.Palette.m_InheritanceScopes;
			}
			set
			{
				this.Palette.m_InheritanceScopes = value;
			}
		}
        [NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			// Follows the designer's ShouldSerialize convention: the palette is written only when
			// it reports values worth saving.
			return m_Renderer.m_Palette.ShouldSerialize();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual void ApplyPalette(NPalette palette)
		{
			// A null palette skips the copy. Otherwise the contents are copied into the existing
			// palette rather than replacing it.
			if (palette != null)
			{
				m_Renderer.m_Palette.Copy(palette);
			}

			// Without a container there is nothing to sync colors with or repaint.
			if(this.Parent == null)
				return;

			m_Info.UpdateBackColor();

			// Invalidate(true) also repaints child controls.
			this.Invalidate(true);
		}
		#endregion

		#region State

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InteractiveState State
		{
			get
			{
				return m_Info.m_State;
			}
			set
			{
				// Skips SetState when the value is unchanged.
				if(m_Info.m_State == value)
					return;
				m_Info.SetState(value);
			}
		}
		#endregion

		#region INUpdateable Members
		public void UpdateFrom(object from)
		{
			// Anything other than an NCheckBox throws ArgumentException before any field is
			// touched.
			if(!(from is NCheckBox))
				throw new ArgumentException("The object to update from should be a NCheckBox!");
			
			// Generic field copying runs first, then control values, info flags and palette, and
			// finally the check-box properties. Later assignments therefore win over the earlier
			// bulk copies.
			Nevron.UI.NUISystem.CopyCloneableFields(from, this);		

			NCheckBox checkBox = from as NCheckBox;

			NControlHelper.CopyControlValues(checkBox, this);

			// Copy the execution flags and color properties
			m_Info.Copy(checkBox.m_Info);
			ApplyPalette(checkBox.Palette);

			this.Image = checkBox.Image;
			this.ImageIndex = checkBox.ImageIndex;
			this.ImageList = checkBox.ImageList;
			this.TextAlign = checkBox.TextAlign;
			this.ImageAlign = checkBox.ImageAlign;		
			this.CheckState = checkBox.CheckState;
			this.CheckAlign = checkBox.CheckAlign;
			this.Checked = checkBox.Checked;
			this.ThreeState = checkBox.ThreeState;
			this.Appearance = checkBox.Appearance;
		}
		#endregion
		/// <summary>
		/// Gets or sets the ImageList index value of the Image displayed on the NButton.
		/// </summary>
		/// <value>The index value of the Image displayed on the NButton.</value>
		/// <remarks>
		/// If the Image property is set, the image referred to be the Image property 
		/// will be displayed instead of the ImageList image. If both ImageList and 
		/// Image are set to null the ImageIndex property will have no effect.
		/// </remarks>
		[
		Category("Nevron.CheckBox"), 
		DefaultValue(-1),
		NRunTimeBrowsable(true),
		Description("Gets or sets the imagelist index value of the image displayed on the NButton."),
		Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))
		]
		public new int ImageIndex
		{
			get
			{
				// Both accessors pass straight through to the base property; the redeclaration
				// carries the designer attributes above.
				return base.ImageIndex;
			}
			set
			{
				base.ImageIndex = value;
			}
		}

		/// <summary>
		/// Retrieves or sets a value whether the NButton will receive focus on
		///  tab switching or on mouse down.
		/// </summary>
		/// <value>
		/// <B>true</B> if it's allowed to receive focus, <B>false</B> otherwise
		/// </value>
		[
		Category("Nevron.CheckBox"),
		DefaultValue(true),
		NRunTimeBrowsable(true),
		Description("Gets or sets a value whether the button can receive focus.")
		]
		public bool Selectable
		{
			get
			{
				return this.GetStyle(ControlStyles.Selectable);
			}
			set
			{
				// UpdateStyles applies the new Selectable style. TabStop is kept equal to it, so a
				// non-selectable control is also skipped by Tab.
				this.SetStyle(ControlStyles.Selectable, value);
				this.UpdateStyles();
				this.TabStop = value;
			}
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new FlatStyle FlatStyle
		{
			get
			{
				return base.FlatStyle;
			}
			set
			{
			}
		}
		/// <summary>
		/// Retrieves the common NButton properties.
		/// </summary>
		[
		Category("Nevron.CheckBox"),
		Description("Gets the common NButton properties."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NButtonBaseInfo ButtonProperties
		{
			get
			{
				// Exposes the live info object. Content serialization lets the designer persist
				// its properties, subject to ShouldSerializeButtonProperties.
				return m_Info;
			}
		}
        [NObfuscatorVisible(false)]
		private bool ShouldSerializeButtonProperties()
		{
			return m_Info.ShouldSerialize();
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
        [NObfuscatorVisible(false)]
		private bool ShouldSerializeBackColor()
		{
			// Always false, so the designer never persists BackColor; TransparentBackground sets
			// it at run time instead.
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
        [NObfuscatorVisible(false)]
		private bool ShouldSerializeForeColor()
		{
			// Always false, so the designer never writes ForeColor either.
			return false;
		}
		/// <summary>
		/// If the check box's BackColor is transparent , you can set
		/// this property to force the check box request the background
		/// from his parent.
		/// </summary>
		[
		Category("Nevron.CheckBox"),
		DefaultValue(false),
		Description("Gets or sets a value whether the NCheckBox will ask its parent to draw the background.")
		]
		public bool TransparentBackground
		{
			get
			{	
				return m_bTransparentBackground;
			}
			set
			{
				m_bTransparentBackground = value;
				// True sets a transparent BackColor, which the constructor's style permits; false
				// restores the palette's control color.
				this.BackColor = (value == true) ? 
					Color.Transparent : 
					m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
				this.Refresh();
			}
		}

		#region INImageListProvider Members

		ImageList INImageListProvider.ImageList
		{
			get
			{
				// Explicit interface member that forwards to the inherited ImageList in both
				// directions.
				return this.ImageList;
			}
			set
			{
				this.ImageList = value;
			}
		}

		#endregion
		#region Fields
		/// <summary>
		/// The button renderer.
		/// </summary>
		internal protected NButtonRenderer m_Renderer;
		/// <summary>
		/// Disposing.
		/// </summary>
		internal bool IsDisposing;
		/// <summary>
		/// Job for transparency.
		/// </summary>
		internal bool m_bTransparentBackground;
		/// <summary>
		/// Common Button properties & flags.
		/// </summary>
		internal CheckBoxInfo m_Info;
		#endregion
	}
}
