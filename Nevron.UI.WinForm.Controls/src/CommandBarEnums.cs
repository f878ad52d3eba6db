using System;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// What a command is, as a mask: Default holds the kinds a command parent measures and lays
	/// out itself.
	/// </summary>
	[Flags]
	public enum CommandKind
	{
		Normal = 1,
		ControlHost = 2,
		Caption = 4,
		Pendant = 8,
		Default = Normal | ControlHost,
		Arrangeable = Normal | ControlHost
	}

	/// <summary>
	/// When a command shows its drop-down arrow.
	/// </summary>
	public enum ShowArrowStyle
	{
		Default,
		Always,
		Never
	}

	/// <summary>
	/// Where a menu opens next to its command.
	/// </summary>
	public enum MenuAlignment
	{
		Automatic,
		Left,
		Right,
		Top,
		Bottom
	}

	/// <summary>
	/// How a menu appears.
	/// </summary>
	public enum MenuAnimation
	{
		None,
		Fade,
		Slide,
		Scroll,
		Unfold
	}

	/// <summary>
	/// How toolbars draw their background.
	/// </summary>
	public enum ToolbarMode
	{
		Default,
		BackgroundActivated
	}

	/// <summary>
	/// Which visual style the controls draw in.
	/// </summary>
	public enum VisualStyle
	{
		Default,
		System
	}
}
