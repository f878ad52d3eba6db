using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NStatusBar
	{
		/// <summary>
		/// Lets the owner draw an owner-drawn panel (the DrawItem event).
		/// </summary>
		internal void RaiseDrawItem(StatusBarDrawItemEventArgs e)
		{
			this.OnDrawItem(e);
		}
	}
}
