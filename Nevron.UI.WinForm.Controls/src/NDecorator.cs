namespace Nevron.UI.WinForm.Controls
{
    using System;
    using System.Drawing.Drawing2D;
    using System.Drawing.Design;
    using System.Drawing;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Windows.Forms;

    using Nevron.UI;

    /// <summary>
    /// A panel control that allows you to inset a client rectangle.
    /// </summary>
    [LicenseProvider(typeof(NLicenseProvider))]
    [ToolboxBitmap(typeof(NDecorator), "Resources.ToolboxBitmaps.NDecorator.bmp")]
    public class NDecorator : NDecoratorBase
    {
        #region Constructors and Destructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public NDecorator()
		{			
		}
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the fill settings of the decorator.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NFillInfo FillInfo
        {
            get
            {
                return fillInfo;
            }
        }
        /// <summary>
        /// Gets the stroke settings of the decorator.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NStrokeInfo StrokeInfo
        {
            get
            {
                return strokeInfo;
            }
        }

        /// <summary>
		/// Overridden to calculate custom display rectangle.
		/// </summary>
		public override System.Drawing.Rectangle DisplayRectangle
		{
			get
			{
				// The result is inset by half the clamped rounding plus half the stroke width, so
				// children stay clear of the rounded border.
				Rectangle rect = base.DisplayRectangle;
				
				int nRound		= (int)strokeInfo.m_Rounding;
				NPathHelper.ClampRounding(rect, ref nRound);

				// For example, rounding 10 and a 3-pixel stroke give an inset of 5 + 2 = 7 on
				// every side.
				int nInset = nRound/2;
				if (strokeInfo.drawEnabled)
				{
					nInset += (int)Math.Ceiling(strokeInfo.m_Width / 2f);
				}
				rect.Inflate(-nInset, -nInset);
				// Adds back the pixel GetRenderRect removed, so an undrawn border and no rounding
				// leave the base rectangle the same size.
				rect.Width ++;
				rect.Height ++;

				return rect;
			}
		}
		/// <summary>
		/// Overridden to return a fixed preferred size.
		/// </summary>
		/// <returns>A System.Drawing.Size structure that indicates
		/// the preferred size of the control.</returns>
		public override System.Drawing.Size CalculatePreferredSize()
		{
			Size sz = base.CalculatePreferredSize();
			
			int nRound		= (int)strokeInfo.m_Rounding;
			// Unlike DisplayRectangle this adds the full rounding and stroke width once in total,
			// so rounding 10 and width 3 add 14 to each dimension.
			int nInset		= nRound + 1;
			if (strokeInfo.drawEnabled)
			{
				nInset += (int)Math.Ceiling(strokeInfo.m_Width) ;
			}
			sz.Width += nInset;
			sz.Height += nInset;

			return sz;
		}
        #endregion

        #region Implementation

        #region Serialization

        /// <summary>
        /// Override to return whether to serialize the FillInfo.
        /// </summary>
        /// <returns>bool</returns>
        protected virtual bool ShouldSerializeFillInfo()
        {
            return NUISystem.ShouldSerializeObject(fillInfo);
        }
        /// <summary>
        /// Override to return whether to serialize the StrokeInfo.
        /// </summary>
        /// <returns>bool</returns>
        protected virtual bool ShouldSerializeStrokeInfo()
        {
            return NUISystem.ShouldSerializeObject(strokeInfo);
        }
        #endregion

        #region Overrides

		/// <summary>
		/// Overridden to initialize components.
		/// </summary>
		protected override void InitializeDefault()
		{
			// Call the base
			base.InitializeDefault();
			
			// Appearance
			fillInfo						= new NFillInfo();
			// Fill changes go through the layout handler, so they also relayout, not just repaint.
			fillInfo.PropertyChanged		+= this.OnLayoutPropertyChanged;

			strokeInfo					= new NStrokeInfo();
			strokeInfo.PropertyChanged	+= this.OnLayoutPropertyChanged;
		}
		/// <summary>
		/// Paints the filling and the stroke.
		/// </summary>
		/// <param name="g">The graphics object to draw with.</param>
		protected override void DoPaint(Graphics g)
		{
			// Check for path
			if (renderPath == null)
			{
				// A null path means nothing can be drawn, such as with the base GetRenderPath.
				return;
			}
			// Then paint the fill
			if (fillInfo.drawEnabled)
			{							
				// The fill is painted before the stroke so the border is drawn on top.
				this.RenderFilling(g);
			}			

			// Finally paint the stroke
			if (strokeInfo.drawEnabled)
			{			
				// Do the painting
				this.RenderStroke(g);
			}			
		}
		/// <summary>
		/// Returns a rectangle to be used in rendering.
		/// </summary>
		/// <returns></returns>
		protected override Rectangle GetRenderRect()
		{
			Rectangle rect = base.GetRenderRect();

			// A hidden border or a 1-pixel stroke leaves the rectangle as it is.
			if (!strokeInfo.drawEnabled || strokeInfo.m_Width == 1)
			{
				return rect;
			}

			// Offset the rect
			int nOffset;
			PenAlignment align = strokeInfo.m_Alignment;
			if (align == PenAlignment.Outset)
			{
				// For an outset pen of width 5 the rectangle shrinks by 2 on each side (Math.Round
				// uses banker's rounding), keeping the outer half of the line visible.
				nOffset = (int)Math.Round(strokeInfo.m_Width / 2f);
				rect.Inflate(-nOffset, -nOffset);
			}

			return rect;
		}
		/// <summary>
		/// Returns a path to be used in rendering.
		/// </summary>
		/// <returns></returns>
		protected override GraphicsPath GetRenderPath()
		{		
			// Adjust the rounding so that if it is exceeding the rectangle
			// it will be re-adjusted
			int nRounding = (int)strokeInfo.m_Rounding;

            // The helper may reduce the rounding to fit the rectangle; the clamped value is not
            // kept.
            return NPathHelper.CreateRoundedPath(renderRect, ref nRounding, strokeInfo.m_Edges);
		}
		/// <summary>
		/// Updates properties to match the settings of the specified palette.
		/// </summary>
		/// <param name="palette">The Palette containing the new color settings.</param>
		protected override void UpdateFromPalette(NPalette palette)
		{
			// Call the base
			base.UpdateFromPalette (palette);

			// Update colors
			this.InitDefaultColors();
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Renders the filling.
		/// </summary>
		/// <param name="g">The graphics object to paint with.</param>
		protected virtual void RenderFilling(Graphics g)
		{
			// Calc fill rect
			Rectangle fillRect	= renderRect;

			// Segmented images are painted into the rectangle and ignore the rounded path.
			if (fillInfo.m_FillStyle == FillStyle.SegmentedImage)
			{
				fillInfo.segmentedImageValue.Paint(g, fillRect, ImageSegment.All);
				return;
			}
            
			// Create the brush
			Brush brush = fillInfo.CreateBrush(fillRect, (int)strokeInfo.m_Rounding, strokeInfo.m_Edges);

			// A null brush means the fill settings produce nothing to paint.
			if (brush == null)
			{
				return;
			}

            // Fill the path
            g.FillPath(brush, renderPath);
			// Each paint creates and disposes its own brush.
			brush.Dispose();			
		}
		/// <summary>
		/// Renders the stroke.
		/// </summary>
		/// <param name="g">The graphics object to paint with.</param>
		protected virtual void RenderStroke(Graphics g)
		{
			// Get render rect
			Rectangle rect = renderRect;

			// Create pen
			Pen pen = strokeInfo.CreatePen(rect);
			
			// Check for the pen
			if (pen == null)
			{
				return;
			}
			
			// Draw the path
            g.DrawPath(pen, renderPath);
            
            // Dispose the pen
            pen.Dispose();	
		}

		/// <summary>
		/// Sets the colors of the appearances to those specified by
		/// the Palette.
		/// </summary>
		protected virtual void InitDefaultColors()
		{
            // Initlaize fill info colors
            fillInfo.fallbackColor			    = m_Palette.m_ColorTable.m_Control.Color;
            // These override colours follow the palette on every palette update and are not
            // serialized.
            fillInfo.gradient1Override			= m_Palette.m_ColorTable.m_ControlDark.Color;
            fillInfo.gradient2Override			= m_Palette.m_ColorTable.m_ControlDarkDark.Color;
            // Initialize the stroke info colors
            strokeInfo.fallbackColor			= m_Palette.m_ColorTable.m_Border.Color;
            // The border gradient runs from the light border tone to the plain border colour.
            strokeInfo.gradient1Override		= m_Palette.m_ColorTable.m_Border.Light;
            strokeInfo.gradient2Override		= m_Palette.m_ColorTable.m_Border.Color;
        }
        #endregion

        #region Protected Members

		internal NFillInfo					fillInfo;
		internal NStrokeInfo				strokeInfo;

        #endregion

        
		#endregion

    }
}
