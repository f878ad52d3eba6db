using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// ExpanderState defines the state of the control.
	/// </summary>
	public enum ExpanderState
	{
		/// <summary>
		/// Indicates that the control is Expanded.
		/// </summary>
		Expanded,
		/// <summary>
		/// Indicates that the control is Collapsed.
		/// </summary>
		Collapsed
	}
}
