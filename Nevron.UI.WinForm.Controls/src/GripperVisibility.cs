namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Defines the visibility of a gripper.
	/// </summary>
	public enum GripperVisibility
	{
		/// <summary>
		/// The visibility is determined automatically.
		/// </summary>
		Automatic = 0,
		/// <summary>
		/// The gripper is shown.
		/// </summary>
		Show = 1,
		/// <summary>
		/// The gripper is hidden.
		/// </summary>
		Hide = 2
	}
}
