/*
 * Holds the settings for a drop shadow (horizontal and vertical offset, style, and outer blur
 * colour) and builds the path gradient brush used for the blurred style. Setters raise a named
 * property change only when the value differs, which NShadowDecorator uses to redo its layout.
 * Defaults come from the virtual Default* properties and are checked again by the ShouldSerialize*
 * methods.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ComponentModelLicenseManager = System.ComponentModel.LicenseManager;
using FormsBorderStyle = System.Windows.Forms.BorderStyle;
using SystemRegionImpl = System.Drawing.Region;
using SystemStringImpl = System.String;

using Nevron.UI;


namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// An NShadowInfo defines props describing a shadow for different objects.
	/// </summary>
	public class NShadowInfo : NRenderInfo
	{
		/// <summary>
		/// The colour at the shadow's outer edge in the blurred style; it defaults to Transparent,
		/// so the shadow fades out.
		/// </summary>
		internal System.Drawing.Color blurColorValue;
		internal int offsetXValue;
		internal int offsetYValue;
		internal ShadowStyle m_ShadowStyle;

		#region Constructors

		public NShadowInfo() {}
        
		#endregion
		#region Methods

		public virtual PathGradientBrush CreateShadowBrush( System.Drawing.Drawing2D.GraphicsPath path, Rectangle r )
		{
			// The focus scales shrink by twice the offset relative to the size; e.g. offset 5 on
			// width 100 gives 0.9, so the solid centre colour covers 90% before fading toward the
			// edge.
			float factorX = 1.0f - Math.Abs( offsetXValue ) * 2 / (float) r.Width;
			float factorY = 1.0f - Math.Abs( offsetYValue ) * 2 / (float) r.Height;

			PathGradientBrush pathGradientBrush = new PathGradientBrush(path);

            PointF center = (PointF)System.Drawing.Point.Empty;
            // The gradient centre moves to the far corner for negative offsets: (0,0) for positive
            // offsets and (width,height) when both are negative.
            center.X = offsetXValue < 0 ? r.Width : 0;
            center.Y = offsetYValue < 0 ? r.Height : 0;
            pathGradientBrush.CenterPoint = center;
			pathGradientBrush.CenterColor = this.Color;
			pathGradientBrush.FocusScales = new PointF(factorX, factorY);
			// A single surround colour means every point on the path's edge uses the blur colour.
			pathGradientBrush.SurroundColors = new Color[] { blurColorValue };


			return pathGradientBrush;
		}
        
		#endregion

		#region Implementation

		/// <summary>
		/// Initializes this NShadowInfo
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			// Offsets default to 5,5 (down-right), the style to LinearBlur, and the blur colour to
			// Transparent.
			this.blurColorValue = this.DefaultTransparentColor;
            offsetXValue = this.DefaultOffsetX;
            offsetYValue = this.DefaultOffsetY;
            m_ShadowStyle = this.DefaultShadowStyle;
        }

        protected virtual System.Drawing.Color DefaultTransparentColor
        {
            get { return System.Drawing.Color.Transparent; }
        }

        protected virtual int DefaultOffsetX
        {
            get { return 5; }
        }

        protected virtual int DefaultOffsetY
        {
            get { return 5; }
        }

        protected virtual ShadowStyle DefaultShadowStyle
        {
            get { return ShadowStyle.LinearBlur; }
        }
		
        #region Properties

		/// <summary>
		/// Gets/Sets the x-offset for the shadow.
		/// </summary>
		[
		Description("Gets or sets the x-offset for the shadow.")
		]
		public int OffsetX
		{
			get
			{
				return offsetXValue;
			}
			set
			{
				if( offsetXValue == value )
					return;
				offsetXValue = value;

				this.NotifyPropertyChange("OffsetX");
			}
		}

		/// <summary>
		/// Gets/Sets the y-offset for the shadow.
		/// </summary>
		[
		Description("Gets or sets the y-offset for the shadow.")
		]
		public int OffsetY
		{
			get
			{
				return offsetYValue;
			}
			set
			{
				if( offsetYValue == value )
					return;
				offsetYValue = value;

				this.NotifyPropertyChange("OffsetY");
			}
		}

		/// <summary>
		/// Gets or sets the type of the shadow
		/// </summary>
		[
		Description("Gets or sets the style of the shadow.")
		]
		public ShadowStyle Style
		{
			get
			{
				return m_ShadowStyle;
			}
			set
			{
				if( m_ShadowStyle == value )
					return;
				m_ShadowStyle = value;
				
				this.NotifyPropertyChange("Style");
			}
		}

		/// <summary>
		/// Gets/Sets the color of shadow to be blurred.
		/// </summary>
		[
		Editor(typeof(ColorEditor), typeof(UITypeEditor)),
		]
		public Color BlurColor 
		{ 
			get
			{
				return blurColorValue;
			}
			set
			{
				if( blurColorValue == value )
					return;
                // An Empty colour is stored as the default transparent colour. The equality test
                // runs before this substitution, so assigning Empty still stores Transparent and
                // raises a change.
                if (value == Color.Empty)
                    value = this.DefaultTransparentColor;

				blurColorValue = value;
				this.NotifyPropertyChange("BlurColor");
			}
		}
		#endregion

        #region Should serialize/Reset methods

        /// <summary>
        /// Each ShouldSerialize method compares against its Default* property, so a derived class
        /// that overrides a default also changes which values get written.
        /// </summary>
        protected virtual bool ShouldSerializeOffsetX()
        {
            return offsetXValue != this.DefaultOffsetX;
        }

        protected virtual bool ShouldSerializeOffsetY()
        {
            return offsetYValue != this.DefaultOffsetY;
        }

        protected virtual bool ShouldSerializeStyle()
        {
            return m_ShadowStyle != this.DefaultShadowStyle;
        }

        protected virtual bool ShouldSerializeBlurColor()
        {
            return blurColorValue != this.DefaultTransparentColor;
        } 
        #endregion
        #endregion
    }
}
