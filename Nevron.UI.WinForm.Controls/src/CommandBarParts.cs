using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class CommandLayout2
	{
		// The command's rectangle goes by several names in the library; all are its bounds.
		internal ref Rectangle m_Rect
		{
			get
			{
				return ref m_Bounds;
			}
		}
		internal ref Rectangle m_rcRect
		{
			get
			{
				return ref m_Bounds;
			}
		}
		internal ref Rectangle m_fullRectangle
		{
			get
			{
				return ref m_Bounds;
			}
		}
		internal ref Rectangle l11lllIl1l
		{
			get
			{
				return ref m_Bounds;
			}
		}
		internal ref Rectangle m_rCommandRect
		{
			get
			{
				return ref m_Bounds;
			}
		}
		internal ref bool m_bHidden
		{
			get
			{
				return ref m_Hidden;
			}
		}

		/// <summary>
		/// Whether the command takes part in the layout (a hosted control that does not fit may be
		/// left out).
		/// </summary>
		internal bool IsAvailable
		{
			get
			{
				return m_Active && !m_Hidden;
			}
		}
		internal bool IsEnabled
		{
			get
			{
				return m_Command.isEnabled;
			}
		}
		internal bool HasCapture
		{
			get
			{
				return m_Capture;
			}
		}
		internal ref bool m_Actual
		{
			get
			{
				return ref m_Active;
			}
		}

		internal Size m_ContentSize;
		internal bool m_Clipped;
		/// <summary>
		/// Set on a command made as the stand-in of another (l1II1lIIl of its properties).
		/// </summary>
		internal bool l11lllI1II;
	}

	public partial class NCommandBarsManager
	{
		/// <summary>
		/// Whether the bars are being customized: toolbars accept dropped commands, menus open
		/// without a loop, and presses select commands.
		/// </summary>
		internal static bool lIIII11Il
		{
			get
			{
				return isCustomizing;
			}
		}
		internal static bool m_AllowDragDrop
		{
			get
			{
				return isCustomizing;
			}
		}
		internal static bool CustomizationEnabled
		{
			get
			{
				return isCustomizing;
			}
		}

		/// <summary>
		/// Set while a designer (not an application) runs the bars; hosted controls then get
		/// their mouse input as designer selection.
		/// </summary>
		internal static bool s_bWinFormsAssembly;

		internal NCommandManager m_Ribbon
		{
			get
			{
				return CommandRegistry;
			}
		}
		internal NCommandManager m_SnapShots
		{
			get
			{
				return CommandRegistry;
			}
		}
		internal NDockingToolbarCollection m_arrToolbars
		{
			get
			{
				return DockingToolbars;
			}
		}
		internal NDockingToolbarCollection m_Toolbars
		{
			get
			{
				return DockingToolbars;
			}
		}
		internal ArrayList m_ToolbarDocks
		{
			get
			{
				return DockPanels;
			}
		}
		internal ScrollableControl m_Panel
		{
			get
			{
				return HostControl;
			}
		}
		internal ScrollableControl DockContainer
		{
			get
			{
				return HostControl;
			}
		}

		/// <summary>
		/// Gets the manager's image list, which commands without their own take.
		/// </summary>
		internal ImageList AssignedImageList
		{
			get
			{
				return ImageListValue;
			}
		}

		/// <summary>
		/// Lays the docks out again.
		/// </summary>
		internal void UpdateLayout()
		{
			LayoutDocks();
		}

		/// <summary>
		/// Ends the capture of the host's input while customizing: open menus close, the
		/// selection goes, and the message filter comes off; with endCustomizing the
		/// customization ends too.
		/// </summary>
		internal void EndCommandCapture(bool endCustomizing)
		{
			ClearDroppedCommands(true);
			MessageHook.RemoveFilter();
			MessageHook.UnhookAll();
			if(!endCustomizing)
				return;

			isCustomizing = false;
			IsEditing = false;
			foreach(NDockingToolbar toolbar in DockingToolbars)
				toolbar.AllowDrop = false;
		}
	}

	public partial class NCommandProperties
	{
		/// <summary>
		/// Gets or sets the command's image list without marking it as its own (an inherited
		/// list).
		/// </summary>
		internal ImageList AssignedImageList
		{
			get
			{
				return m_ImageList;
			}
			set
			{
				m_ImageList = value;
			}
		}
		internal int Id
		{
			get
			{
				return m_ID;
			}
		}

		// Further names of the properties' flags.
		internal ref bool m_CanSelect
		{
			get
			{
				return ref m_Selectable;
			}
		}
		internal ref bool m_bBeginGroup
		{
			get
			{
				return ref m_BeginGroup;
			}
		}
		internal ref bool m_bBeginSection
		{
			get
			{
				return ref m_BeginGroup;
			}
		}
		internal ref bool m_bExitLoopOnClick
		{
			get
			{
				return ref m_CloseMenuOnClick;
			}
		}
		internal ref bool lIl1II11I
		{
			get
			{
				return ref m_CloseMenuOnClick;
			}
		}
		internal ref bool m_HasOwnImageList
		{
			get
			{
				return ref m_ImageListAssigned;
			}
		}
		internal ref bool m_bLocalImageList
		{
			get
			{
				return ref m_ImageListAssigned;
			}
		}
		internal ref bool m_Customizable
		{
			get
			{
				return ref m_Designable;
			}
		}
		internal ref ShowArrowStyle m_EmptyArrowVisibility
		{
			get
			{
				return ref m_ShowArrowStyle;
			}
		}
		/// <summary>
		/// The command a pendant copy stands for (its QueryUIState state is the source's).
		/// </summary>
		internal ref object m_ReferencedCommand
		{
			get
			{
				return ref m_Tag;
			}
		}

		/// <summary>
		/// Identifies the built-in commands of a control's own context menu.
		/// </summary>
		internal int m_iInternalID;
		/// <summary>
		/// The object (command) a copy of a hosted-control command was made from.
		/// </summary>
		internal object l1II1lIIl;
		/// <summary>
		/// Whether the command is selected while the bars are customized (drawn with a frame).
		/// </summary>
		internal bool m_bSelected;
		internal bool m_AllowHover = true;
		internal bool m_bIconColumn = true;
		/// <summary>
		/// Whether the command answers to the mnemonic of its text.
		/// </summary>
		internal bool l111IIIll = true;
	}

	public partial class NCommandManager
	{
		/// <summary>
		/// The contexts of a range (by its index among the ranges), only the top-level ones when
		/// topLevelOnly is set. A range holds all contexts of the manager.
		/// </summary>
		internal ArrayList GetContextsByRangeID(int id, bool topLevelOnly)
		{
			ArrayList list = new ArrayList();
			if(id < 0 || id >= m_arrRanges.Count)
				return list;
			AddContexts(m_arrContexts, list, topLevelOnly);
			return list;
		}

		private static void AddContexts(NCommandContextCollection contexts, ArrayList list, bool topLevelOnly)
		{
			foreach(NCommandContext context in contexts)
			{
				list.Add(context);
				if(!topLevelOnly && context.m_arrContexts != null)
					AddContexts(context.m_arrContexts, list, false);
			}
		}
	}

	public partial class NToolbar
	{
		/// <summary>
		/// The edge the toolbar is docked at by its manager (None: not docked, or floating).
		/// </summary>
		internal DockStyle m_DockStyle;
	}

	public partial class NCommandCollection
	{
		/// <summary>
		/// The command whose sub-commands these are.
		/// </summary>
		internal NCommand l1lIIllII
		{
			get
			{
				return ParentCommand;
			}
		}

		/// <summary>
		/// Puts every command back in the default state once their menu has closed.
		/// </summary>
		internal void lII1lIII1()
		{
			foreach(NCommand comm in this)
			{
				comm.m_State.m_State = CommandState.Default;
				comm.m_State.m_Capture = false;
			}
		}
	}

	public partial class NMenuOptions
	{
		public NMenuOptions()
		{
			leftColumn = true;
			imageSpaceReserved = true;
			shadowVisible = true;
			m_Alignment = MenuAlignment.Automatic;
			imageDimensions = new Size(16, 16);
			commandDimensions = new Size(20, 20);
			backgroundInfo = new NDrawImageInfo();
		}

		/// <summary>
		/// Whether the menu keeps a column for images on its left.
		/// </summary>
		internal bool ShowImageColumn
		{
			get
			{
				return imageSpaceReserved && leftColumn;
			}
		}
		/// <summary>
		/// Whether the image column is doubled (an image beside the check mark).
		/// </summary>
		internal bool DoubleImageColumn
		{
			get
			{
				return showImageAndCheck;
			}
		}
		internal Size l1I1l11l
		{
			get
			{
				return imageDimensions;
			}
		}
		internal bool lIl11llI1l
		{
			get
			{
				return tooltipsShown;
			}
		}
	}

	public partial class NContextMenu2
	{
		/// <summary>
		/// The commands of the menu.
		/// </summary>
		internal NCommandCollection childCommands
		{
			get
			{
				return CommandItems;
			}
		}

		/// <summary>
		/// Set while a sub-menu of the context menu is open.
		/// </summary>
		internal bool m_bOpenChild;
	}
}
