using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A window whose frame (caption, caption buttons, borders, system menu) is painted and handled
	/// by a FormFrameController: what the controller asks of it.
	/// </summary>
	public interface INFrameControl
	{
		Point ClientMouse { get; }
		bool CloseButton { get; }
		NFrameCaptionButtonCollection CustomButtons { get; }
		bool HelpButton { get; set; }
		bool IsTopLevel { get; }
		bool MaximizeBox { get; set; }
		bool MinimizeBox { get; set; }
		Size MinimumSize { get; set; }
		bool Movable { get; }
		bool Sizable { get; set; }
		NCommand[] SysMenuCommands { get; }
		bool SystemMenu { get; set; }
		bool ToolWindow { get; set; }

		void InvalidateFrame();
		void OnCaptionButtonClicked(NFrameCaptionButton button);
		void OnSysMenuCommand(CommandEventArgs e);
	}
}
