using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The renderer a dock (NDockBase) paints with: the parent background of NControlRenderer in
	/// the dock's palette.
	/// </summary>
	public class NToolbarDockRenderer : NControlRenderer
	{
		public NToolbarDockRenderer(Control parent) : base(parent)
		{
		}
	}
}
