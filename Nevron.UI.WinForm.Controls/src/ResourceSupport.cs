/*
 * Draws scroll bar buttons, shaft and thumb by passing theme parts and states of the Scrollbar
 * window class to NUxTheme.DrawThemeBackground. RenderButton picks an arrow state from the
 * button's direction and item state. RenderShaft paints the whole track, then repaints any thumb
 * track rect in the pressed state. RenderThumb paints the thumb body, then a gripper over the same
 * bounds when the thumb is long enough.
 */
using System.Drawing;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region internal class UxThemeScrollBarRenderer :  NScrollBarElementRenderer
	internal class UxThemeScrollBarRenderer : NScrollBarElementRenderer 
	{
		internal UxThemeScrollBarRenderer()
		{
		}
		#region RenderButton
		public override void RenderButton(Graphics g, NScrollBarButtonElement button)
		{
			Rectangle bounds = button.Bounds;
			// A zero width or height means there is nothing to draw, so no theme call is made.
			if(bounds.Width == 0 || bounds.Height == 0)
				return;

			ItemState state = button.ItemState;
			Direction direction = button.Direction;

			int windowPart = NUxTheme.SBP_ARROWBTN;
			// This stays 0 when the direction or the state matches none of the cases below, and 0
			// is then passed to the draw call as is.
			int windowState = 0;

			switch (direction)
			{
				case Direction.Up:
				{
					switch (state)
					{
						case ItemState.Default:
							windowState = NUxTheme.ABS_UPNORMAL;
							break;
						case ItemState.Disabled:
							windowState = NUxTheme.ABS_UPDISABLED;
							break;
						case ItemState.MouseOver:
							windowState = NUxTheme.ABS_UPHOT;
							break;
						case ItemState.Pressed:
							windowState = NUxTheme.ABS_UPPRESSED;
							break;
					}
					break;
				}
				case Direction.Right:
				{
					switch (state)
					{
						case ItemState.Default:
							windowState = NUxTheme.ABS_RIGHTNORMAL;
							break;
						case ItemState.Disabled:
							windowState = NUxTheme.ABS_RIGHTDISABLED;
							break;
						case ItemState.MouseOver:
							windowState = NUxTheme.ABS_RIGHTHOT;
							break;
						case ItemState.Pressed:
							windowState = NUxTheme.ABS_RIGHTPRESSED;
							break;
					}
					break;
				}
				case Direction.Down:
				{
					switch (state)
					{
						case ItemState.Default:
							windowState = NUxTheme.ABS_DOWNNORMAL;
							break;
						case ItemState.Disabled:
							windowState = NUxTheme.ABS_DOWNDISABLED;
							break;
						case ItemState.MouseOver:
							windowState = NUxTheme.ABS_DOWNHOT;
							break;
						case ItemState.Pressed:
							windowState = NUxTheme.ABS_DOWNPRESSED;
							break;
					}
					break;
				}
				case Direction.Left:
				{
					switch (state)
					{
						case ItemState.Default:
							windowState = NUxTheme.ABS_LEFTNORMAL;
							break;
						case ItemState.Disabled:
							windowState = NUxTheme.ABS_LEFTDISABLED;
							break;
						case ItemState.MouseOver:
							windowState = NUxTheme.ABS_LEFTHOT;
							break;
						case ItemState.Pressed:
							windowState = NUxTheme.ABS_LEFTPRESSED;
							break;
					}
					break;
				}
			}

			NUxTheme.DrawThemeBackground(WindowClass.Scrollbar, g, windowPart, windowState, bounds);
		
		}
		#endregion

		#region RenderShaft
		public override void RenderShaft(Graphics g, NScrollBarElement element)
		{
			Rectangle bounds = element.GetShaftBounds();
			
			if (bounds.Width == 0 || bounds.Height == 0) 
				return;

			// Horizontal bars use the horizontal track part and all other orientations use the
			// vertical one. Only this part choice depends on orientation.
			int windowPart = (element.Orientation == System.Windows.Forms.Orientation.Horizontal) ? NUxTheme.SBP_UPPERTRACKHORZ : NUxTheme.SBP_UPPERTRACKVERT;

			int windowState = NUxTheme.SCRBS_NORMAL;

			NUxTheme.DrawThemeBackground(WindowClass.Scrollbar, g, windowPart, windowState, bounds);
			// An empty rect leaves only the normal track. Otherwise the rect is drawn again in the
			// pressed state on top of the track just painted, so this call must come after the
			// first draw.
			Rectangle thumbRect = element.GetThumbTrackRect();

			if(thumbRect == Rectangle.Empty)
				return;

			windowState = NUxTheme.SCRBS_PRESSED;

			NUxTheme.DrawThemeBackground(WindowClass.Scrollbar, g, windowPart, windowState, thumbRect);
		}
		#endregion

		#region RenderThumb
		public override void RenderThumb(Graphics g, NScrollBarElement element)
		{
			NThumbElement thumb = element.Thumb;

			if(!thumb.Visible)
				return;

			Rectangle bounds = thumb.Bounds;
			if(bounds.Width == 0 || bounds.Height == 0)
				return;

			int windowPart = NUxTheme.SBP_THUMBBTNHORZ;
			int windowThumbPart = NUxTheme.SBP_GRIPPERHORZ;
			int windowState = 0;
			int windowThumbState = NUxTheme.SCRBS_NORMAL;

			// The gripper needs the thumb's long side to be over 12 pixels. For example, a
			// horizontal thumb 12 wide gets no gripper, while one 13 wide does; vertical thumbs
			// test height instead.
			bool gripperVisible = bounds.Width > 12;

			if (element.Orientation == System.Windows.Forms.Orientation.Vertical)
			{
				windowPart = NUxTheme.SBP_THUMBBTNVERT;
				windowThumbPart = NUxTheme.SBP_GRIPPERVERT;

				gripperVisible = bounds.Height > 12;
			}

			// Any state not listed, such as Disabled, keeps windowState at 0 and windowThumbState
			// at SCRBS_NORMAL.
			switch(thumb.ItemState)
			{
				case ItemState.Default:
					windowState = windowThumbState = NUxTheme.SCRBS_NORMAL;
					break;

				case ItemState.MouseOver:
					windowState = windowThumbState = NUxTheme.SCRBS_HOT;
					break;

				case ItemState.Pressed:
					windowState = windowThumbState = NUxTheme.SCRBS_PRESSED;
					break;
			}

			NUxTheme.DrawThemeBackground(WindowClass.Scrollbar, g, windowPart, windowState, bounds);

			// The gripper is drawn after the thumb body so that it lands on top of it.
			if (gripperVisible)
				NUxTheme.DrawThemeBackground(WindowClass.Scrollbar, g, windowThumbPart, windowThumbState, bounds);
		}
		#endregion
	}
	#endregion
}
