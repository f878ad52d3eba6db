using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A tooltip: shows a title and a text at the mouse over a control, after a delay, until the
	/// mouse leaves it.
	/// </summary>
	public class NTooltip : IDisposable
	{
		public NTooltip()
		{
			TooltipWindow = new TooltipControl(this);
		}

		/// <summary>
		/// Shows title and text for control: the window appears at the mouse after the delay when
		/// the mouse is over control, and hides when it leaves.
		/// </summary>
		public void SetTooltip(Control control, string title, string text)
		{
			TooltipWindow.TitleItem.Text = title;
			TooltipWindow.BodyItem.Text = text;
			TooltipWindow.SetTooltip(control);
		}

		/// <summary>
		/// Shows the title and text set last for another control.
		/// </summary>
		public void SetTooltip(Control control)
		{
			TooltipWindow.SetTooltip(control);
		}

		/// <summary>
		/// The item showing the tooltip's text.
		/// </summary>
		public NUIItem Content
		{
			get { return TooltipWindow.BodyItem; }
		}

		public void RemoveTooltip()
		{
			TooltipWindow.RemoveTooltip();
		}

		/// <summary>
		/// Removes the tooltip, after the short hide delay when delay is set.
		/// </summary>
		public void RemoveTooltip(bool delay)
		{
			TooltipWindow.RemoveTooltip(delay);
		}

		public void Dispose()
		{
			TooltipWindow.Dispose();
		}

		internal TooltipControl TooltipWindow;
	}
}
