using System.Windows.Forms.Design;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Design-time support of NTabControl.
	/// </summary>
	public class NTabControlDesigner : ParentControlDesigner
	{
	}
}
