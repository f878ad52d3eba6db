using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NTabControl
	{
		/// <summary>
		/// The rectangle the frame around the pages is drawn on.
		/// </summary>
		internal Rectangle GetParentBorderRect()
		{
			return GetContentRectangle();
		}
	}
}
