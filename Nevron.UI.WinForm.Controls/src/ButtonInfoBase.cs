using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The button info NButton creates for itself and the base of the check box and option button
	/// infos: an NButtonBaseInfo bound to its button, starting with the values the serialization
	/// checks take as defaults (focus rectangle shown, 4 pixels of padding, 16 by 16 images).
	/// </summary>
	public class ButtonInfoBase : NButtonBaseInfo
	{
		#region Constructor
		internal ButtonInfoBase(ButtonBase parent)
		{
			m_Parent = parent;
			m_State = InteractiveState.Default;
			FocusRectVisible = true;
			DefaultShowFocusRect = true;
			BorderPadding = 4;
			ImageDimensions = new Size(16, 16);
		}
		#endregion
	}
}
