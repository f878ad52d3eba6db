using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NRadioButton

	/// <summary>
	/// Control class that implements a Windows radio button that can display an image.
	/// </summary>
	[Designer(typeof(NButtonDesigner))]
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(NRadioButton), "Resources.ToolboxBitmaps.NRadioButton.bmp")]
	public class NRadioButton : RadioButton, INRendererProvider, INPaletteProvider, INUpdateable, INInteractiveControl, INImageListProvider
	{
		// Internal fields
		internal			bool				IsDisposing;
		protected internal	NButtonRenderer		m_Renderer;
		internal			bool				m_bTransparentBackground;
		internal			CheckBoxInfo		m_Info;

		#region Construction & Destruction
		public NRadioButton()
		{
			// Validate license
			NUIManager.ValidateLicense(GetType(), EditionType.Professional);
			
			// Create styles
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Opaque, false);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			
			// Create renderer
			m_Renderer = new NButtonRenderer(this);

			// Create info
			m_Info = new CheckBoxInfo(this);

			// Initialize fields
			m_bTransparentBackground = false;
		}
		protected override void Dispose(bool disposing)
		{
			// Set before the base disposal so that handlers still running during teardown, such as
			// OnMouseUp, can bail out.
			IsDisposing = true;
			if(disposing && m_Renderer != null)
				m_Renderer.Dispose();
			
			base.Dispose(disposing);
		}
		#endregion

		#region Event Overrides
		protected override void OnEnabledChanged(EventArgs e)
		{
			// Clears any pressed or key-down flags so a control disabled mid-press does not come
			// back drawn as pressed.
			m_Info.SetState(InteractiveState.Default);
			m_Info.IsMouseDown = false;
			m_Info.IsKeyDown = false;
			base.OnEnabledChanged(e);
		}
		protected override bool IsInputKey(Keys keyData)
		{
			// Space is claimed as an input key so OnKeyDown and OnKeyUp see it and can show the
			// pressed state while the key is held.
			if (keyData == Keys.Space)
			{
				return true;
			}
			return base.IsInputKey(keyData);
		}
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				m_Info.SetState(InteractiveState.Pressed);
				m_Info.IsKeyDown = true;
			}
			base.OnKeyDown(e);
		}
		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				m_Info.IsKeyDown = false;
				Point pt = PointToClient(Control.MousePosition);
				// The cast relies on InteractiveState value 1 being the hover state and 0 the
				// default; releasing Space with the pointer still over the control leaves it
				// highlighted instead of resetting it.
				InteractiveState state = (InteractiveState)(ClientRectangle.Contains(pt) ? 1:0);
				m_Info.SetState(state);
			}
			base.OnKeyUp(e);
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// A mouse-up handled by the base class can lead to this control being disposed, so
			// m_Info is not touched afterwards.
			if(IsDisposing)
				return;
			m_Info.OnMouseUp(e);
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			m_Info.OnMouseMove(e);
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			m_Info.OnMouseDown(e);
		}
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			m_Info.OnMouseEnter();
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			m_Info.OnMouseLeave();
		}
		protected override void OnGotFocus(System.EventArgs e) 
		{
			base.OnGotFocus(e);
            // Focus changes only affect the picture when a focus rectangle is drawn, so the
            // repaint is skipped otherwise.
            if (m_Info.FocusRectVisible)
            {
		        Refresh();
            }
		}
		protected override void OnLostFocus(System.EventArgs e) 
		{
			base.OnLostFocus(e);
            if (m_Info.FocusRectVisible)
            {
		        Refresh();
            }
		}
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			// Update back color

			m_Info.UpdateBackColor();
		}
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);

			// Update back color

			m_Info.UpdateBackColor();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
            bool drawFocusBox = false;

			// Measure
			m_Info.Measure(g);

			// Background
			if(Appearance == Appearance.Normal)
			{
				// Only the normal appearance draws a separate glyph, so only then is the focus
				// drawn as a box; button appearance fills the background by check state instead.
				m_Renderer.DrawRadioGlyph(g, m_Info);
                drawFocusBox = true;
			}
			else
			{
				CheckState checkState = Checked ? CheckState.Checked:CheckState.Unchecked;
				m_Renderer.DrawCheckBackground(g, m_Info, checkState);
			}

			// Text
			m_Renderer.DrawText(g, m_Info);

			// Image
			m_Renderer.DrawImage(g, m_Info);

			// The focus rectangle is drawn last so it sits on top of text and image, and only
			// while the control actually has focus.
			if(!m_Info.FocusRectVisible || !Focused)
			{
				return;
			}

			m_Renderer.DrawFocusRect(g, m_Info, drawFocusBox);
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets the renderer that paints the radio button.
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
				// Only a button renderer can draw the glyph, check background and focus rectangle
				// used in OnPaint.
				if(!(value is NButtonRenderer))
					throw new ArgumentException("You may assign only a valid NButtonRenderer to a NCheckBox control.");
				
				// Copy the palette from the old renderer
				value.m_Palette.Copy(m_Renderer.m_Palette);
				value.m_Palette.InheritanceMode = m_Renderer.m_Palette.InheritanceMode;

				// Replace the renderer
				m_Renderer = value as NButtonRenderer;
				// The new renderer has to point back at this control before it paints.
				m_Renderer.m_Parent = this;

				// Invalidate the radio button
				Refresh();
			}
		}
		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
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
				// Validate
				if(value == null)
					throw new ArgumentException("You may not assign null as Palette.");

				// Copy the inheritance mode
				value.InheritanceMode = m_Renderer.m_Palette.InheritanceMode;

				// Change palette
				m_Renderer.m_Palette = value;
				
				// Invalidate the radio button
				Refresh();
			}
		}
		/// <summary>
		/// Gets or sets a value which Palette value will be applied on a higher level Palette change.
		/// </summary>
		[DefaultValue(PaletteInheritance.All)]
		[Category("Nevron.PaletteProvider")]
		[Description("Gets or sets a value which Palette value will be applied on a higher level Palette change.")]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return Palette.InheritanceMode;
			}
			set
			{
				Palette.InheritanceMode = value;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			return m_Renderer.m_Palette.ShouldSerialize();
		}
		/// <summary>
		/// Applies the given Palette object to the radio button
		/// </summary>
		/// <param name="palette">Palette object to apply to the radio button</param>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public virtual void ApplyPalette(NPalette palette)
		{
			// Copy passed palette
			if(palette != null)
				m_Renderer.m_Palette.Copy(palette);
	            
			// If the parent is null return
			if(Parent == null)
				return;

			// Update 
			m_Info.UpdateBackColor();

			// Invalidate the Control
			Invalidate(true);
		}
		/// <summary>
		/// Gets or sets the interactive state of the button.
		/// </summary>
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
				if (m_Info.m_State == value)
				{
					return;
				}
				m_Info.SetState(value);
			}
		}
		/// <summary>
		/// Update the button with the given properties from the given object.
		/// </summary>
		/// <param name="from">Object, from which to update.</param>
		public void UpdateFrom(object from)
		{
			if(!(from is NRadioButton))
				throw new ArgumentException("The object to update from should be a NRadioButton!");

			// Cloneable fields are copied first; the explicit assignments below then overwrite
			// anything that also needs the property setters to run.
			NUISystem.CopyCloneableFields(from, this);

			NRadioButton fromBtn = from as NRadioButton;

			// Update button values
			NControlHelper.CopyControlValues(fromBtn, this);
			m_Info.Copy(fromBtn.m_Info);
			ApplyPalette(fromBtn.Palette);
			Image = fromBtn.Image;
			ImageIndex = fromBtn.ImageIndex;
			ImageList = fromBtn.ImageList;
			TextAlign = fromBtn.TextAlign;
			ImageAlign = fromBtn.ImageAlign;
			CheckAlign = fromBtn.CheckAlign;
			// Checked and Appearance are set after the image and alignment values so the final
			// repaint uses the complete set.
			Checked = fromBtn.Checked;
			Appearance = fromBtn.Appearance;
		}
		#endregion

		#region Hidden Base Properties
		/// <summary>
		/// Gets or sets the imagelist index value of the image displayed on the button.
		/// </summary>
		[Category("Nevron.RadioButton")]
		[DefaultValue(-1)]
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets the imagelist index value of the image displayed on the NButton.")]
		[Editor(typeof(NImageIndexEditor), typeof(UITypeEditor))]
		public new int ImageIndex
		{
			get
			{
				return base.ImageIndex;
			}
			set
			{
				base.ImageIndex = value;
			}
		}
		/// <summary>
		/// Gets or sets a value whether the button can receive focus.
		/// </summary>
		[Category("Nevron.RadioButton")]
		[DefaultValue(true)]
		[NRunTimeBrowsable(true)]
		[Description("Gets or sets a value whether the button can receive focus.")]
		public new bool Selectable
		{
			get
            {
                return GetStyle(ControlStyles.Selectable);
            }
			set
			{
				// UpdateStyles pushes the style change to the window, and TabStop follows so a
				// non-selectable button is also skipped by Tab.
				SetStyle(ControlStyles.Selectable, value);
				UpdateStyles();
                TabStop = value;
			}
		}
		/// <summary>
		/// Gets or sets the flat style appearance of the NRadioButton.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		public new FlatStyle FlatStyle 
		{
			get 
			{
				return base.FlatStyle;
			}
            // Assignments are ignored, so the flat style always stays at the base value and cannot
            // change how the control is owner-drawn.
            set
            {
            }
		}
		/// <summary>
		/// Gets the common button properties.
		/// </summary>
		[Category("Nevron.RadioButton")]
		[Description("Gets the common NButton properties.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NButtonBaseInfo ButtonProperties
		{
			get
			{
				return m_Info;
			}
		}
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeButtonProperties()
		{
			return m_Info.ShouldSerialize();
		}
		/// <summary>
		/// Gets or sets the background color of the control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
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
			// Colors come from the palette, so BackColor and ForeColor are never written by the
			// designer.
			return false;
		}
		/// <summary>
		/// Gets or sets the foreground color of the control.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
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
		#endregion	
		
		#region INImageListProvider Implementation
		/// <summary>
		/// Gets or sets the ImageList used to render the control image.
		/// </summary>
		/// <returns>System.Windows.Forms.ImageList.</returns>
		System.Windows.Forms.ImageList INImageListProvider.ImageList
		{
			get
			{
				return base.ImageList;
			}
			set
			{
				base.ImageList = value;
			}
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets or sets a value whether the radio button will ask its parent to draw the background.
		/// </summary>
		[DefaultValue(false)]
		[Category("Nevron.RadioButton")]
		[Description("Gets or sets a value whether the NCheckBox will ask its parent to draw the background.")]
		public bool TransparentBackground
		{
			get
			{
				return m_bTransparentBackground;
			}
			set
			{
				m_bTransparentBackground = value;
				// Transparent lets the parent paint behind the control; turning it off restores
				// the palette's control color rather than the previous BackColor.
				if(value == true)
					BackColor = Color.Transparent;
				else
					BackColor = m_Renderer.m_Palette.m_ColorTable.m_Control.Color;
				Refresh();
			}
		}
		#endregion
		}
	#endregion
}
