/*
 * A ListBoxScrollController built for an NUIPanel, adding nothing of its own.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Nevron.UI.WinForm.Controls
{
	internal class PanelController : ListBoxScrollController
	{
		internal PanelController(NUIPanel panel)
			: base(panel)
		{
		}
	}
}
