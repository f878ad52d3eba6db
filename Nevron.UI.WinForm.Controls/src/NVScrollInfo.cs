using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Encapsulates all the information for a single NScrollBar
	/// </summary>
	public class NVScrollInfo : NScrollInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public NVScrollInfo()
		{
			// Only the orientation differs from the base scroll info.
			m_Orientation = Orientation.Vertical;
		}
	}
}
