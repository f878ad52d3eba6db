using System;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Design-time base of the value editors: a UITypeEditor whose drop-down controls paint with
	/// the palette of the edited instance.
	/// </summary>
	internal class ValueEditorBase : UITypeEditor
	{
		/// <summary>
		/// Hands the palette of instance, when it has one, to control.
		/// </summary>
		protected void ApplyPalette(object instance, Control control)
		{
			INPaletteProvider provider = instance as INPaletteProvider;
			if (provider != null && provider.Palette != null)
				NUIManager.ApplyPalette(control, provider.Palette);
		}
	}
}
