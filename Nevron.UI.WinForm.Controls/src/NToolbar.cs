/*
 * A toolbar command bar that sizes itself from its command layout and runs a message loop while a
 * menu is open or keys navigate it. InitDefault sets the defaults and creates the MessageLoopHook.
 * EnterLoop installs the hooks and starts the loop, and ExitLoop clears dropped-down and hovered
 * commands and ends it; LoopActive keeps both from acting twice. Resizes pass through
 * UpdateAfterResize. Depending on ShouldUpdateOnResize and the current layout, it arranges
 * commands before or after SetSize, which rebuilds the size from the layout's preferred size
 * capped by MaxSize. Mouse presses, Alt mnemonics and command clicks decide when the loop starts
 * or ends.
 */
using Nevron.Dom;
using Nevron.Utility;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
namespace Nevron.UI.WinForm.Controls {
	[ToolboxBitmap(typeof(NToolbar), "Resources.ToolboxBitmaps.NToolbar.bmp"), LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxItem(true), Designer(typeof(NToolbarDesigner))]
	public partial class NToolbar : NCommandParent, INHookProvider {
		[NonSerialized()]
		internal MessageLoopHook MessageHook;
		/// <summary>
		/// True between EnterLoop and ExitLoop, and exposed read-only as LoopEntered.
		/// </summary>
		internal bool LoopActive;
		/// <summary>
		/// Selects the wrapping layouts in ApplyDockLayout and makes ShouldUpdateOnResize return
		/// true.
		/// </summary>
		internal bool WrapCommands;
		internal bool AutoSizeEnabled;
		/// <summary>
		/// Caps the size computed by SetSize; when AutoSize is off, the toolbar is given this size.
		/// </summary>
		internal Size MaxSize;
		public NToolbar () {
		}
		public override string ToString () {
			// An empty Text yields a fixed display name instead of an empty string.
			if ( Text.Length == 0 ) {
				return "Nevron Toolbar";
			}
			else {
				return Text;
			}
		}
		protected override void InitDefault () {
			base.InitDefault();
			BackgroundMode = BackgroundType.SolidColor;
			BorderEnabled = false;
			WrapCommands = false;
			AutoSizeEnabled = true;
			MessageHook = new MessageLoopHook(this);
			LoopActive = false;
			DefaultStyle = CommandStyle.Image;
		}
		protected override void Dispose (bool disposing) {
			// A running loop is ended before base disposal so the loop and its hooks do not
			// outlive the control.
			if ( disposing && LoopActive ) {
				ExitLoop();
			}
			base.Dispose(disposing);
		}
		protected override void OnResize (EventArgs e) {
			base.OnResize(e);
			UpdateAfterResize();
		}
		protected internal override Rectangle GetArrowRect (NCommand comm) {
			// The arrow is the rightmost m_iArrowWidth strip of the command's bounds. For example,
			// bounds x=10, width 40 and an arrow width of 12 give x=38, width 12, with the same
			// top and height.
			Rectangle rect = comm.m_State.l11lllIl1l;
			int width = m_iArrowWidth;
			int x = rect.Right - width;
			int y = rect.Top;
			return new Rectangle(x, y, width, rect.Height);
		}
		protected override NCommandRenderer CreateRendererCore () {
			return new NToolbarRenderer(this);
		}
		internal override void InitializeControls () {
			KeyboardTool = new NToolbarLayout(this);
		}
		protected virtual bool CanHavePendant () {
			return true;
		}
		protected internal override Size GetMinSize () {
			Size size = MinimumCommandSize;
			if ( ShowCaption ) {
				size.Height += ContentHeight;
				// With a caption, the height grows by the caption height and the width is fixed at
				// twice that height plus 2, so a caption of 18 gives a width of 38.
				size.Width = 2 * ContentHeight + 2;
			}
			return size;
		}
		protected internal override void SetSize () {
			if ( !ShouldUpdateOnResize() ) {
				return;
			}
			// The cross axis gets 6 extra pixels, and the main axis gets 4 plus the gripper width.
			// For example, a preferred size of 200x22, MaxSize 300x100 and a gripper of 8 give
			// 212x28 in a horizontal single row.
			int captionWidth = 6;
			Size size = m_Layout.GetPrefferedSize();
			size.Width = Math.Min(MaxSize.Width, size.Width);
			size.Height = Math.Min(MaxSize.Height, size.Height);
			int borders = 4;
			if ( ShowGripper ) {
				borders += ContentWidth;
			}
			switch ( CurrentLayout ) {
				case CommandLayout.HorizontalSingleRow:
					// In single-row and single-column layouts with autosizing off, the current
					// size is left untouched.
					if ( !AutoSizeEnabled ) return;
					size.Width += borders;
					size.Height += captionWidth;
					break;
				case CommandLayout.HorizontalWrapping:
					size.Height += captionWidth;
					if ( AutoSizeEnabled ) {
						size.Width += borders;
					}
					else {
						// When wrapping without autosizing, the width is pinned to MaxSize.Width
						// and only the height follows the layout.
						size.Width = MaxSize.Width;
					}
					break;
				case CommandLayout.VerticalSingleColumn:
					if ( !AutoSizeEnabled ) return;
					size.Width += captionWidth;
					size.Height += borders;
					break;
				case CommandLayout.VerticalWrapping:
					size.Width += captionWidth;
					if ( AutoSizeEnabled ) {
						// Vertical wrapping with autosizing adds 6 to the height, plus the gripper
						// width when the gripper is shown.
						size.Height += captionWidth;
						if ( ShowGripper ) {
							size.Height += ContentWidth;
						}
					}
					else {
						size.Height = MaxSize.Height;
					}
					break;
				case CommandLayout.VerticalMaxWidth:
					if ( !AutoSizeEnabled ) return;
					size.Width += captionWidth;
					size.Height += captionWidth;
					if ( ShowGripper ) {
						size.Height += ContentWidth;
					}
					break;
			}
			base.Size = size;
		}
		protected override void SetDropped (NCommand comm) {
			// A native menu is used only while lIIII11Il is false. If another command is already
			// dropped down, its menu is closed and repainted, the new menu is shown without a
			// native window, and the loop is not entered again.
			bool createNativeMenu = NCommandBarsManager.lIIII11Il == false;
			NCommand drop = CommandItems[CommandState.DroppedDown];
			if ( drop != null ) {
				createNativeMenu = false;
				drop.m_State.m_State = CommandState.Default;
				drop.CloseMenu();
				MouseTool.l1l11I1III = false;
				Invalidate(drop.m_State.l11lllIl1l, true);
			}
			comm.m_State.m_State = CommandState.DroppedDown;
			Invalidate(comm.m_State.l11lllIl1l, true);
			// Update paints the invalidated rectangles right away, so the dropped-down state is
			// visible before ShowMenu runs.
			Update();
			if ( createNativeMenu ) {
				// The working area of the screen holding the toolbar is stored on NMenuWindow
				// before the native menu is shown.
				NMenuWindow.ScreenWorkingArea = Screen.GetWorkingArea(this);
			}
			comm.ShowMenu(createNativeMenu);
			if ( createNativeMenu ) {
				EnterLoop();
			}
		}
		protected internal override void ClearDropped (NCommand comm) {
			base.ClearDropped(comm);
			if ( LoopActive ) {
				// The loop ends here only when l1lIll111I is false. EnterLoop sets it to true and
				// ExitLoop clears it, so while it is set, closing a menu keeps the loop running.
				if ( !l1lIll111I ) {
					ExitLoop();
				}
			}
		}
		protected override void OnMouseDown (MouseEventArgs e) {
			// The press is ignored entirely when MouseTool.lIllIII1l() is false.
			if ( !MouseTool.lIllIII1l() ) {
				return;
			}
			Point pt = new Point(e.X, e.Y);
			// In this mode the drag-drop handler gets the press first; if it does not consume the
			// press, a move begins.
			if ( MouseTool.lIllII1II() ) {
				bool result = DragDropHandler.OnMouseDown(e);
				if ( result ) return;
				if ( DesignMode ) {
					DragDropHandler.l1IlIIlII(this);
				}
				BeginMove(pt);
				base.OnMouseDown(e);
				return;
			}
			// Any button other than the left one ends the loop.
			if ( e.Button != MouseButtons.Left ) {
				ExitLoop();
				base.OnMouseDown(e);
				return;
			}
			NCommand comm = MouseTool.OnMouseDown(e);
			if ( comm != null ) {
				// A command the press dropped down while the loop runs keeps its menu open.
				if ( comm.m_State.m_State == CommandState.DroppedDown ) return;
				// A press on any other command ends the loop.
				ExitLoop();
				base.OnMouseDown(e);
			}
			else {
				// A press that hits no command ends a running loop and starts a move.
				if ( LoopActive ) {
					ExitLoop();
				}
				BeginMove(pt);
				base.OnMouseDown(e);
			}
		}
		protected override bool ProcessMnemonic (char charCode) {
			// ModifierKeys must equal Alt exactly, so Alt with Shift or Ctrl does not trigger a
			// mnemonic.
			if ( ModifierKeys != Keys.Alt ) {
				return false;
			}
			foreach ( NCommand comm in CommandItems ) {
				// Only visible commands with l111IIIll set and a style other than Image qualify,
				// and the first match in CommandItems wins.
				if ( comm.m_State.Visible &&
					comm.m_Properties.l111IIIll &&
					comm.m_State.m_CurrStyle != CommandStyle.Image &&
					IsMnemonic(charCode, comm.m_Properties.m_sText) ) {
					// Mnemonics on drop-down commands open their menu, and on other commands they
					// act like a click. A menu opens as Enter does in the keys' mode after Alt alone:
					// the command is selected, the loop runs the posted Enter first, and the menu
					// opens on its first command.
					if ( comm.IsDropDownAt(Point.Empty, false) ) {
						KeyboardTool.SelectCommand(comm);
						BeginInvoke(new MethodInvoker(delegate { KeyboardTool.ProcessKey(Keys.Return); }));
						EnterLoop();
						return true;
					}
					else {
						comm.PerformClick();
						return true;
					}
				}
			}
			return false;
		}
		protected internal override void OnCommandClick (CommandEventArgs args) {
			if ( IsDisposing ) return;
			// Clicks on commands with lIl1II11I set end the loop before the base class handles the
			// click.
			if ( args.l1ll1Il1ll.m_Properties.lIl1II11I ) {
				ExitLoop();
			}
			base.OnCommandClick(args);
		}
		[NObfuscatorVisible(false)]
		protected override bool ShouldSerializeBackgroundType () {
			// The background type is persisted only when it differs from the SolidColor set in
			// InitDefault.
			return BackgroundMode != BackgroundType.SolidColor;
		}
		[Browsable(false)]
		public MessageHookManager Hook {
			get {
				return MessageHook;
			}
		}
		public void EnterLoop () {
			// While lIIII11Il is set or a loop is already active, nothing happens.
			if ( NCommandBarsManager.lIIII11Il ) return;
			if ( LoopActive == true ) return;
			LoopActive = true;
			l1lIll111I = true;
			// In design mode the mouse and window-procedure hooks are installed without running a
			// message loop; at run time the window-procedure hook is installed and a message loop
			// begins.
			if ( DesignMode ) {
				MessageHook.MouseHook();
				MessageHook.WndProcHook();
				return;
			}
			MessageHook.WndProcHook();
			MessageHook.BeginMessageLoop();
		}
		public void ExitLoop () {
			if ( IsDisposing ) return;
			if ( LoopActive == false ) return;
			// With a manager present and lIIII11Il set, the drag-drop handler does the cleanup
			// instead of resetting command states.
			if ( CommandBarsManager != null && NCommandBarsManager.lIIII11Il ) {
				DragDropHandler.l1lll1lI1();
			} 
			else {
				NCommand comm = CommandItems[CommandState.DroppedDown];
				if ( comm != null ) {
					ClearDropped(comm);
				}
				comm = CommandItems[CommandState.Hovered];
				if ( comm != null ) {
					ClearHovered(comm);
				}
			}
			// Both flags are cleared before EndMessageLoop, so a later EnterLoop can start again.
			LoopActive = false;
			l1lIll111I = false;
			MessageHook.EndMessageLoop();
		}
		[Browsable(false)]
		public bool LoopEntered {
			get {
				return LoopActive;
			}
		}
		/// <summary>
		/// An empty hook that derived toolbars can override to start moving from the pressed point.
		/// </summary>
		protected internal virtual void BeginMove (Point pt) {
		}
		protected internal virtual Size GetPrefferedSize (Size newSize) {
			CommandItems.GetCommands(CommandKind.Arrangeable, false);
			// Wrapping layouts are first arranged within the proposed extent, then padded. For
			// example, horizontal wrapping with a proposed width of 300, a layout of 250x50 and no
			// gripper gives a width of max(254, 300)=300 and a height of 55.
			switch ( CurrentLayout ) {
				case CommandLayout.HorizontalWrapping:
					m_Layout.ArrangeHorizontalWrapping(newSize.Width);
					break;
				case CommandLayout.VerticalWrapping:
					m_Layout.ArrangeVerticalWrapping(newSize.Height);
					break;
			}
			Size size = m_Layout.GetPrefferedSize();
			switch ( CurrentLayout ) {
				case CommandLayout.HorizontalWrapping:
					int borders = ShowGripper ? ContentWidth : 2;
					size.Width += borders + 2;
					size.Width = Math.Max(size.Width, newSize.Width);
					size.Height += 5;
					break;
				case CommandLayout.VerticalWrapping:
					int captionWidth = ShowGripper ? ContentWidth : 2;
					size.Height += captionWidth + 2;
					size.Height = Math.Max(size.Height, newSize.Height);
					size.Width += 5;
					break;
			}
			return size;
		}
		protected internal virtual bool ShouldUpdateOnResize () {
			// Resizing is skipped while SuspendCount is nonzero; otherwise it happens when
			// commands wrap or autosizing is on.
			if ( SuspendCount != 0 ) return false;
			if ( WrapCommands ) {
				return true;
			}
			if ( AutoSizeEnabled ) {
				return true;
			}
			return false;
		}
		protected internal virtual void UpdateAfterResize () {
			if ( !ShouldUpdateOnResize() ) {
				// Without a size update, the commands are still rearranged within the current
				// size.
				m_Layout.Arrange();
				return;
			}
			switch ( CurrentLayout ) {
				// In wrapping layouts the arrangement comes first and the size follows it; other
				// layouts are sized first and then arranged into the new size.
				case CommandLayout.HorizontalWrapping:
				case CommandLayout.VerticalWrapping:
					m_Layout.Arrange();
					SetSize();
					break;
				default:
					SetSize();
					m_Layout.Arrange();
					break;
			}
		}
		internal void ApplyDockLayout () {
			// None, Top and Bottom give horizontal layouts, and Left and Right give vertical ones.
			// Fill keeps the default HorizontalSingleRow.
			CommandLayout layout = CommandLayout.HorizontalSingleRow;
			switch ( Dock ) {
				case DockStyle.None:
				case DockStyle.Top:
				case DockStyle.Bottom:
					layout = WrapCommands ? CommandLayout.HorizontalWrapping : CommandLayout.HorizontalSingleRow;
					break;
				case DockStyle.Left:
				case DockStyle.Right:
					layout = WrapCommands ? CommandLayout.VerticalWrapping : CommandLayout.VerticalSingleColumn;
					break;
			}
			SetLayout(layout, true);
		}
		public override NCommandParent TopLevelParent {
			get {
			    return this;
			}
		}
		/// <summary>
		/// Gets or sets a value whether the NToolbar will perform autosizing.
		/// </summary>
		[Category("Nevron.Toolbar")]
		[DefaultValue(true)]
		[Description("Gets or sets a value whether the NToolbar will perform autosizing.")]
		public virtual bool AutoSize {
			get {
				return AutoSizeEnabled;
			}
			set {
				if ( AutoSizeEnabled == value ) return;
				AutoSizeEnabled = value;
				// Turning autosizing on recomputes the size, and turning it off snaps the toolbar
				// to MaxSize.
				if ( value ) {
					SetSize();
				}
				else {
					base.Size = this.MaxSize;
				}
			}
		}
		/// <summary>
		/// Gets or sets the height of the caption.
		/// </summary>
		[Category("Nevron.CommandParent")]
		[Description("Gets or sets the height of the caption.")]
		public virtual int CaptionHeight {
			get {
				return ContentHeight;
			}
			set {
				if ( ContentHeight == value ) {
					return;
				}
				// Valid heights run from the system tool-window caption height up to 50. An
				// unchanged value returns before these checks.
				if ( value < SystemInformation.ToolWindowCaptionHeight ) {
					throw new ArgumentException("Caption height may not be smaller than the sytem tool window caption height!");
				}
				if ( value > 50 ) {
					throw new ArgumentException("Caption height may not be higher than 50 pixels!");
				}
				ContentHeight = value;
				// Commands are re-laid only when the caption is shown, since the height matters
				// only then.
				if ( ShowCaption ) {
					UpdateCommands(true, true);
				}
			}
		}
		[NObfuscatorVisible(false)]
		bool ShouldSerializeCaptionHeight () {
			// Persisted only when the height differs from the system tool-window caption height.
			return ContentHeight != SystemInformation.ToolWindowCaptionHeight;
		}
		/// <summary>
		/// Gets or sets a value whether the NCommandParent will display a gripper.
		/// </summary>
		[Category("Nevron.CommandParent")]
		[Description("Gets or sets a value whether the NCommandParent will display a gripper.")]
		[DefaultValue(true)]
		public virtual bool HasGripper {
			get {
				return ShowGripper;
			}
			set {
				if ( ShowGripper == value ) {
					return;
				}
				ShowGripper = value;
				// Every change of the gripper re-lays the commands, because the gripper changes
				// the space they have.
				UpdateCommands(true, true);
			}
		}
	}
}
