namespace Nevron.UI.WinForm.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Drawing.Drawing2D;
	using Nevron.Utility;

	#region NProgressBarRenderer

	/// <summary>
	/// NProgressBarRenderer is the NUIRenderer object that is responsible for the actual 
	/// drawing of the NProgressBar control.
	/// </summary>
	public class NProgressBarRenderer : NUIRenderer
	{
		#region Class Members

		/// <summary>
		/// Thickness, in pixels, of the gradient band in DrawProgressGlass; the brush tiles it
		/// across the whole progress area.
		/// </summary>
		internal static int GlassThickness = 12;
		#endregion

		#region Constructors

		/// <summary>
		/// This is a constructor to initialize a new instance of the NProgressBarRenderer class.
		/// </summary>
		public NProgressBarRenderer()
		{
		}
		#endregion

		#region Drawing Methods

		/// <summary>
		/// Draws the border of the progress bar control.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		public virtual void DrawBorder(Graphics g, NProgressBarRenderInfo info)
		{
			// Width and height are cut by one because an outline drawn on a rectangle covers its
			// right and bottom edges too, so the full bounds would put them one pixel outside the
			// control.
			Rectangle clientRect = info.Bounds;
			clientRect.Width -= 1;
			clientRect.Height -= 1;

			Color borderColor = info.BorderColor;

			DrawBorder3D(g, clientRect, info.BorderStyle, borderColor, borderColor);
		}
		/// <summary>
		/// Draws the background of the progress bar control.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		public virtual void DrawBackground(Graphics g, NProgressBarRenderInfo info)
		{
			// DrawBackground must run before DrawProgress, because this call fills in
			// ProgressBounds and the percent that DrawProgress and DrawProgressText read.
			this.UpdateRenderInfo(info);

			// draw the background with aux colors
			bool useWinDef = (m_Palette.Theme == KnownThemes.WindowsDefault) && m_Palette.UseWindowsThemes;
			Color backColor = m_Palette.m_ColorTable.BackColor.Color;
			g.Clear(backColor);

			// Without an open theme handle the themed trough cannot be drawn, so only the plain
			// palette fill stays.
			if (!useWinDef || info.Theme == IntPtr.Zero)
				return;

			// draw XP style
			NUxTheme.DrawThemeBackground(WindowClass.ProgressBar, g, 1, 1, info.Bounds);
		}
		/// <summary>
		/// Draws the progress portion of the progress bar control.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		public virtual void DrawProgress(Graphics g, NProgressBarRenderInfo info)
		{
			bool useWinDef = (m_Palette.Theme == KnownThemes.WindowsDefault) && m_Palette.UseWindowsThemes;

			// The themed style ignores the Style and segment settings, and only the text is drawn
			// on top of it.
			if(useWinDef)
			{
				DrawProgressWinDef(g, info);
				DrawProgressText(g, info);
				return;
			}

			// Any style other than Gradient or Solid draws no fill here, but segments and text are
			// still drawn.
			switch(info.Properties.m_Style)
			{
				case ProgressBarStyle.Gradient:
					DrawProgressGradient(g, info);
					break;
				case ProgressBarStyle.Solid:
					DrawProgressSolid(g, info);
					break;
			}

			if(info.Properties.SegmentsEnabled)
				DrawProgressSegments(g, info);

			DrawProgressText(g, info);
		}

		/// <summary>
		/// Draws the progress with a solid color.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		protected virtual void DrawProgressSolid(Graphics g, NProgressBarRenderInfo info)
		{
			m_Brush.Color = this.GetProgressColor();
			g.FillRectangle(m_Brush, info.ProgressBounds);
		}
		/// <summary>
		/// Draws the progress with segment lines.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		protected virtual void DrawProgressSegments(Graphics g, NProgressBarRenderInfo info)
		{
			// With steps under four pixels the lines would nearly cover the fill, so no segments
			// are drawn at all.
			int segmentWidth = info.Properties.SegmentStepSize;
			if(segmentWidth < 4)
				return;

			Rectangle progressArea = info.ProgressBounds;
			int lineCoord = 0;
			int lineEndCoord = 0;
			int lineConst = progressArea.Top;
			int lineLeft = progressArea.Left;
			int lineRight = progressArea.Right - 1;
			int lineBottom = progressArea.Bottom;

			m_Pen.Color = m_Palette.m_ColorTable.BackColor.Color;

			switch(info.Properties.Orientation)
			{
				case Orientation.Horizontal:
					lineCoord = progressArea.Left + segmentWidth;
					lineEndCoord = progressArea.Right;

					// For example, with Left = 10, Right = 50 and step 10, lines fall at x = 19,
					// 29, 39 and 49, each on the last pixel of its segment.
					while (lineCoord <= lineEndCoord)
					{
						g.DrawLine(m_Pen, lineCoord - 1, lineConst, lineCoord - 1, lineBottom);
						lineCoord += info.Properties.SegmentStepSize;
					}
					
					break;
				case Orientation.Vertical:
					// Vertical progress grows upward, so segments are counted from the bottom; for
					// example Bottom = 100 and step 10 gives lines at y = 91, 81, and so on.
					lineCoord = progressArea.Bottom - segmentWidth;
					lineEndCoord = progressArea.Top;

					while (lineCoord >= lineConst)
					{
						g.DrawLine(m_Pen, lineLeft, lineCoord + 1, lineRight, lineCoord + 1);
						lineCoord -= info.Properties.SegmentStepSize;
					}
					break;
			}
		}
		/// <summary>
		/// Draws the progress with 'gradient' style.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		protected virtual void DrawProgressGradient(Graphics g, NProgressBarRenderInfo info)
		{
			Rectangle progressArea = info.ProgressBounds;
			// A zero-sized rectangle cannot build a LinearGradientBrush, so an empty progress area
			// returns early.
			if(progressArea.Width == 0 || progressArea.Height == 0)
				return;

			LinearGradientBrush brush;
			switch (info.Properties.m_Orientation)
			{
				case Orientation.Vertical:
					// The angle runs along the thickness of the bar: 0 degrees makes the bands
					// change from left to right on a vertical bar, and 90 from top to bottom on a
					// horizontal one.
					brush = new LinearGradientBrush(progressArea, Color.Empty, Color.Empty, 0.0f);
					break;
				default:
					brush = new LinearGradientBrush(progressArea, Color.Empty, Color.Empty, 90.0f);
					break;
			}

			// InterpolationColors replaces the two empty end colors given to the constructor.
			brush.InterpolationColors = this.GetBlend();
			g.FillRectangle(brush, progressArea);
			brush.Dispose();
		}
		/// <summary>
		/// Draws the progress with theme ('classic') style.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		protected virtual void DrawProgressWinDef(Graphics g, NProgressBarRenderInfo info)
		{
			if(info.Theme == IntPtr.Zero)
				return;

			// Theme parts 3 and 4 select the horizontal and vertical progress chunk of the
			// ProgressBar theme class.
			int part = 0;
			Rectangle progressArea = info.ProgressBounds;

			switch (info.Properties.Orientation)
			{
				case Orientation.Horizontal:
					if(progressArea.Width == 0) 
						return;
					part = 3;
					break;
				case Orientation.Vertical:
					if(progressArea.Height == 0)
						return;
					part = 4;
					break;
			}

			if(info.Properties.Orientation == Orientation.Horizontal)
			{
				NUxTheme.DrawThemeBackground(WindowClass.ProgressBar, g, part, 1, info.ProgressBounds);
			}
			else
			{
				// The vertical chunk is drawn into a bitmap and then painted turned 180 degrees
				// about the bottom-right corner, so it lands back inside the progress area with
				// its top and bottom reversed.
				Rectangle rcIn = new Rectangle(0, 0, progressArea.Width + 1, progressArea.Height + 1);
				Bitmap bmp = new Bitmap(progressArea.Width, progressArea.Height);
				Graphics gBmp = Graphics.FromImage(bmp);
				
				NUxTheme.DrawThemeBackground(WindowClass.ProgressBar, gBmp, part, 1, rcIn); 
				
				Matrix curTransform = g.Transform;
				Matrix tr = new Matrix();
				tr.Translate(progressArea.Right, progressArea.Bottom);
				tr.Rotate(-180f, MatrixOrder.Prepend);
				g.Transform = tr;
				g.DrawImage(bmp, new Rectangle(0, -1, progressArea.Width + 1, progressArea.Height + 1));
				gBmp.Dispose();
				bmp.Dispose();
				// The caller's transform is put back so later drawing on g is not rotated.
				g.Transform = curTransform;
				tr.Dispose();
			}
		}
		/// <summary>
		/// Draws the progress specified text.
		/// </summary>
		/// <param name="g">The graphics context used for drawing.</param>
		/// <param name="info">The render information used for drawing.</param>
		protected virtual void DrawProgressText(Graphics g, NProgressBarRenderInfo info)
		{
			// The caption is empty by default, so the percent figure such as "42%" is shown
			// instead.
			if(!info.Properties.TextVisible)
				return;

			// Both here and in GetTextRect a shared StringFormat is switched to vertical text for
			// a vertical bar; the measuring and the drawing must agree on that flag.
			Rectangle textRect = this.GetTextRect(g, info);
			if(textRect == Rectangle.Empty)
				return;

			// dedice whether we need to rotate the text
			if(info.Properties.Orientation == Orientation.Vertical)
				s_StringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
			else
				s_StringFormat.FormatFlags &= ~(StringFormatFlags.DirectionVertical);

			// prepare the text
			string text = info.Properties.m_sText.Length == 0 ? info.m_PercentComplete.ToString() + "%" : info.Properties.m_sText;

			// determine whether the progress bar and the text rect intersect
			if(!info.ProgressBounds.IntersectsWith(textRect) || info.Properties.m_Style == ProgressBarStyle.Gradient)
			{
				// the rectangles do not intersect, so we can descide what color to use
				m_Brush.Color = m_Palette.m_ColorTable.ControlText;
				// In the gradient style, or when the caption lies wholly outside the fill, the
				// text is drawn once in the control text color.
				g.DrawString(text, info.m_Font, m_Brush, textRect, s_StringFormat);
				return;
			}

			// set the progress bar bounds as a clip region
			g.SetClip(info.ProgressBounds);

			// draw the text with highlight color
			m_Brush.Color = this.GetTextHighlightColor();
			// The first pass draws only the part of the text over the fill, in the highlight
			// color, since the clip is the progress bounds.
			g.DrawString(text, info.m_Font, m_Brush, textRect, s_StringFormat);

			// that will be the outsize part of the text (the part that is out of the progress bounds)
			Region clip = new Region(textRect);

			// exclude the overlapping part (the part inside the progres bounds)
			Rectangle overlapping = Rectangle.Intersect(info.ProgressBounds, textRect);
			// The clip region becomes the text rectangle with the part over the fill taken out.
			clip.Exclude(overlapping);

			// the clip will be the region outside of the progress
			g.SetClip(clip, CombineMode.Complement);

			// draw the text with window text color
			m_Brush.Color = this.GetTextColor();
			// The second pass paints the rest of the text in the normal color, so the caption
			// changes color exactly at the edge of the fill.
			g.DrawString(text, info.m_Font, m_Brush, textRect, s_StringFormat);
		}

		/// <summary>
		/// Paints a glass shine: a band GlassThickness pixels wide, faded at both ends by the
		/// blend, repeated across the progress area.
		/// </summary>
		protected virtual void DrawProgressGlass(Graphics g, NProgressBarRenderInfo info)
		{
			Rectangle progressArea = info.ProgressBounds;
			if(progressArea.Width == 0 || progressArea.Height == 0)
				return;

			Rectangle r;
			float a = 0.0f;
			Blend blend =  new Blend();
			blend.Positions = new float[] { 0, 0.3f, 0.7f, 1};
			blend.Factors = new float[] { 0.1f, 1, 1, 0.1f}; 
			switch (info.Properties.m_Orientation)
			{
				case Orientation.Horizontal:
					a = 90.0f;
					r = new Rectangle(progressArea.Left, progressArea.Top, GlassThickness, progressArea.Height);
					break;
				default:
					r = new Rectangle(progressArea.Left, progressArea.Top, progressArea.Width, GlassThickness);
					break;
			}

			Color c1 = m_Palette.m_ColorTable.HighlightGlass.Color;
			Color c2 = m_Palette.m_ColorTable.HighlightNormal.Color;

			LinearGradientBrush brush = new LinearGradientBrush(r, c1, c2, a);
			brush.Blend = blend;

			g.FillRectangle(brush, progressArea);
			brush.Dispose();
		}
		#endregion

		#region Utilities

		/// <summary>
		/// Gets the blend used for the progress bar gradient
		/// </summary>
		protected virtual ColorBlend GetBlend()
		{
			// The bar color sits at both edges and the back color in the middle, which gives the
			// fill a raised look.
			ColorBlend colorBlend = new ColorBlend();
			float[] factors = new float[3];
			factors[0] = 0.0f;
			factors[1] = 0.5f;
			factors[2] = 1.0f;

			Color c = GetProgressColor();
			Color blendColor = m_Palette.m_ColorTable.BackColor.Color;
			Color[] colors = new Color[3]{ c, blendColor, c };

			colorBlend.Colors = colors;
			colorBlend.Positions = factors;
			return colorBlend;
		}
		/// <summary>
		/// Gets the color for the progress bar
		/// </summary>
		/// <returns></returns>
		protected virtual Color GetProgressColor()
		{
			return m_Palette.m_ColorTable.HighlightNormal.Color;
		}
		/// <summary>
		/// Gets the color for the text outside of the progress area
		/// </summary>
		/// <returns></returns>
		protected virtual Color GetTextColor()
		{
			return m_Palette.m_ColorTable.ControlText;
		}
		/// <summary>
		/// Gets the color for the highlighted text
		/// </summary>
		/// <returns></returns>
		protected virtual Color GetTextHighlightColor()
		{
			bool useWinDef = (m_Palette.Theme == KnownThemes.WindowsDefault) && m_Palette.UseWindowsThemes;
			if(useWinDef)
				return m_Palette.m_ColorTable.ControlText;
			else
				return m_Palette.m_ColorTable.HighlightText;
		}

		/// <summary>
		/// Gets the text rect given a graphics and render info.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="g"></param>
		/// <returns></returns>
		protected virtual Rectangle GetTextRect(Graphics g, NProgressBarRenderInfo info)
		{
			// get an empty rectangle
			if(info.m_Font == null)
				return Rectangle.Empty;

			// determine the text bounds
			// dedice whether we need to rotate the text
			if(info.Properties.Orientation == Orientation.Vertical)
				s_StringFormat.FormatFlags |= StringFormatFlags.DirectionVertical;
			else
				s_StringFormat.FormatFlags &= ~(StringFormatFlags.DirectionVertical);

			// prepare the text
			string text = info.Properties.m_sText.Length == 0 ? info.m_PercentComplete.ToString() + "%" : info.Properties.m_sText;

			// measure the text
			Size textSize = MeasureText(g, text, info.m_Font, s_StringFormat);

			// determine the text bounds
			Rectangle area = info.Bounds;
			Rectangle textRect = Rectangle.Empty;

			// calculate the x and y for the text rect
			int x = 0;
			int y = 0;
			int w = 0;
			int h = 0;

			switch (info.Properties.Orientation)
			{
				case Orientation.Horizontal:
					// Centers the text but never lets it start left of the area; for example a
					// width of 100 and text width 40 gives x = Left + 30.
					x = Math.Max(area.Left, (area.Left + (area.Width - textSize.Width) / 2));
					
					// set the text top
					y = area.Top;

					// determine the text width
					w = Math.Min(area.Width, textSize.Width);

					// determine the text height
					h = area.Height;
					break;
				case Orientation.Vertical:
					// Vertical text is moved two pixels to the left.
					x = area.Left - 2;
					y = Math.Max(area.Top, (area.Top + (area.Height - textSize.Height) / 2));

					// determine the text width
					w = area.Width;

					// determine the text height
					h = Math.Min(area.Height, textSize.Height);

					break;
			}

			textRect = new Rectangle(x , y, w, h);

			return textRect;
		}
		/// <summary>
		/// Fills in m_PercentComplete and ProgressBounds from the current, minimum and maximum
		/// values.
		/// </summary>
		protected void UpdateRenderInfo(NProgressBarRenderInfo info)
		{
			Rectangle result = Rectangle.Empty;
			Rectangle area = info.Bounds;

			// calculate the percent
			float range = info.Properties.CurrentValue - info.Properties.MinimumValue;
			float actualRange = info.Properties.MaximumValue - info.Properties.MinimumValue;
			// When the maximum equals the minimum the percent is taken as zero.
			float percent = actualRange == 0 ? 0 : range / actualRange;
			// For example, Min 0, Max 200 and Current 50 give percent 0.25 and m_PercentComplete
			// 25.
			info.m_PercentComplete = (int)Math.Round(percent * 100);

			RectangleF r = new RectangleF(area.Location, area.Size);

			bool useWinDef = (m_Palette.Theme == KnownThemes.WindowsDefault) && m_Palette.UseWindowsThemes;
			if(useWinDef)
			{
				// The themed style leaves a three-pixel frame inside the bounds, which the fill
				// must stay within.
				r.Inflate(-3, -3);
				area.Inflate(-3, -3);
			}

			float resultValue;
			switch (info.Properties.m_Orientation)
			{
				case Orientation.Horizontal:
					resultValue = percent * r.Width;
					result = new Rectangle(area.Left, area.Top, (int)Math.Round(resultValue), area.Height);
					break;
				case Orientation.Vertical:
					resultValue = percent * r.Height;
					int resultIntValue = (int)Math.Round(resultValue);
					// Vertical progress is anchored to the bottom; for example a height of 100 at
					// 25 percent gives the rows Bottom - 25 to Bottom.
					result = new Rectangle(area.Left, area.Bottom - resultIntValue, area.Width, resultIntValue);
					break;
			}

			info.ProgressBounds = result;
		}
		#endregion
	}
	#endregion

	#region NProgressBarRenderInfo

	/// <summary>
	/// NProgressBarRenderInfo is the NUIRenderInfo used during the rendering of the progress bar control.
	/// </summary>
	public partial class NProgressBarRenderInfo : NControlBorderProviderRenderInfo
	{
		#region Fields

		internal Rectangle	m_ProgressBounds;
		internal NProgressBarProperties	m_Properties;
		internal int m_PercentComplete;
		internal Font m_Font;
		#endregion

		#region Constructors

		/// <summary>
		/// This is a constructor to initialize a new instance of the NProgressBarRenderInfo class.
		/// </summary>
		public NProgressBarRenderInfo ()
				: base()
		{
			m_ProgressBounds = Rectangle.Empty;
			m_Properties = new NProgressBarProperties();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the progress bar progress bounds.
		/// </summary>
		[Browsable(false)]
		public Rectangle ProgressBounds
		{
			get
			{
				return m_ProgressBounds;
			}
			set 
			{ 
				m_ProgressBounds = value;
			}
		}
		/// <summary>
		/// Gets or sets the progress bar common properties.
		/// </summary>
		[Browsable(false)]
		public NProgressBarProperties Properties
		{
			get
			{
				return m_Properties;
			}
			set
			{
				// A null value is rejected because every drawing method reads Properties without a
				// null check.
				if(value == null)
					throw new ArgumentException("You may not set null as NPropgressBarProperties.");

				m_Properties = value;
			}
		}
		/// <summary>
		/// Gets or sets the progress bar font.
		/// </summary>
		[Browsable(false)]
		public Font Font
		{
			get
			{
				return m_Font;
			}
			set
			{
				m_Font = value;
			}
		}
		#endregion
	}
	#endregion
}
