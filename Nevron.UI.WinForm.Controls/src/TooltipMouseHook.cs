using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The states of a tooltip's delay timer: nothing pending, showing or hiding.
	/// </summary>
	internal enum TooltipState
	{
		None,
		Show,
		Hide
	}

	/// <summary>
	/// Watches the mouse while a tooltip is shown: when it leaves the tooltip's control the tooltip
	/// is removed after its short delay, when a mouse button is pressed at once. Without a system
	/// mouse hook here, the pointer is polled.
	/// </summary>
	internal class TooltipMouseHook
	{
		internal TooltipMouseHook(TooltipControl tooltip)
		{
			Tooltip = tooltip;
			m_Timer = new Timer();
			m_Timer.Interval = 50;
			m_Timer.Tick += new EventHandler(OnTick);
		}

		internal void MouseHook()
		{
			m_Timer.Start();
		}

		internal void MouseUnhook()
		{
			m_Timer.Stop();
		}

		private void OnTick(object sender, EventArgs e)
		{
			TooltipControl tooltip = Tooltip;
			if (tooltip == null)
			{
				m_Timer.Stop();
				return;
			}
			if (Control.MouseButtons != MouseButtons.None)
				tooltip.RemoveTooltip();
			else if (!tooltip.IsPointerInsideTarget())
			{
				m_Timer.Stop();
				tooltip.RemoveTooltip(true);
			}
		}

		internal TooltipControl Tooltip;
		internal Timer m_Timer;
	}
}
