using System.Drawing.Design;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Design-time editor of image indexes.
	/// </summary>
	public class NImageIndexEditor : UITypeEditor
	{
	}
}
