using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// BackgroundType indicates the type of background used in the CommandBarsDocumentManager.
	/// </summary>
	public enum BackgroundType
	{
		/// <summary>
		/// Represents a solid color background.
		/// </summary>
		SolidColor,
		/// <summary>
		/// Represents a control (desktop) specific background.
		/// </summary>
		ControlSpecific,
		/// <summary>
		/// Represents a transparent background.
		/// </summary>
		Transparent
	}
}
