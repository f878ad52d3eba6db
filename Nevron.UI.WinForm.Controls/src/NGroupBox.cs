using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NGroupBox
	/// <summary>
	/// This class implements a group box with a different style and numerous 
	/// configuration settings which control the overall appearance and behavior of the control.
	/// </summary>
	[		
	ToolboxBitmap(typeof(NGroupBox), "Resources.ToolboxBitmaps.NGroupBox.bmp"),
	LicenseProvider(typeof(NLicenseProvider))
	]
	public class NGroupBox : GroupBox, INUpdateable, INPaletteProvider, INImageListProvider
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public NGroupBox()
		{
			// validate the license
			NUIManager.ValidateLicense(this.GetType(), EditionType.Professional);

			// enable double buffering and all paint events
			SetStyle(ControlStyles.DoubleBuffer, true);
			// Together with DoubleBuffer and UserPaint, this makes every pixel come from OnPaint,
			// so the base GroupBox frame is never drawn underneath.
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			
			// redraw the control when it is resized
			SetStyle(ControlStyles.ResizeRedraw, true);

			// enable transparent background colors
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// Keeping the control non-opaque lets the parent paint behind it, which a transparent
			// BackColor needs.
			SetStyle(ControlStyles.Opaque, false);

			// create the palette object
			m_Palette = new NUIPalette();
			// Any later change to the palette re-runs ApplyPalette, which recolors the text and
			// the child controls.
			m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);

			// init colors
			textColor = m_Palette.m_ColorTable._ControlText.Color;

			// create graphics and format objects
			textFormat = new StringFormat();
			// The caption does not wrap and shows the hotkey prefix, so an ampersand in Text
			// underlines the next letter.
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Near;
			textFormat.Trimming = StringTrimming.None;
			textFormat.FormatFlags = StringFormatFlags.NoWrap;
			textFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

			// init the origin of the text
			textOrigin = 6;

			// no image selected by default
			imageIndex = -1;

			// set default style
			m_Style = GroupBoxStyle.LineAtTop;

			// set default background styel
			m_bTransparentBackground = false;

			// apply the default palette
			ApplyPalette(null);
		}
		#endregion

		#region Cloning
		/// <summary>
		/// Updates this object from another object.
		/// </summary>
		/// <param name="from">Object to update from.</param>
		public void UpdateFrom(object from)
		{
			// Only another NGroupBox is accepted; any other type, including null, throws before
			// anything is copied.
			if (!(from is NGroupBox))
				throw new System.ArgumentException("The object to update from should be a NGroupBox!");

			// CopyFrom the object properties (CloneFields)
			NUISystem.CopyCloneableFields(from, this);

			// Copy properties not marked as CloneFields
			NGroupBox groupBox = from as NGroupBox;

			// These values are not marked with NCloneableField, so they are copied by hand after
			// the cloneable fields.
			NControlHelper.CopyControlValues(groupBox, this);

			// The palette content is copied rather than the reference, so the two boxes keep
			// separate palette objects.
			this.Palette.Copy(groupBox.Palette);
			this.ImageList = groupBox.ImageList;
			this.ImageIndex = groupBox.ImageIndex;
		}
		#endregion

		#region public Properties
		/// <summary>
		/// Gets or sets the NPalette used to render the control.
		/// </summary>
		[
		Category("Nevron.PaletteProvider"),
		Description("Gets or sets the NPalette used to render the control."),
		NRunTimeBrowsable(true),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NPalette Palette
		{
			get
			{
				return m_Palette;
			}
			set
			{
				if(value == null)
					throw new System.ArgumentException("You may not assign null as Palette.");
				
				// The new palette takes over the current inheritance flags, so replacing the
				// palette keeps the PaletteInheritance setting.
				value.m_InheritFlags = m_Palette.m_InheritFlags;
				m_Palette.PaletteChanged -= new PaletteChangeEventHandler(OnPaletteChanged);
				m_Palette = value;
				m_Palette.PaletteChanged += new PaletteChangeEventHandler(OnPaletteChanged);
				this.Invalidate(true);
			}
		}
		/// <summary>
		/// Gets or sets a value which Palette value will be applied on a higher level Palette change.
		/// </summary>
		[
		Category("Nevron.PaletteProvider"), 
		Description("Gets or sets a value which Palette value will be applied on a higher level Palette change."),
		DefaultValue(PaletteInheritance.All)
		]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return Palette.m_InheritFlags;
			}
			set
			{
				Palette.m_InheritFlags = value;
			}
		}
		/// <summary>
		/// Determines whether the palette should be serialized.
		/// </summary>
		/// <returns></returns>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializePalette()
		{
			// The palette is written by the designer only when it differs from its own defaults.
			return m_Palette.ShouldSerialize();
		}
		#endregion

		#region Public Indexer
		/// <summary>
		/// Gets or sets the image index from the imagelist.
		/// </summary>
		[
		DefaultValue(-1), 
		NRunTimeBrowsable(true),
		Editor(typeof(NImageIndexEditor), typeof(System.Drawing.Design.UITypeEditor)),
		Description("Gets or sets the image index from the imagelist."),
		Category("Nevron.GroupBox")
		]
		public int ImageIndex
		{
			get
			{
				return imageIndex;
			}
			set
			{
				// Setting the same index is ignored, so no repaint happens.
				if(imageIndex == value)
					return;
			
				imageIndex = value;
				
				// With no ImageList the index cannot select an image, so a repaint would change
				// nothing.
				if(imageList != null) 
					this.Invalidate(true);
			}
		} 
		#endregion

		#region Overridden Methods
		/// <summary>
		/// Releases the resources used by this NGroupBox.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_Palette.Dispose();
			}
			base.Dispose( disposing );
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			Rectangle clientRect = this.ClientRectangle;
			// The clip region below leaves a gap around this rectangle, so the border line or
			// frame never crosses the caption.
			Rectangle imageAndTextRect = GetImageAndTextRect();

			// create a region which contains all of the controls client rect 
			// with the exception of the image and text rect
			Region r = new Region(clientRect);
			r.Exclude(imageAndTextRect);
			
			// Replace mode drops any earlier clip, and ResetClip afterwards lets the image and
			// text draw in the gap.
			g.SetClip(r, CombineMode.Replace);

			// draw the border
			DrawBorder(g, imageAndTextRect);

			// reset the clipping region
			g.ResetClip();
			
			// draw the image and text
			DrawImage(g);
			DrawText(g);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated (e);

			// Measure needs a handle for CreateGraphics, so the text is measured first here and
			// again on each text or font change.
			Measure();
		}
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);

			Measure();
		}
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged (e);

			Measure();
			
			this.Invalidate();
		}
		protected override void OnParentFontChanged(EventArgs e)
		{
			base.OnParentFontChanged (e);

			Measure();
			
			this.Invalidate();
		}
		#endregion

		#region IPaletteProvider Impelementation
		/// <summary>
		/// Applies the specified NPalette.
		/// </summary>
		/// <param name="palette">Object of type NPalette which specifies the visual aspects of the NGroupBox.</param>
		public virtual void ApplyPalette(NPalette palette)
		{
			if(palette != null)
				m_Palette.Copy(palette);

			// With XP themes on, the caption uses the theme's group box text color instead of the
			// palette color.
			if(m_Palette.IsXPThemeEnabled)
				textColor = NUxTheme.GetThemeColor(
					WindowClass.Button, 
					BuildInIDs.BP_GROUPBOX, 
					BuildInIDs.GBS_NORMAL, 
					BuildInIDs.TMT_TEXTCOLOR);
			else
				textColor = m_Palette.m_ColorTable._ControlText.Color;

			// The palette is handed down so the child controls follow the group box palette.
			NUIManager.UpdateChildControls(this, m_Palette);

			this.Invalidate(true);
		}
		#endregion

		#region public Properties
		/// <summary>
		/// Gets or sets the ImageList to use for displaying images.
		/// </summary>
		[
		DefaultValue(null), 
		Description("Gets or sets the ImageList to use for displaying images."),
		Category("Nevron.GroupBox")
		]
		public ImageList ImageList
		{
			get
			{
				return imageList;
			}
			set
			{
				// A new ImageList does not repaint by itself; the next paint or ImageIndex change
				// shows it.
				imageList = value;
			}
		}
		#endregion

		#region Rendering
		/// <summary>
		/// Draws the border of the control.
		/// </summary>
		/// <param name="g">Graphics object to draw to.</param>
		/// <param name="borderRect">Rectangle which specifies the bounds of the border.</param>
		protected internal virtual void DrawBorder(Graphics g, Rectangle borderRect)
		{
			Rectangle rect = this.ClientRectangle;
			
			// The gap is grown by one pixel on each side, so the line starts one pixel after the
			// caption.
			borderRect.Inflate(1, 1);

			// adjust the group box rect to the form look and feel
			int textHeight = m_TextSize.Height / 2;
			// The frame starts at half the text height, so its top edge runs through the middle of
			// the caption. Example: a 14 px high caption puts the frame 7 px down, and the frame
			// becomes 8 px shorter.
			rect.Y += textHeight;
			// The frame is one pixel narrower and shorter so its right and bottom edges stay
			// inside the client area.
			rect.Width -= 1;
			rect.Height -= textHeight + 1;
			
			// select the colors to use
			Color borderStartColor = m_Palette.m_ColorTable.m_Control.Color;
			Color borderEndColor = m_Palette.m_ColorTable._BorderColor.Color;

			// according to the look and feel draw the control
			switch(m_Palette.m_LookAndFeel)
			{
				case LookAndFeel.UI:
					// In the UI look, the themed group box border is used when themes are on;
					// otherwise a sunken 3D border is drawn. Style is ignored here.
					if(m_Palette.m_bUseThemes)
					{
						int partID    = BuildInIDs.BP_GROUPBOX;
						int stateID   = this.Enabled ? BuildInIDs.GBS_NORMAL : BuildInIDs.GBS_DISABLED;
						NUxTheme.DrawThemeBackground(WindowClass.Button, g, partID, stateID, rect);
					}
					else
					{
						BorderStyle3D border3D = BorderStyle3D.Sunken;
						NUIRenderer.DrawBorder3D(g, rect, border3D, borderStartColor, borderEndColor);	
					}
					break;
				default:
					switch(m_Style)
					{
						case GroupBoxStyle.Default:
							BorderStyle3D borderStyle = BorderStyle3D.Flat;
							NUIRenderer.DrawBorder3D(g, rect, borderStyle, borderStartColor, borderEndColor);
							break;
						case GroupBoxStyle.LineAtTop:
							Pen borderPen = new Pen(borderEndColor);
							// LineAtTop draws only one horizontal line, from the right of the
							// caption to the right edge, through the caption's middle.
							g.DrawLine(borderPen, borderRect.Right, rect.Top, this.Width, rect.Top);
							borderPen.Dispose();
							break;
						default:
							break;
					}
					break;
			}

		}
		/// <summary>
		/// Draws the image of the control.
		/// </summary>
		/// <param name="g">Graphics object to draw to.</param>
		protected internal virtual void DrawImage(Graphics g)
		{
			Image img = this.GetImage();

			if(img == null)
				return;
			
			// get the render rectangle
			Rectangle imageRect = this.GetImageRect();
			
			// draw the image, disabled if the control is disabled
			NUIRenderer.DrawImage(g, img, imageRect, !this.Enabled, false);
		}
		/// <summary>
		/// Draws the text of the control.
		/// </summary>
		/// <param name="g">Graphics object to draw to.</param>
		protected internal virtual void DrawText(Graphics g)
		{
			// get the render rectangle
			Rectangle textRect = this.GetTextRect();

			// get the format mask
			int formatMask = NGdiTextFormat.Default.FormatMask;
			
			// draw the text
			NTextRenderer.DrawText(g, this.Font, textRect, this.Text, textColor, formatMask, TextOrientation.Horizontal);
		}
		/// <summary>
		/// Measures the control.
		/// </summary>
		protected internal virtual void Measure()
		{
			// get the graphics object
			Graphics g = this.CreateGraphics();

			// get the total text rect
			Rectangle clientRect = this.ClientRectangle;
			// The measuring width leaves the text origin on the left and 10 px on the right. A
			// control narrower than that gives a negative width.
			Rectangle totalTextRect = new Rectangle(textOrigin, 0, clientRect.Width - textOrigin - 10, clientRect.Height);
			
			// measure the text
			int mask = NGdiTextFormat.Default.FormatMask;
			m_TextSize = NTextRenderer.MeasureText(g, totalTextRect, this.Text, this.Font, mask);
			// Four pixels are added to the measured width so the text has two pixels of padding on
			// each side.
			m_TextSize.Width += 4;	// left and right padding

			// release the graphics object
			g.Dispose();
		}
		#endregion

		#region Rects
		/// <summary>
		/// Gets the text rectangle.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Rectangle GetTextRect()
		{
			// The local named width holds the whole measured size; only its Width and Height are
			// used.
			Size width = m_TextSize;
			Rectangle imageRect = this.GetImageRect();
			
			// calc the origin of the text
			int origin = (imageRect == Rectangle.Empty) ? textOrigin : imageRect.Right + 2;
			
			// calc the final text rect
			Rectangle textRect = new Rectangle(origin, 0, width.Width, width.Height);
			// The text rectangle is cut so it ends at least 4 px before the right edge, and it can
			// become negative on very narrow boxes.
			textRect.Width = System.Math.Min(this.Width - origin - 4, textRect.Width);

			return textRect;
		}
		/// <summary>
		/// Gets the image rectangle.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Rectangle GetImageRect()
		{
			//Get the image to draw
			Image img = this.GetImage();

			if(img == null)
				return Rectangle.Empty;

			Size width = m_TextSize;

			// Calc the top position for the image
			int top = System.Math.Max(0, (width.Height - 16) / 2);
			
			// Create the imageRect
			return new Rectangle(textOrigin, top, 16, 16);
		}
		/// <summary>
		/// Gets the image and text rectangle.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Rectangle GetImageAndTextRect()
		{
			Rectangle textRect = this.GetTextRect();
			Rectangle imageRect = this.GetImageRect();

			// Rectangle.Empty means no image, and a union with it would stretch the rectangle to
			// the origin.
			if(imageRect != Rectangle.Empty)
				textRect = Rectangle.Union(textRect, imageRect);

			return textRect;
		}
		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <returns></returns>
		protected internal virtual Image GetImage()
		{
			if(imageList == null)
				return null;

			// An index of -1 or past the end of the list means no image, so no exception is
			// thrown.
			if(imageIndex < 0 || imageIndex > imageList.Images.Count - 1)
				return null;
			
			return imageList.Images[imageIndex];
		}
		#endregion

		#region Event Handling
		/// <summary>
		/// Handler invoked when the palette changes.
		/// </summary>
		/// <param name="Palette">NPalette object which has changed.</param>
		/// <param name="e">PaletteChangeEventArgs containing the event parameters.</param>
		protected virtual void OnPaletteChanged(NPalette Palette, PaletteChangeEventArgs e)
		{
			this.ApplyPalette(null);
		}
		#endregion

		#region Fields
		[NCloneableField]
		internal GroupBoxStyle m_Style;
		[NCloneableField]
		internal int textOrigin;
		
		internal StringFormat 	textFormat;
		internal NPalette 			m_Palette;
		internal int					imageIndex;
		internal	bool m_bTransparentBackground;

		internal ImageList imageList;
		internal Size m_TextSize;
		internal Color textColor;

		#endregion

		#region Style
		/// <summary>
		/// Gets or sets the style of the group box.
		/// </summary>
		[
		DefaultValue(GroupBoxStyle.LineAtTop),
		Category("Nevron.GroupBox"),
		Description("Gets or sets the style of the group box.")
		]
		public GroupBoxStyle Style
		{
			get
			{
				return m_Style;
			}
			set
			{
				if(m_Style == value)
					return;

				m_Style = value;
				this.Invalidate(true);
			}
		} 
		#endregion

		#region TextOrigin
		/// <summary>
		/// Gets or sets the origin of the text.
		/// </summary>
		[
		DefaultValue(6),
		Category("Nevron.GroupBox"),
		Description("Gets or sets the origin of the text.")
		]
		public int TextOrigin
		{
			get
			{
				return textOrigin;
			}
			set
			{
				// Negative origins are stored as 0. Unlike the other setters, an unchanged value
				// still repaints.
				value = System.Math.Max(0, value);

				textOrigin = value;
				this.Invalidate(true);
			}
		}
		#endregion

	}
	#endregion
}
