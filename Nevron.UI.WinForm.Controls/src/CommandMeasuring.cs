using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Sizes of the parts of a command as the renderers place them: the image (when the style
	/// shows one and there is one), the text, the drop-down arrow.
	/// </summary>
	internal static class CommandMeasure
	{
		internal static Size MeasureText(MeasureCommandEventArgs args, NCommandParent parent, string text)
		{
			if(text == null || text.Length == 0)
				return Size.Empty;
			TextFormatFlags flags = TextFormatFlags.SingleLine | TextFormatFlags.NoPadding;
			return TextRenderer.MeasureText(args.m_Graphics, text, parent.Font, new Size(int.MaxValue, int.MaxValue), flags);
		}

		internal static bool ShowsImage(NCommand comm)
		{
			return comm.m_State.m_CurrStyle != CommandStyle.Text && comm.GetImage() != null;
		}

		/// <summary>
		/// A command with sub-commands shows its drop-down arrow, except in a menu bar, whose
		/// commands open their menus wherever they are pressed.
		/// </summary>
		internal static bool ShowsArrow(NCommand comm)
		{
			return comm.HasDropArrow() && !(comm.m_Parent is NMenuBar);
		}

		internal static bool ShowsText(NCommand comm)
		{
			return comm.m_State.m_CurrStyle != CommandStyle.Image || comm.GetImage() == null;
		}
	}

	public partial class NToolbar
	{
		/// <summary>
		/// A toolbar may grow as large as the screen unless its dock or the user limit it.
		/// </summary>
		protected override void PreInit()
		{
			base.PreInit();
			MaxSize = SystemInformation.VirtualScreen.Size;
		}

		/// <summary>
		/// A toolbar command: 3 pixels, the image, 3 pixels, the text, 3 pixels and the arrow
		/// along the bar (text runs down in vertical bars), at least the minimum command size.
		/// A command hosting a control measures as the control.
		/// </summary>
		protected internal override void MeasureCommand(MeasureCommandEventArgs args)
		{
			NCommand comm = args.m_Command;
			NControlHostCommand host = comm as NControlHostCommand;
			if(host != null && host.m_Control != null)
			{
				args.m_Size = host.m_Control.Size;
				return;
			}
			Size image = CommandMeasure.ShowsImage(comm) ? ImageSizeValue : Size.Empty;
			Size text = CommandMeasure.ShowsText(comm) ? CommandMeasure.MeasureText(args, this, comm.m_Properties.m_sText) : Size.Empty;
			int arrow = CommandMeasure.ShowsArrow(comm) ? m_iArrowWidth : 0;

			int along = 3 + (image.IsEmpty ? 0 : image.Width + 3) + text.Width + (text.IsEmpty ? 0 : 3) + arrow;
			int across = Math.Max(image.Height, text.Height) + 6;
			bool vertical = CurrentLayout == CommandLayout.VerticalSingleColumn || CurrentLayout == CommandLayout.VerticalWrapping;

			Size size = vertical ? new Size(across, along) : new Size(along, across);
			args.m_TextSize = text;
			args.m_ContentSize = new Size(image.Width + text.Width, Math.Max(image.Height, text.Height));
			args.m_Size = new Size(Math.Max(size.Width, MinimumCommandSize.Width), Math.Max(size.Height, MinimumCommandSize.Height));
		}
	}

	public partial class NMenuWindow
	{
		/// <summary>
		/// A menu command: the image column, 6 pixels, the text, room for the shortcut, the arrow
		/// column; as high as the image or text with 3 pixels above and below. A hosted control
		/// goes right of the text; without text, in a menu without an image column, it is the
		/// command.
		/// </summary>
		protected internal override void MeasureCommand(MeasureCommandEventArgs args)
		{
			NCommand comm = args.m_Command;
			Size text = CommandMeasure.MeasureText(args, this, comm.m_Properties.m_sText);
			int height = Math.Max(Math.Max(ImageSizeValue.Height, text.Height) + 6, MinimumCommandSize.Height);
			int column = Math.Max(ImageSizeValue.Width + 8, height);
			if(Options != null && Options.DoubleImageColumn)
				column *= 2;

			int width = column + 6 + text.Width + m_iArrowWidth + 4 + 8;
			NShortcut shortcut = comm.m_Properties.m_Shortcut;
			if(shortcut != null && !shortcut.IsEmpty())
				width += 24 + CommandMeasure.MeasureText(args, this, shortcut.ToString()).Width;

			NControlHostCommand host = comm as NControlHostCommand;
			if(host != null && host.m_Control != null)
			{
				width = text.IsEmpty && Options != null && !Options.ShowImageColumn ? host.m_Control.Width : width + host.m_Control.Width;
				height = Math.Max(height, host.m_Control.Height);
			}
			args.m_TextSize = text;
			args.m_ContentSize = new Size(text.Width, height);
			args.m_Size = new Size(width, height);
		}
	}
}
