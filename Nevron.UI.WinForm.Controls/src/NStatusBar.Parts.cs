using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NStatusBar
	{
		/// <summary>
		/// Lets the owner draw an owner-drawn panel (the DrawItem event).
		/// </summary>
		internal void RaiseDrawItem(StatusBarDrawItemEventArgs e)
		{
			this.OnDrawItem(e);
		}

		/// <summary>
		/// Gives the Spring panels the width the other panels leave (less the gaps and the grip),
		/// shared between them and not below their MinWidth, as Windows' StatusBar does in its
		/// layout; Mono's keeps a panel list of its own, so it never sizes these panels.
		/// </summary>
		internal void LayoutSpringPanels()
		{
			int springs = 0;
			int width = ClientSize.Width - (IsGripperVisible() ? 16 : 1);
			foreach (NStatusBarPanel panel in m_arrPanels)
			{
				if (!panel.m_bVisible)
					continue;
				if (panel.AutoSize == StatusBarPanelAutoSize.Spring)
					springs++;
				else
					width -= panel.Width + 1;
			}
			if (springs == 0)
				return;
			foreach (NStatusBarPanel panel in m_arrPanels)
			{
				int share = Math.Max(panel.MinWidth, width / springs - 1);
				if (panel.m_bVisible && panel.AutoSize == StatusBarPanelAutoSize.Spring && panel.Width != share)
					panel.Width = share;
			}
		}
	}
}
