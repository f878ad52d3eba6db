using System.Windows.Forms.Design;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Design-time support of the container controls (decorators).
	/// </summary>
	public class NParentControlDesigner : ParentControlDesigner
	{
	}
}
