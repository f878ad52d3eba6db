using System.Windows.Forms.Design;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Design-time support of the button-like controls.
	/// </summary>
	public class NButtonDesigner : ControlDesigner
	{
	}

	/// <summary>
	/// Design-time support of NLineControl.
	/// </summary>
	public class LineControlDesigner : ControlDesigner
	{
	}
}
