using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The palette colours of the expanders: their back colour, and the body and header gradient
	/// that the gradient renderer paints, each starting at the Windows colour of its part.
	/// </summary>
	public partial class NPaletteColorTable
	{
		internal NColorInfo BackColor = new NColorInfo(SystemColors.Window);
		// The expander body and the light end of its header gradient.
		internal NColorInfo lIIIl1llI = new NColorInfo(SystemColors.Window);
		// The dark end of the header gradient.
		internal NColorInfo lIllll11l = new NColorInfo(SystemColors.ControlDark);
	}
}
