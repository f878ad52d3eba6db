using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	#region NGrouper
	/// <summary>
	/// This class implements a group box with a header and footer with items. The NGrouper class also supports a header and footer stroke and filling and two rows 
	/// layout in the footer.
	/// </summary>
	[
	
	ToolboxBitmap(typeof(NGrouper), "Resources.ToolboxBitmaps.NGrouper.bmp"),
	LicenseProvider(typeof(NLicenseProvider))

	]
	public class NGrouper : NShadowDecorator
	{
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public NGrouper()
		{
			// The header and footer bands are laid out against the full height, so any resize
			// needs a full repaint.
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}
		#endregion

		#region NElementContentControl Members

		/// <summary>
		/// Renders the filling of the control, including the header and the footer.
		/// </summary>
		/// <param name="g"></param>
		protected override void RenderFilling(Graphics g)
		{
			// The body fill is painted first, and the bands are drawn over its top and bottom.
			base.RenderFilling (g);

			if(m_Element.header.Visible)
				RenderHeader(g);

			if(m_Element.footer.Visible)
				RenderFooter(g);
		}

		/// <summary>
		/// Gets the bounds of the item control's element with clespective of the client padding.
		/// </summary>
		public override Rectangle ElementBounds 
		{
			get
			{
				Rectangle rect = GetRenderRect();

				// The client padding is taken off after the render rect, so the element sits
				// inside the frame. Negative padding values would grow the area instead.
				int left 	= this.clientPadding.Left;	
				int top 	= this.clientPadding.Top;				
				int right  = this.clientPadding.Right;
				int bottom = this.clientPadding.Bottom;
					
				rect.X += left;
				rect.Width -= left + right;

				rect.Y += top;
				rect.Height -= top + bottom;
				
				return rect;
			}
		}

		/// <summary>
		/// Gets the rectangle that represents the display area of the control.
		/// </summary>
		public override Rectangle DisplayRectangle 
		{
			get
			{
				Rectangle rect = base.DisplayRectangle;
				
				// no header and footer
				if(m_Element == null)
					return rect;

				int header = m_Element.header.Visible ? m_Element.header.Height : 0;
				int footer = m_Element.footer.Visible ? m_Element.footer.Height : 0;

				// Visible bands take their height out of the area used for child controls; hidden
				// bands take none.
				rect.Height -= header + footer;
				rect.Y += header;

				return rect;
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Initializes all default data of the object.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault ();
			
			// Header
			headerFillInfo = new NFillInfo();
			headerStrokeInfo = new NStrokeInfo();

			// Changes to the header and footer fill and stroke are sent to the same handler as the
			// other layout properties.
			headerFillInfo.PropertyChanged += new NPropertyChangedEventHandler(OnLayoutPropertyChanged);
			headerStrokeInfo.PropertyChanged += new NPropertyChangedEventHandler(OnLayoutPropertyChanged);

			// Footer
			footerFillInfo = new NFillInfo();
			footerStrokeInfo = new NStrokeInfo();

			footerFillInfo.PropertyChanged += new NPropertyChangedEventHandler(OnLayoutPropertyChanged);
			footerStrokeInfo.PropertyChanged += new NPropertyChangedEventHandler(OnLayoutPropertyChanged);


			// Create the element
			m_Element = new GrouperElementContainer();
		
			// Set the element
			Element = m_Element;
		}

		/// <summary>
		/// Initializes the default colors.
		/// </summary>
		protected override void InitDefaultColors()
		{
			base.InitDefaultColors();
			
			// control color
			Color controlBackground = this.m_Palette.m_ColorTable.m_Control.Color;
			// The body gradient runs from a color 10% of the way from white to the control color,
			// down to the full control color.
			Color linearColor = NColorHelper.InterpolateColors(Color.White, controlBackground, 0.1f);

			// back color
			fillInfo.fallbackColor = linearColor;
			fillInfo.gradient1Override = linearColor;
			fillInfo.gradient2Override = controlBackground;

			// header
			headerFillInfo.fallbackColor = m_Palette.m_ColorTable._Button.Color;
			headerFillInfo.gradient1Override = m_Palette.m_ColorTable._Button.Light;
			headerFillInfo.gradient2Override = m_Palette.m_ColorTable._Button.Dark;
			
			headerStrokeInfo.fallbackColor = m_Palette.m_ColorTable._BorderColor.Color;
		
			m_Element.header.ForeColor = m_Palette.m_ColorTable._SafeButtonText.Color;

			// footer
			footerFillInfo.fallbackColor = m_Palette.m_ColorTable.m_Control.Color;
			footerFillInfo.gradient1Override = m_Palette.m_ColorTable._ControlDark.Color;
			footerFillInfo.gradient2Override = m_Palette.m_ColorTable._ControlDarkDark.Color;
			
			footerStrokeInfo.fallbackColor = m_Palette.m_ColorTable._BorderColor.Color;
					
		}

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void PerformDispose(bool disposing)
		{
			base.PerformDispose (disposing);

			if(m_Element != null)
				m_Element.Dispose();

			m_Element = null;
		}

		#endregion

		#region Render Routines
		/// <summary>
		/// Renders the header.
		/// </summary>
		/// <param name="g"></param>
		protected virtual void RenderHeader(Graphics g)
		{
			GraphicsPath path = null;

			int cornerRadius = (int)headerStrokeInfo.cornerRadius;
			Rectangle b = m_Element.header.Bounds;
			
			if(headerFillInfo.drawEnabled)
			{
				// A segmented image is drawn one pixel wider and taller to cover the band's right
				// and bottom edges, and it needs no path.
				if(headerFillInfo.m_FillStyle == FillStyle.SegmentedImage)
				{
					Rectangle rect = b;
					
					// adjust the rect
					rect.Width += 1;
					rect.Height += 1;
					
					headerFillInfo.segmentedImageValue.Paint(g, rect);
				}
				else
				{
					// Only the top corners are rounded. cornerRadius is passed by ref because the
					// helper may shrink it to fit, and the brush uses that fitted value.
					path = NPathHelper.CreateRoundedPath(b, ref cornerRadius, RoundingEdges.Top);

					if(path != null)
					{
						Brush brush = headerFillInfo.CreateBrush(b, cornerRadius, headerStrokeInfo.m_Edges);

						if(brush != null)
						{
							g.FillPath(brush, path);
							brush.Dispose();
						}
					}
				}
			}
						
			if(headerStrokeInfo.drawEnabled)
			{
				// The path is made again only if the fill did not make one, for example with a
				// segmented image or with fill off.
				if(path == null)
					path = NPathHelper.CreateRoundedPath(b, ref cornerRadius, RoundingEdges.Top);

				if(path != null)
				{
					Pen pen = headerStrokeInfo.CreatePen(b);
			
					if(pen != null)
					{
						g.DrawPath(pen, path);			
						pen.Dispose();
					}
				}
			}

			// Dispose the path
			if(path != null)
				path.Dispose();
		}
		/// <summary>
		/// Renders the footer.
		/// </summary>
		/// <param name="g"></param>
		protected virtual void RenderFooter(Graphics g)
		{
			GraphicsPath path = null;
			
			int cornerRadius = (int)footerStrokeInfo.cornerRadius;
			Rectangle b = m_Element.footer.Bounds;
			
			if(footerFillInfo.drawEnabled)
			{
				if(footerFillInfo.m_FillStyle == FillStyle.SegmentedImage)
				{
					Rectangle rect = b;
					
					// adjust the rect
					rect.Width += 1;
					rect.Height += 1;
					
					footerFillInfo.segmentedImageValue.Paint(g, rect);
				}
				else
				{
					// The footer mirrors the header, but only its bottom corners are rounded.
					path = NPathHelper.CreateRoundedPath(b, ref cornerRadius, RoundingEdges.Bottom);

					if(path != null)
					{
						Brush brush = footerFillInfo.CreateBrush(b, cornerRadius, footerStrokeInfo.m_Edges);

						if(brush != null)
						{
							g.FillPath(brush, path);
							brush.Dispose();
						}
					}
				}
			}
						
			if(footerStrokeInfo.drawEnabled)
			{
				if(path == null)
					path = NPathHelper.CreateRoundedPath(b, ref cornerRadius, RoundingEdges.Bottom);

				if(path != null)
				{
					Pen pen = footerStrokeInfo.CreatePen(b);
			
					if(pen != null)
					{
						g.DrawPath(pen, path);			
						pen.Dispose();
					}
				}
			}

			// Dispose the path
			if(path != null)
				path.Dispose();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the object which contains information about the header filling.
		/// </summary>
		[
		Description("Gets the object which contains information about the header filling."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NFillInfo HeaderFillInfo
		{
			get
			{
				return headerFillInfo;
			}
		}
		/// <summary>
		/// Gets the object which contains information about the header stroke.
		/// </summary>
		[
		Description("Gets the object which contains information about the header stroke."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NStrokeInfo HeaderStrokeInfo
		{
			get
			{
				return headerStrokeInfo;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter))
		]
		public NUIItem HeaderItem
		{
			get
			{
				return m_Element.header;
			}
		}

		/// <summary>
		/// Gets the object which contains information about the footer filling.
		/// </summary>
		[
		Description("Gets the object which contains information about the footer filling."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NFillInfo FooterFillInfo
		{
			get
			{
				return footerFillInfo;
			}
		}
		/// <summary>
		/// Gets the object which contains information about the footer stroke.
		/// </summary>
		[
		Description("Gets the object which contains information about the footer stroke."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NStrokeInfo FooterStrokeInfo
		{
			get
			{
				return footerStrokeInfo;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter))
		]
		public NUIItem FooterItem
		{
			get
			{
				return m_Element.footer;
			}
		}

		protected override bool ShouldSerializeClientPadding()
		{
			// A padding of -1 for All is not written to the designer code.
			if(clientPadding.All == -1)
				return false;

			return base.ShouldSerializeClientPadding ();
		}
		#endregion

		#region Fields

		internal NFillInfo headerFillInfo;
		internal NStrokeInfo headerStrokeInfo;

		internal NFillInfo footerFillInfo;
		internal NStrokeInfo footerStrokeInfo;

		[NonSerialized]
		internal GrouperElementContainer m_Element;
		[NonSerialized]
		internal bool isLayoutSuspended;
		#endregion
	}

	internal class GrouperElementContainer : NUIElementContainer
	{
		internal GroupBoxExItem header;
		internal GroupBoxExItem footer;

		internal GrouperElementContainer()
		{
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault ();

			// Enable autolayout
			this.AutoLayout = true;

			header = new GroupBoxExItem();
			header.Text = "Header";
			// The header owns this font; PerformDispose releases it through property entry 18.
			header.Font = new Font(Control.DefaultFont.Name, 10);

			footer = new GroupBoxExItem();
			footer.Text = "Footer";
			footer.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
			
			// Add the elements
			this.AddChild(header);
			this.AddChild(footer);

			// Padding is zero, so the header sits on the element's top edge and the footer on its
			// bottom edge.
			this.Padding.All = 0;
		}

		protected override void PerformLayoutCore()
		{
			// Calculate the bounds
			Rectangle elementBounds = this.Bounds;
	
			Size prefSize;
						
			// Header
			prefSize = header.PrefferedSize;
			// Both bands use the full element width and their preferred heights. If the element is
			// shorter than the two heights together, the bands overlap.
			header.Bounds = new Rectangle
			(
				elementBounds.Left, 
				elementBounds.Top, 
				elementBounds.Width, 
				prefSize.Height
			);

			// Footer
			prefSize = footer.PrefferedSize;
			footer.Bounds = new Rectangle
			(
				elementBounds.Left, 
				elementBounds.Bottom - prefSize.Height,
				elementBounds.Width, 
				prefSize.Height
			);
		}
		
		protected override void PerformDispose()
		{
			base.PerformDispose ();

			// Dispose of the self owned font object if it exists.
			if(header.ContainsPropEntry(18))
				((Font)header.Font).Dispose();
			
			// Dispose of the self owned font object if it exists.
			if(footer.ContainsPropEntry(18))
				((Font)footer.Font).Dispose();
		}
	}
	#endregion
}
