using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NPopupNotifyWindow
	{
		static readonly bool s_bCaptionPressFiltered = NUser32.FilterCaptionPress();

		/// <summary>
		/// The width of the frame around the popup's element.
		/// </summary>
		internal NPadding BorderSize
		{
			get { return clientPadding; }
		}

		/// <summary>
		/// The settings of the graphics the popup paints with.
		/// </summary>
		internal NGraphicsOptions GraphicsState
		{
			get { return graphicsOptions; }
		}

		/// <summary>
		/// Starts showing the popup in steps towards screenBounds: it grows out of the task bar's
		/// edge (Slide) and its opacity rises from nothing (Fade), one step per AnimationInterval.
		/// </summary>
		internal void BeginShowAnimation(Rectangle screenBounds)
		{
			RemainingSteps = AnimationSteps;
			TargetBounds = screenBounds;
			CurrentBounds = screenBounds;
			if ((Animation & PopupAnimation.Slide) == PopupAnimation.Slide)
			{
				switch (NShell32.GetTaskBarDockEdge(AppBarData.uEdge))
				{
					case DockStyle.Bottom:
						CurrentBounds.Y = screenBounds.Bottom;
						CurrentBounds.Height = 0;
						break;
					case DockStyle.Top:
						CurrentBounds.Height = 0;
						break;
					case DockStyle.Left:
						CurrentBounds.Width = 0;
						break;
					case DockStyle.Right:
						CurrentBounds.X = screenBounds.Right;
						CurrentBounds.Width = 0;
						break;
				}
			}
			CurrentOpacity = (Animation & PopupAnimation.Fade) == PopupAnimation.Fade ? 0 : Opacity;
			StepWidth = Math.Max(1, screenBounds.Width / AnimationSteps);
			StepHeight = Math.Max(1, screenBounds.Height / AnimationSteps);
			StepOpacity = Math.Max(1, Opacity / AnimationSteps);
			Flags[AnimationRunningMask] = true;
			Flags[m_iStateAnimating] = true;
			SetOpacity(CurrentOpacity);
			this.Bounds = CurrentBounds;
			NTimerManager.Instance.StartTimer(this, AnimationInterval, TimerShowStep, null);
		}

		/// <summary>
		/// Stops hiding the popup (the mouse came back, a menu opened): it is shown whole again and
		/// its display time starts anew.
		/// </summary>
		internal void RestorePopup()
		{
			NTimerManager.Instance.StopTimer(this, TimerHideStep, null);
			EndAnimation();
			this.Bounds = RequestedBounds;
			SetOpacity(Flags[FadeMask] && ContainsMouse() ? 255 : Opacity);
			Invalidate();
			NTimerManager.Instance.StartTimer(this, DisplayDuration, TimerAutostartStep, null);
		}
	}

	internal partial class PopupNotifyLayout
	{
		internal NCaptionElement Caption
		{
			get { return CaptionElement; }
		}

		internal NUIItem m_ContentElement
		{
			get { return ContentItem; }
		}
	}
}
