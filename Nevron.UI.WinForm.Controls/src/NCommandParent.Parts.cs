using System;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public abstract partial class NCommandParent
	{
		/// <summary>
		/// Sets the defaults and creates the parts of the parent: renderer, commands, mouse,
		/// layout, drag-and-drop and keyboard tools. Runs from the constructor; derived parents
		/// change the defaults after calling it.
		/// </summary>
		protected virtual void InitDefault()
		{
			MinimumCommandSize = new Size(20, 20);
			ImageSizeValue = new Size(16, 16);
			DropArrowSize = new Size(5, 3);
			AvailableSize = SystemInformation.WorkingArea.Size;
			m_iArrowWidth = 11;
			ContentWidth = 7;
			ContentHeight = SystemInformation.ToolWindowCaptionHeight;
			DefaultRangeId = -1;

			ResetAllowed = true;
			ShowGripper = true;
			ShowCaption = false;
			TooltipsEnabled = true;
			DropDownDelayEnabled = true;
			BorderEnabled = false;
			BackgroundMode = BackgroundType.ControlSpecific;
			DefaultStyle = CommandStyle.Image;
			CurrentLayout = CommandLayout.HorizontalSingleRow;

			m_Renderer = CreateRendererCore();

			PreInit();
			CommandItems = CreateCommandsCore();
			// A parent without its own collection (a menu window) shows commands of another.
			OwnsCommands = CommandItems != null;
			if(CommandItems != null)
			{
				CommandItems.AfterInsert += new EventHandler(OnAfterInsertCommand);
				CommandItems.AfterRemove += new EventHandler(OnAfterRemoveCommand);
			}

			CreateMouseToolCore();
			CreateLayoutManager();
			CreateDragDropTool();
			CreateDragDropHandler();
			InitializeControls();
		}

		/// <summary>
		/// Set while the parent's menu loop runs: closing the open menu then leaves the loop
		/// running (another menu of the parent is about to open or is being switched to).
		/// </summary>
		internal bool l1lIll111I;
	}
}
