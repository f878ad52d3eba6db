namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The visual-styles part, state and property identifiers the controls draw with.
	/// </summary>
	public sealed class BuildInIDs
	{
		private BuildInIDs() {}

		// Button class: the group box part and its states
		public const int BP_GROUPBOX = 4;
		public const int GBS_NORMAL = 1;
		public const int GBS_DISABLED = 2;

		// Colour property: the text colour
		public const int TMT_TEXTCOLOR = 3803;
	}
}
