/*
 * Draws a track bar element in a fixed order: shaft, thumb fill, thumb border, ticks, then focus
 * rectangle. Render builds an NTrackBarRenderCache and hands it to protected virtual steps, which
 * subclasses can override one by one. The thumb is modelled as a path in a 1x1 unit square and
 * mapped onto the thumb bounds by a matrix that scales, rotates by tick side and translates.
 * Colours come from the palette colour table and depend on the thumb state.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.Utility;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	#region NTrackBarRenderer
	/// <summary>
	/// A renderer for the TrackBar.
	/// </summary>
	public class NTrackBarRenderer
	{
		#region Constructors
		public NTrackBarRenderer()
		{
		}
		#endregion

		#region Renderer Implementation

		public virtual void Render(Graphics g, NTrackBarElement element, NPalette palette)
		{
			// One cache per call; it is cleared at the end so it holds no palette or element
			// reference.
			NTrackBarRenderCache cache = new NTrackBarRenderCache(element, palette);

			RenderShaft(g, cache);

			// The same path is used for the fill and the border, and it is disposed only after
			// both have used it.
			GraphicsPath path = GetThumbModelPath(cache);
			this.TransformThumbPath(path, cache);
			RenderThumbFilling(g, cache, path);
			RenderThumbBorder(g, cache, path);

			if (element.TickStyle != TickStyle.None)
				RenderTicks(g, cache);

			path.Dispose();

			if (element.FocusCues == FocusCues.ShowFocus && cache.m_bFocused)
			{
				// The focus rectangle is shrunk 1 pixel on each side plus 1 more in width and
				// height, so its right and bottom lines stay inside. Example: bounds 0,0,150,40
				// become 1,1,147,37.
				Rectangle bounds = element.Bounds;
				
				bounds.Inflate(-1, -1);
				bounds.Width--;
				bounds.Height--;

                NBorderRenderer.DrawFocusRect(g, bounds, palette.m_ColorTable.m_Text.Color);
			}

			cache.Clear();
		}
		/// <summary>
		/// The shaft width comes from the style: 4 for LightSunkenBorder1 and FlatPen1, 2 for
		/// FlatPen2, 1 otherwise. CalcShaftLine repeats this table, so the two must be changed
		/// together.
		/// </summary>
		protected virtual void RenderShaft(Graphics g, NTrackBarRenderCache cache)
		{
			ShaftStyle shaftStyle = cache.m_ShaftStyle;

			// calc the width
			int iWidth = 1;
			switch(shaftStyle)
			{
				case ShaftStyle.LightSunkenBorder1:
				case ShaftStyle.FlatPen1:
					iWidth = 4;
					break;
				case ShaftStyle.FlatPen2:
					iWidth = 2;
					break;
			}

			Rectangle rect = this.CalcShaftLine(cache);

			if (iWidth == 1)
			{
				Pen pen = new Pen(cache.m_Palette.m_ColorTable.m_Border.Color);
				// For a 1-pixel line, Right - 1 and Bottom - 1 collapse one axis. Example: rect
				// 10,20,100,1 draws from (10,20) to (109,20).
				g.DrawLine(pen, rect.Left, rect.Top, rect.Right - 1, rect.Bottom - 1);
				pen.Dispose();
			}
			else
			{
				Color lightColor = cache.m_Palette.m_ColorTable.m_Control.LightLight;
				Color darkColor = cache.m_Palette.m_ColorTable.m_Control.Dark;

				// Wider shafts are drawn as a sunken border around the line rectangle instead of a
				// single line.
				NBorderRenderer.DrawLightSunkenBorder(g, rect, lightColor, darkColor);
			}
		}
		protected virtual void RenderThumbFilling(Graphics g, NTrackBarRenderCache cache, GraphicsPath path)
		{
			Rectangle rect = cache.m_ThumbBounds;
			// The gradient rectangle is grown by 1 pixel so the brush covers the path's edges.
			rect.Inflate(1, 1);
			Orientation orientation = cache.m_Orientation;
			Color fillingColor1, fillingColor2;
			fillingColor1 = fillingColor2= Color.Empty;

			// An angle of 90 runs the gradient top to bottom for a horizontal bar; 0 runs it left
			// to right for a vertical one.
			float fAngle = orientation == Orientation.Horizontal ? 90 : 0;

			switch (cache.m_ThumbItemState)
			{
				case ItemState.Normal:
				{
					// A focused thumb in the normal state is painted with the hot colours.
					if (!cache.m_bFocused)
					{
						fillingColor1 = cache.m_Palette.m_ColorTable.m_ButtonNormalBegin.Color;
						fillingColor2 = cache.m_Palette.m_ColorTable.m_ButtonNormalEnd.Color;
					}
					else
					{
						fillingColor1 = cache.m_Palette.m_ColorTable.m_ButtonHotBegin.Color;
						fillingColor2 = cache.m_Palette.m_ColorTable.m_ButtonHotEnd.Color;
					}
					break;
				}
				case ItemState.Hot:
				{					
					fillingColor1 = cache.m_Palette.m_ColorTable.m_ButtonHotBegin.Color;
					fillingColor2 = cache.m_Palette.m_ColorTable.m_ButtonHotEnd.Color;
					break;
				}
				case ItemState.Pressed:
				{
					fillingColor1 = cache.m_Palette.m_ColorTable.m_ButtonPressedBegin.Color;
					fillingColor2 = cache.m_Palette.m_ColorTable.m_ButtonPressedEnd.Color;
					break;
				}
				case ItemState.Disabled:
				{
					// Disabled thumbs get a flat fill, because both gradient ends use the same
					// colour.
					fillingColor1 = cache.m_Palette.m_ColorTable.m_Control.Light;
					fillingColor2 = cache.m_Palette.m_ColorTable.m_Control.Light;
					break;
				}
			}
			LinearGradientBrush brush = new LinearGradientBrush(rect, fillingColor1, fillingColor2, fAngle);
			g.FillPath(brush, path);
			brush.Dispose();
		}
		protected virtual void RenderThumbBorder(Graphics g, NTrackBarRenderCache cache, GraphicsPath path)
		{
			Color borderColor = Color.Empty;
			// Hot and pressed thumbs share the hot border colour.
			switch (cache.m_ThumbItemState)
			{
				case ItemState.Normal:
				{
					borderColor = cache.m_Palette.m_ColorTable.m_Border.Color;
					break;
				}
				case ItemState.Hot:
				case ItemState.Pressed:
				{
					borderColor = cache.m_Palette.m_ColorTable.m_HotBorder.Color;
					break;
				}
				case ItemState.Disabled:
				{
					borderColor = cache.m_Palette.m_ColorTable.m_Border.LightLight;
					break;
				}
			}

			Pen pen = new Pen(borderColor);
			g.DrawPath(pen, path);
			pen.Dispose();
		}
		protected virtual void RenderTicks(Graphics g, NTrackBarRenderCache cache)
		{
			// Smoothing is switched off for crisp tick lines, and the setting stays on the
			// Graphics afterwards.
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

			switch(cache.m_Orientation)
			{
				case Orientation.Horizontal:
				    RenderHorizontalTicks(g, cache); break;
				case Orientation.Vertical:
				   RenderVerticalTicks(g, cache); break;
			}
		}
		#endregion

		#region Path Painting Methods
		/// <summary>
		/// Creates a graphics path, describing  the shape od the thumb.
		/// </summary>
		/// <param name="cache">Rendering cache.</param>
		/// <returns>Graphics path describing the shape od the thumb.</returns>
		protected virtual GraphicsPath GetThumbModelPath(NTrackBarRenderCache cache)
		{			
			// Coordinates are in a unit square, so fTipX and fTipY are both 1. The knife shape for
			// a single tick side runs along the top edge, down both sides to 0.75, and to a point
			// at (0.5, 1). With no ticks or ticks on both sides, the thumb is a plain square. Any
			// other ThumbStyle adds no figure here.
			ThumbStyle thumbStyle = cache.m_ThumbStyle;

			GraphicsPath path = new GraphicsPath();

			float fLeft, fRight, fTop, fBottom;
			fLeft = fTop = 0;
			fRight = fBottom = 1;
			float fTipX = fLeft + (fRight - fLeft);
			float fTipY = fTop + (fBottom - fTop);

			switch(thumbStyle)
			{
				case ThumbStyle.LineTriangleKnife : 
				{
					switch (cache.m_TickStyle)
					{
						case TickStyle.TopLeft : case TickStyle.BottomRight:
						{
							path.AddLine(fLeft, fTop, fTipX, fTop);
							path.AddLine(fTipX, fTop, fTipX, fTipY - 1.0f / 4.0f);
							path.AddLine(fTipX, fTipY - 1.0f / 4.0f, fLeft + 1.0f / 2.0f, fTipY);
							path.AddLine(fLeft + 1.0f / 2.0f, fTipY, fLeft, fTipY - 1.0f / 4.0f);
							path.AddLine(fLeft, fTipY - 1.0f / 4.0f, fLeft, fTop);
							break;
						}
						case TickStyle.None : case TickStyle.Both:	
						{
							path.AddRectangle(new RectangleF(fLeft, fTop, 1, 1));
							break;
						}
					}
					break;
				}
			}

			// Closing the figures makes DrawPath stroke the last edge of each shape.
			path.CloseAllFigures();

			return path;
		}

		/// <summary>
		/// Transforms base graphics path, according to thumbs bounds,tick position and orientation.
		/// </summary>
		/// <param name="path">Thumb path.</param>
		/// <param name="cache">Rendering cache.</param>
		protected virtual void TransformThumbPath(GraphicsPath path, NTrackBarRenderCache cache)
		{
			// Width and height are reduced by 1 so the model's far edge at 1.0 lands on the last
			// pixel inside the thumb. Example: bounds 10,5,11,21 scale the square to 10 by 20 and
			// place it at (10,5) to (20,25).
			Rectangle rect = cache.m_ThumbBounds;
			rect.Width -= 1;
			rect.Height -= 1;
			Matrix matrix = new Matrix();

			int iWidth = 0, iHeight = 0;

			// define the rotation angle

			Orientation orientation =  cache.m_Orientation;
			switch(orientation)
			{
				case Orientation.Horizontal:	
					switch (cache.m_TickStyle)
					{
						case TickStyle.TopLeft : 
						{
							// With the default prepend order, points are scaled first, then
							// rotated, then translated. Rotating by 180 about the origin and
							// translating to the bottom-right corner turns the tip upward, toward
							// the top ticks.
							matrix.Translate(rect.Right, rect.Bottom);
							matrix.Rotate(-180, MatrixOrder.Prepend);
							break;
						}
						default:
						{
							matrix.Translate(rect.Left, rect.Top);
							break;
						}
					}
					iWidth = rect.Width;
					iHeight = rect.Height;
					break;
				case Orientation.Vertical:
					switch (cache.m_TickStyle)
					{
						case TickStyle.TopLeft : 
						{
							matrix.Translate(rect.Right, rect.Top);
							// Rotating by 90 puts the tip on the left side; the default case, -90
							// anchored at the bottom-left, puts it on the right side.
							matrix.Rotate(90, MatrixOrder.Prepend);
							break;
						}
						default:
						{
							matrix.Translate(rect.Left, rect.Bottom);
							matrix.Rotate(-90, MatrixOrder.Prepend);
							break;
						}
					}
					
					// Width and height are swapped because the quarter-turn exchanges the model's
					// axes.
					iWidth = rect.Height;
					iHeight = rect.Width;

					break;
			}

			matrix.Scale(iWidth, iHeight);

			path.Transform(matrix);
			matrix.Dispose();
		}
		#endregion

		#region Utility Methods
		/// <summary>
		/// Arranges the rectangle of the shaft line, according to the shaft bounds and
		/// ticks style.
		/// </summary>
		/// <param name="cache">Rendering cache..</param>
		/// <returns>Shaft line bounds.</returns>
		protected virtual Rectangle CalcShaftLine(NTrackBarRenderCache cache)
		{
			// Horizontal bars get a line as wide as the shaft and as tall as the shaft width;
			// vertical bars get the transpose. Example, horizontal with thumb Top 5, Height 20
			// (Bottom 25) and width 4: the gap is 8. The line Top is then 13 with no ticks or both
			// sides, 12 for BottomRight, and 16 for TopLeft, measured from the bottom.
			Rectangle rect = cache.m_ShaftBounds;
			Orientation orientation = cache.m_Orientation;
			ShaftStyle shaftStyle = cache.m_ShaftStyle;

			// calc the width
			int iWidth = 1;
			switch(shaftStyle)
			{
				case ShaftStyle.LightSunkenBorder1:
				case ShaftStyle.FlatPen1:
					iWidth = 4;
					break;
				case ShaftStyle.FlatPen2:
					iWidth = 2;
					break;
			}

			Rectangle rectThumb = cache.m_ThumbBounds;

			int iLeft, iTop, iWidthLine, iHeightLine;
			iLeft = iTop = iWidthLine = iHeightLine = 0;

			switch(orientation)
			{
				case Orientation.Horizontal:
				{
					iLeft = rect.Left;
					switch (cache.m_TickStyle)
					{
						case TickStyle.TopLeft : 
						{
							iTop = rectThumb.Bottom - (int)RoundingUtility.Round((rectThumb.Height - iWidth) / 2.0f) - 1;
							break;
						}
						case TickStyle.BottomRight:
						{
							iTop = rectThumb.Top + (int)RoundingUtility.Round((rectThumb.Height - iWidth) / 2.0f) - 1;
							break;
						}
						case TickStyle.None:	
						case TickStyle.Both:						
						{
							iTop = rectThumb.Top + (int)RoundingUtility.Round((rectThumb.Height - iWidth) / 2.0f);
							break;
						}
					}
					
					iWidthLine = rect.Width;
					iHeightLine = iWidth;
					break;
				}
				case Orientation.Vertical:
				{
					iTop = rect.Top;
					iWidthLine = iWidth; 
					iHeightLine = rect.Height;
					
					switch (cache.m_TickStyle)
					{
						case TickStyle.TopLeft : 
						{						
							iLeft = rectThumb.Right - (int)RoundingUtility.Round((rectThumb.Width - iWidth) / 2.0f)  - 1;
							break;
						}
						case TickStyle.BottomRight:
						{
							iLeft = rectThumb.Left + (int)RoundingUtility.Round((rectThumb.Width - iWidth) / 2.0f) - 1;
							break;
						}
						case TickStyle.None:	
						case TickStyle.Both:						
						{
							iLeft = rectThumb.Left + (int)RoundingUtility.Round((rectThumb.Width - iWidth) / 2.0f);
							break;
						}
					}
					break;
				}                
			}
			return new Rectangle(iLeft, iTop, iWidthLine, iHeightLine);
		}

		/// <summary>
		/// Renders horizontal ticks.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="cache">Rendering cache..</param>
		internal void RenderHorizontalTicks(Graphics g, NTrackBarRenderCache cache)
		{
			// The tick count is (Maximum - Minimum) / TickFrequency, kept as a float. Ticks are
			// spread over the shaft width minus the thumb width, starting half a thumb in.
			// Example: 0 to 10 with frequency 2 gives 5 intervals. With shaft width 150 and thumb
			// width 10 the spacing is 28, so ticks are drawn at offsets 5, 33, 61, 89, 117 and
			// 145.
			Rectangle rect = cache.m_ShaftBounds;

			g.SmoothingMode = SmoothingMode.None;

			float fMinValue = cache.m_Element.Minimum;
			float fMaxValue = cache.m_Element.Maximum;
			float fIncrement = cache.m_iTickFrequency;

			float iTickCount = (fMaxValue - fMinValue) / fIncrement;

			float fPixelInterval = (rect.Width - cache.m_ThumbBounds.Width) / iTickCount;

			// The integer division truncates half the thumb width before the float conversion.
			float xPixel = rect.Left + cache.m_ThumbBounds.Width / 2;

			float fEndY, fStartY;
			fEndY = fStartY = 0;

			// Create the pen to render the ticks
			Pen pen = new Pen(cache.m_Palette.m_ColorTable.m_Text.Color);

			// set the ticks depending on the tick style
			switch (cache.m_TickStyle)
			{
				case TickStyle.BottomRight:
				{
					// Bottom ticks start 2 pixels below the thumb and run TickHeight pixels. The
					// first and last ticks reach 1 pixel further down, which happens when the tick
					// count is a whole number.
					fStartY = cache.m_ThumbBounds.Bottom + 2;
					fEndY = fStartY + cache.m_iTickHeight;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, xPixel, fStartY, xPixel, fEndY + 1);
						else
							g.DrawLine(pen, xPixel, fStartY, xPixel, fEndY);

						xPixel += fPixelInterval;
					}

					break;
				}
				case TickStyle.TopLeft:
				{
					// Top ticks end 2 pixels above the thumb; the end ticks extend 1 pixel further
					// up.
					fStartY = cache.m_ThumbBounds.Top - cache.m_iTickHeight - 2;
					fEndY = cache.m_ThumbBounds.Top - 2;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, xPixel, fStartY - 1, xPixel, fEndY);
						else
							g.DrawLine(pen, xPixel, fStartY, xPixel, fEndY);

						xPixel += fPixelInterval;
					}

					break;
				}
				case TickStyle.Both:
				{
					fStartY = cache.m_ThumbBounds.Top - cache.m_iTickHeight - 2;
					fEndY = cache.m_ThumbBounds.Top - 2;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, xPixel, fStartY - 1, xPixel, fEndY);
						else
							g.DrawLine(pen, xPixel, fStartY, xPixel, fEndY);

						xPixel += fPixelInterval;
					}

					// xPixel was advanced by the first row, so it is reset before the bottom row
					// is drawn.
					xPixel = rect.Left + cache.m_ThumbBounds.Width / 2;

					fStartY = cache.m_ThumbBounds.Bottom + 2;
					fEndY = fStartY + cache.m_iTickHeight;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, xPixel, fStartY, xPixel, fEndY + 1);
						else
							g.DrawLine(pen, xPixel, fStartY, xPixel, fEndY);

						xPixel += fPixelInterval;
					}

					break;
				}
			}

			pen.Dispose();
		}

		/// <summary>
		/// Renders vertical ticks.
		/// </summary>
		/// <param name="g">Graphics object.</param>
		/// <param name="cache">Rendering cache..</param>
		internal void RenderVerticalTicks(Graphics g, NTrackBarRenderCache cache)
		{
			Rectangle rect = cache.m_ShaftBounds;

			g.SmoothingMode = SmoothingMode.None;

			float fMinValue = cache.m_Element.Minimum;
			float fMaxValue = cache.m_Element.Maximum;
			float fIncrement = cache.m_iTickFrequency;

			float iTickCount = (fMaxValue - fMinValue) / fIncrement;

			// Same spacing as the horizontal case, measured along the shaft height with the thumb
			// height removed.
			float fPixelInterval = (rect.Height - cache.m_ThumbBounds.Height) / iTickCount;

			float yPixel = rect.Top + cache.m_ThumbBounds.Height / 2;

			// initialize the pixel coords
			float fEndX, fStartX;
			fEndX = fStartX = 0;

			// Create the pen to render the ticks
			Pen pen = new Pen(cache.m_Palette.m_ColorTable.m_Text.Color);

			// set the ticks depending on the tick style
			switch(cache.m_TickStyle)
			{
				case TickStyle.BottomRight:
				{					
					// Right-side ticks start 2 pixels right of the thumb; the end ticks reach 1
					// pixel further right.
					fStartX = cache.m_ThumbBounds.Right + 2;
					fEndX = fStartX + cache.m_iTickHeight;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, fStartX, yPixel, fEndX + 1, yPixel);
						else
							g.DrawLine(pen, fStartX, yPixel, fEndX, yPixel);

						yPixel += fPixelInterval;
					}
					break;
				}
				case TickStyle.TopLeft:
				{
					// Left-side ticks end 2 pixels left of the thumb; the end ticks start 1 pixel
					// further left.
					fStartX = cache.m_ThumbBounds.Left - cache.m_iTickHeight - 2;
					fEndX = fStartX + cache.m_iTickHeight;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, fStartX - 1, yPixel, fEndX, yPixel);
						else
							g.DrawLine(pen, fStartX, yPixel, fEndX, yPixel);

						yPixel += fPixelInterval;
					}
					break;
				}
				case TickStyle.Both:
				{
					// Draw the left ticks					
					fStartX = cache.m_ThumbBounds.Left - cache.m_iTickHeight - 2;
					fEndX = fStartX + cache.m_iTickHeight;

					for (int i = 0; i < iTickCount + 1; i++)
					{
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, fStartX - 1, yPixel, fEndX, yPixel);
						else
							g.DrawLine(pen, fStartX, yPixel, fEndX, yPixel);

						yPixel += fPixelInterval;
					}
					
					// Draw the right ticks					
					fStartX = cache.m_ThumbBounds.Right + 2;
					fEndX = fStartX + cache.m_iTickHeight;

					// yPixel is reset because the left row advanced it to the far end.
					yPixel = rect.Top + cache.m_ThumbBounds.Height / 2;

					for (int i = 0; i < iTickCount + 1; i++)
					{                        
						if (i == 0 || i == iTickCount)
							g.DrawLine(pen, fStartX, yPixel, fEndX + 1, yPixel);
						else
							g.DrawLine(pen, fStartX, yPixel, fEndX, yPixel);

						yPixel += fPixelInterval;
					}

					break;
				}
			}

			pen.Dispose();
		}
		#endregion

		#region Fields
		/// <summary>
		/// Default rendering instance for all simple implementations.
		/// </summary>
		public static readonly NTrackBarRenderer Default = new NTrackBarRenderer();
		
		/// <summary>
		/// Default windows XP render.
		/// </summary>
		internal static readonly NTrackBarRenderer XpRenderer = new XpTrackBarRenderer();

		/// <summary>
		/// Classic renderer.
		/// </summary>
		internal static readonly NTrackBarRenderer ClassicRenderer = new ClassicTrackBarRenderer();

		internal static int DefaultTickOffset = 4;
        #endregion
    }
	#endregion
}
