/*
 * Paints a shadow behind a decorator's content and makes room for it in layout. The shadow
 * settings object is created in InitializeDefault, and its changes are routed to the layout change
 * handler. When the shadow is enabled, the preferred size grows by the absolute offsets and the
 * render rectangle shrinks by the same amounts. DoPaint first fills the render path shifted by the
 * offsets, then restores the path and lets the base paint the content over it.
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
	/// A decorator that can render a shadow for its child.
	/// </summary>
	[
	LicenseProvider( typeof( NLicenseProvider ) ),
	ToolboxBitmap( typeof( NShadowDecorator ), "Resources.ToolboxBitmaps.NShadowDecorator.bmp" ),	
	]
	public class NShadowDecorator : NDecorator
	{
		internal NShadowInfo shadowSettings;

		#region Construction

		public NShadowDecorator()
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// An active shadow enlarges the preferred size by the absolute offsets.
		/// </summary>
		public override Size CalculatePreferredSize()
		{
			// The size grows by the offset magnitudes; e.g. base 100x40 with offsets (5,-3) gives
			// 105x43.
			Size size = base.CalculatePreferredSize();
			if( !shadowSettings.drawEnabled)
                return size;

			size.Width += Math.Abs( shadowSettings.offsetXValue );
			size.Height += Math.Abs( shadowSettings.offsetYValue );

			return size;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Initializes this ShadowDecorator
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			shadowSettings = new NShadowInfo();
			shadowSettings.PropertyChanged += new NPropertyChangedEventHandler( this.OnLayoutPropertyChanged );
		}

		protected override Rectangle GetRenderRect()
		{
			// The content rectangle gives up the shadow's room. With a negative offset the content
			// moves right or down; e.g. width 100 and OffsetX -5 give width 95 and X moved by 4.
			Rectangle rect = base.GetRenderRect();

			if( shadowSettings.drawEnabled)
			{
				int offsetX = Math.Abs( shadowSettings.offsetXValue );
				int offsetY = Math.Abs( shadowSettings.offsetYValue );

				// assume Left-Top light source
				rect.Width  -= offsetX;
				rect.Height -= offsetY;
				if( shadowSettings.offsetXValue < 0 )
					rect.X += offsetX - 1;
				if( shadowSettings.offsetYValue < 0 )
					rect.Y += offsetY - 1;
			}

			return rect;
		}

		protected override void DoPaint( System.Drawing.Graphics g )
		{
			if( !shadowSettings.drawEnabled )
			{
				base.DoPaint( g ); 
				return;
			}

			Rectangle rect = renderRect;

			int offsetX = shadowSettings.offsetXValue;
			int offsetY = shadowSettings.offsetYValue;

			int half;
			// A stroke wider than one pixel pushes the shadow further out by floor((width-1)/2);
			// e.g. width 5 adds 2, turning offset 5 into 7 and -5 into -7, while width 2 adds 0.
			if( strokeInfo.drawEnabled && strokeInfo.Width > 1f )
			{
				half = (int)Math.Floor((double)((strokeInfo.Width - 1f) / 2f));
				offsetX = offsetX < 0 ? offsetX - half : offsetX+ half;
				offsetY = offsetY < 0 ? offsetY - half : offsetY+ half;    
			}

			Matrix matrix = new Matrix();
			matrix.Translate( offsetX, offsetY, System.Drawing.Drawing2D.MatrixOrder.Prepend );
            // The render path is moved in place, so it must be moved back with the inverted matrix
            // before the base paints using it.
            renderPath.Transform(matrix);

			Brush brush;
			ShadowStyle style =  shadowSettings.m_ShadowStyle;
			if( style == ShadowStyle.LinearBlur )
				brush = shadowSettings.CreateShadowBrush( renderPath, rect );	
			else
				brush = new SolidBrush( shadowSettings.Color );

			g.FillPath( brush, renderPath );
			brush.Dispose();

			// Now let's restore default render path, as the children draw in this region 
			// during rendering, so the shadow is overwritten
			matrix.Invert();
            renderPath.Transform(matrix);
			
			g.ResetClip();                                   
			matrix.Dispose();

			base.DoPaint( g );
		}

		protected override void UpdateFromPalette( NPalette palette )
		{
			base.UpdateFromPalette( palette );

			// The shadow's fallback colour follows the palette's colour-scheme colour each time
			// the palette is applied.
			shadowSettings.fallbackColor = m_Palette.m_ColorTable.m_ColorSchemes.Color;
		}
		#endregion

		#region Properties

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NShadowInfo ShadowInfo
		{
			get
			{
				return shadowSettings;
			}
		}

		#region Should serialize/Reset methods

		/// <summary>
		/// The shadow settings are written only when the settings object reports a non-default
		/// state.
		/// </summary>
		protected virtual bool ShouldSerializeShadowInfo()
		{
			return NUISystem.ShouldSerializeObject( shadowSettings );
		} 
		#endregion
		#endregion
	}
}
