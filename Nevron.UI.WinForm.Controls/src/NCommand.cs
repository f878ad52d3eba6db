/*
 * A toolbar or menu command component. It holds a property set, a live layout state and a tree of
 * child commands, and it routes user actions outward. Handlers are stored in the Component's
 * Events list under static keys. OnClick, OnPopup and OnQueryUIState pass one args object along a
 * chain: the command's own handler, then its context, the top-level parent and the manager, in the
 * order each method uses. Setting lIl1lllIl on the args ends the chain. ShowMenu moves the child
 * commands into a new menu window, and CloseMenu must detach them and dispose that window again.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NCommand class

	/// <summary>
	/// This is the most important class of the NCommand bars library.
	/// NCommand's are the buttons, which are displayed by the different containers.
	/// </summary>
	[Serializable]
	[DesignerAttribute(typeof(CommandDesigner))]
	[TypeConverter(typeof(CommandConverter))]
	[ToolboxItem(false), DefaultProperty("Text"),
	DesignTimeVisible(false)]
	public class NCommand : Component, 
		ICloneable, INRendererProvider, INPaletteProvider,
		INCommandCollection,
		INCommandBarsObject, INPropertyPageProvider, INSerializable
	{
		// Event Code Start
		private static readonly object ClickEvent = new object();
		private static readonly object SelectEvent = new object();
		private static readonly object DeselectEvent = new object();
		private static readonly object PopupEvent = new object();
		private static readonly object ClosePopupEvent = new object();
		private static readonly object MeasureEvent = new object();
		private static readonly object PaintEvent = new object();
		private static readonly object QueryUIStateEvent = new object();

		/// <summary>
		/// Fired when the NCommand is clicked(executed).
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand is clicked(executed).")]
		public event CommandEventHandler Click
		{
			// Adding and removing go through the EventHandlerList, so an event with no subscribers
			// takes no storage in the instance.
			add
			{
				Events.AddHandler(ClickEvent, value);
			}
			remove
			{
				Events.RemoveHandler(ClickEvent, value);
			}
		}
		/// <summary>
		/// Fired when the NCommand is hovered(selected).
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand is hovered(selected).")]
		public event CommandEventHandler Select
		{
			add
			{
				Events.AddHandler(SelectEvent, value);
			}
			remove
			{
				Events.RemoveHandler(SelectEvent, value);
			}
		}
		/// <summary>
		/// Fired when the NCommand is unhovered(deselected).
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand is unhovered(deselected).")]
		public event CommandEventHandler Deselect
		{
			add
			{
				Events.AddHandler(DeselectEvent, value);
			}
			remove
			{
				Events.RemoveHandler(DeselectEvent, value);
			}
		}
		/// <summary>
		/// Fired when the NCommand is about to show its child menu.
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand is about to show its child menu.")]
		public event CommandEventHandler Popup
		{
			add
			{
				Events.AddHandler(PopupEvent, value);

			}
			remove
			{
				Events.RemoveHandler(PopupEvent, value);
			}
		}
		/// <summary>
		/// Fired when the NCommand closes its child menu.
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand closes its child menu.")]
		public event CommandEventHandler ClosePopup
		{
			add
			{
				Events.AddHandler(ClosePopupEvent, value);
			}
			remove
			{
				Events.RemoveHandler(ClosePopupEvent, value);
			}
		}
		/// <summary>
		/// Fired when the NCommand needs measuring (works only if the "OwnMeasure" 
		/// flag is set to true).
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand needs measuring (works only if the \"OwnMeasure\" flag is set to true).")]
		public event MeasureCommandEventHandler Measure
		{
			add
			{
				Events.AddHandler(MeasureEvent, value);
			}
			remove
			{
				Events.RemoveHandler(MeasureEvent, value);
			}
		}
		/// <summary>
		/// Fired when the NCommand needs painting (works only if the "OwnPaint" 
		/// flag is set to true).
		/// </summary>
		[Category("Nevron.Command"), Description("Fired when the NCommand needs painting (works only if the \"OwnPaint\" flag is set to true).")]
		public event DrawCommandEventHandler Paint
		{
			add
			{
				Events.AddHandler(PaintEvent, value);
			}
			remove
			{
				Events.RemoveHandler(PaintEvent, value);
			}
		}
		/// <summary>
		/// Fired just before the command is painted. Use this event if you want to 
		/// dynamically update its state.
		/// </summary>
		[Category("Nevron.Command"), Description("Fired just before the command is painted. Use this event if you want to dynamically update its state.")]
		public event QueryCommandUIStateEventHandler QueryUIState
		{
			add
			{
				Events.AddHandler(QueryUIStateEvent, value);
			}
			remove
			{
				Events.RemoveHandler(QueryUIStateEvent, value);
			}
		}
		// Event Code End

		[NonSerialized] internal NCommandParent m_Parent;
		[NonSerialized] internal NCommandContext m_Context;
		/// <summary>
		/// This is the collection that holds this command. Its l1lIIllII is read as the owning
		/// command by ParentCommand and TopLevelCommand.
		/// </summary>
		[NonSerialized] internal NCommandCollection ownerCollection;
		/// <summary>
		/// This is non-null only while the child menu is open. CloseMenu does nothing when it is
		/// null.
		/// </summary>
		[NonSerialized] internal NMenuWindow m_Menu;
		[NonSerialized] internal NCommandCollection childCommands;

		/// <summary>
		/// This holds the bounds, hidden flag, current style and interaction state (Hovered,
		/// Pushed, DroppedDown) that the setters and GetImage read and write.
		/// </summary>
		[NonSerialized] internal CommandLayout2 m_State;
		internal NCommandProperties m_Properties;
		internal CommandKind commandKind;

		/// <summary>
		/// Dispose sets this first, so TopLevelCommand and TopLevelParent return null during
		/// teardown.
		/// </summary>
		[NonSerialized] internal bool isDisposed;
		[NonSerialized] internal bool isUpdatePending;
		/// <summary>
		/// CloneForPendant sets this to false. OnClick then forwards the click to the command
		/// stored in m_Tag.
		/// </summary>
		internal bool handlesOwnClick;
		internal bool isEnabled;
		internal bool isChecked;
		internal bool ownsMeasure;
		internal bool ownsPaint;
	
		public NCommand()
		{
			InitDefault();
		}
		/// <summary>
		/// The given properties are copied into the fresh set made by InitDefault, so the new
		/// command does not share the caller's object.
		/// </summary>
		public NCommand(NCommandProperties props)
		{
			InitDefault();
			//this will show that this is a de-facto NCommand in it
			m_Properties.m_Command = this;
			m_Properties.Copy(props);
		}

		/// <summary>
		/// When the text is empty, a fixed label is shown instead.
		/// </summary>
		public override string ToString()
		{
			if (m_Properties.m_sText.Length > 0)
				return m_Properties.m_sText;
			return "Nevron.Command";
		}

		/// <summary>
		/// Searches the whole subtree. Direct children are checked first, then each child is
		/// searched recursively. Example: A holds B and B holds C; A.Contains(C) fails the first
		/// test, then B.Contains(C) returns true.
		/// </summary>
		public bool Contains(NCommand comm)
		{
			if (childCommands.Contains(comm))
				return true;
			
			for (int i = childCommands.Count, ct = 0; ct < i; ct++)
			{
				NCommand child = childCommands[ct];
				if (child.Contains(comm))
					return true;
			}
			return false;
		}		
		/// <summary>
		/// A null context gives null. Otherwise the context builds the command.
		/// </summary>
		public static NCommand FromContext(NCommandContext context)
		{
			if (context == null) return null;
			return context.CreateCommand();
		}
		/// <summary>
		/// This is a deep copy through Clone, so the child commands are copied too.
		/// </summary>
		public static NCommand FromCommand(NCommand comm)
		{
			return comm.Clone() as NCommand;
		}
		/// <summary>
		/// Before the base class runs: an open menu is closed, the command leaves its context, and
		/// the children are disposed. The loop runs from the last index down, so indexes stay valid
		/// even if disposing a child removes it from the collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			isDisposed = true;

			if (disposing)
			{
				if(m_State.m_State == CommandState.DroppedDown)
					CloseMenu();
			
				if (m_Context != null)
					m_Context.RemoveCommand(this);

				for (int i = childCommands.Count - 1; i>= 0; i--)
					childCommands[i].Dispose();
			}
			base.Dispose (disposing);
		}
		/// <summary>
		/// Tears down the chain of open submenus from the deepest level up. The child in
		/// DroppedDown state is released before this menu. Unlike CloseMenu, it raises no
		/// ClosePopup and leaves childCommands.m_Parent unchanged.
		/// </summary>
		internal void ReleaseChildMenu(NCommand command)
		{
			NCommand child = command.childCommands[CommandState.DroppedDown];
			if (child != null)
				ReleaseChildMenu(child);
			
			foreach (NCommand comm in command.m_Menu.CommandItems)
				comm.m_Parent = null;

			command.m_Menu.CommandItems = null;
			command.childCommands.lII1lIII1();
			command.m_Menu.Dispose();
			command.m_Menu = null;
		}
		/// <summary>
		/// With no parent this does nothing. Bounds updates the layout and repaints this command
		/// only. None updates the layout only. Total passes true as the second argument to
		/// UpdateCommands.
		/// </summary>
		internal void RefreshParent(bool measure, RefreshScope type)
		{
			if (m_Parent == null) 
				return;

			switch (type)
			{
				case RefreshScope.Bounds:
					m_Parent.UpdateCommands(measure, false);
					m_Parent.InvalidateCommand(this);
					break;
				case RefreshScope.None:
					m_Parent.UpdateCommands(measure, false);
					break;
				case RefreshScope.Total:
					m_Parent.UpdateCommands(measure, true);
					break;
			}
		}
		/// <summary>
		/// Inside a menu window, any command with children shows an arrow whatever ShowArrowStyle
		/// says. Elsewhere, Default shows an arrow only when there are children.
		/// </summary>
		internal bool HasDropArrow()
		{
			if (m_Parent is NMenuWindow && childCommands.Count > 0)
				return true;

			switch (m_Properties.m_ShowArrowStyle)
			{
				case ShowArrowStyle.Default:
					return childCommands.Count > 0;
				case ShowArrowStyle.Always:
					return true;
				case ShowArrowStyle.Never:
				default:
					return false;
			}
		}
		/// <summary>
		/// Decides whether a press at pt opens the child menu or counts as a click. AlwaysDropDown
		/// and NeverDropDown win outright. In a menu, having children is enough. On a bar with
		/// Default and checkArrow set, only a point inside the arrow rectangle drops down. Example:
		/// a toolbar button with two children, pressed on its body, returns false; pressed on its
		/// arrow, it returns true.
		/// </summary>
		internal bool IsDropDownAt(Point pt, bool checkArrow)
		{
			if (m_Properties.m_DropDownBehaviour == DropDownBehaviour.AlwaysDropDown)
				return true;
			if (m_Properties.m_DropDownBehaviour == DropDownBehaviour.NeverDropDown)
				return false;

			if (m_Parent is NMenuWindow)
				return childCommands.Count > 0;

			int cnt = childCommands.Count;

			bool has_children = cnt > 0;
			if (m_Properties.m_DropDownBehaviour == DropDownBehaviour.AlwaysDropDown)
				return true;

			bool can_have_children = HasDropArrow();
			bool arr_contains = m_Parent.GetArrowRect(this).Contains(pt);

			switch (m_Properties.m_DropDownBehaviour)
			{
				case DropDownBehaviour.Default:
					if (checkArrow == false || can_have_children == false)
						return has_children;

					if (has_children)
						return arr_contains;
					return false;
			}
			return false;
		}
		/// <summary>
		/// A disabled command does nothing. After the click, the UI state is queried, and only a
		/// changed state is applied and repainted in the parent.
		/// </summary>
		public virtual void PerformClick()
		{
			if (!isEnabled)
				return;

			OnClick();
			NCommandUIState state = new NCommandUIState(this);
			OnQueryUIState(ref state);
			if (!state.Changed) 
				return;

			state.Apply();
			if (m_Parent != null)
				m_Parent.InvalidateCommand(this);
		}
		/// <summary>
		/// An explicit image takes priority. Otherwise the image-list index depends on state:
		/// Hovered uses SelectedImageIndex and Pushed uses PressedImageIndex, unless that index is
		/// -1. An index out of range gives null. Example: with 3 images, ImageIndex 1 and
		/// PressedImageIndex 5, a pushed command gives null rather than falling back to image 1.
		/// </summary>
		protected internal virtual Image GetImage()
		{
			if (m_Properties.m_ImageInfo.m_Image != null)
				return m_Properties.m_ImageInfo.m_Image;

			ImageList list =  m_Properties.m_ImageList;
			if (list == null)
				return null;

			int i = m_Properties.m_ImageIndex;
			switch (m_State.m_State)
			{
				case CommandState.Hovered:
					if (m_Properties.m_SelectedImageIndex != -1)
						i = m_Properties.m_SelectedImageIndex;
					break;
				case CommandState.Pushed:
					if (m_Properties.m_PressedImageIndex != -1)
						i = m_Properties.m_PressedImageIndex;
					break;
			}

			if (i < 0 || i > list.Images.Count-1)
				return null;
            
			return list.Images[i];
		}
		/// <summary>
		/// Both constructors call this before anything else. Nearly every member dereferences
		/// m_Properties, m_State and childCommands, so an override must still create them.
		/// </summary>
		protected internal virtual void InitDefault()
		{
			m_Properties = new NCommandProperties(this);
			m_State = new CommandLayout2(this);
			commandKind = CommandKind.Normal;
			childCommands = new NCommandCollection(this);
			ownerCollection = null;
			handlesOwnClick = true;
			isEnabled = true;
			isChecked = false;
		}
		/// <summary>
		/// Raised only when the permission flag lIllIlll allows it.
		/// </summary>
		protected internal virtual void OnSelect()
		{
			if (!m_Properties.m_EventPermissions.lIllIlll)
				return;

			CommandEventHandler handler = (CommandEventHandler) Events[SelectEvent];
			
			if (handler != null)
				handler(this, new CommandEventArgs(this));
		}
		/// <summary>
		/// The same args instance passes to the handler, then to the top-level parent, then to the
		/// manager. The outer two run only when lIlI1ll1 is set. Each step can stop the rest by
		/// setting lIl1lllIl.
		/// </summary>
		protected internal virtual void OnPopup()
		{
			if (!m_Properties.m_EventPermissions.l1l1llIIlI)
				return;

			CommandEventHandler handler = (CommandEventHandler) Events[PopupEvent];
			CommandEventArgs args = new CommandEventArgs(this);
			if (handler != null) 
			{
				handler(this, args);

				if (args.lIl1lllIl)
					return;
			}
			if (!m_Properties.m_EventPermissions.lIlI1ll1)
				return;

			NCommandParent top = TopLevelParent;
			if (top != null) 
			{
				top.OnCommandPopup(args); 
				if (args.lIl1lllIl)
					return;
			}

			if (top != null && top.CommandBarsManager != null) 
				top.CommandBarsManager.OnCommandPopup(args);
		}
		protected internal virtual void OnDeselect()
		{
			if (!m_Properties.m_EventPermissions.l1lll1Il)
				return;

			CommandEventHandler handler = (CommandEventHandler) Events[DeselectEvent];
			if (handler != null)
				handler(this, new CommandEventArgs(this));
		}
		/// <summary>
		/// A pendant clone forwards to the command in m_Tag. Otherwise the order is: own handler,
		/// then m_Context.ExecuteCommand (a true result stops here), then the top-level parent,
		/// then the manager. Each handler step can end the chain through lIl1lllIl.
		/// </summary>
		protected virtual void OnClick()
		{
			if (!isEnabled)
				return;
			if (m_Properties.m_Tag is NCommand && !handlesOwnClick) 
			{
				CallParamClick();
				return;
			}
			if (!m_Properties.m_EventPermissions.l1lllIl11I)
				return;

			CommandEventHandler handler = (CommandEventHandler) Events[ClickEvent];
			CommandEventArgs args = new CommandEventArgs(this);
            if (handler != null) 
			{
				handler(this, args);
				if (args.lIl1lllIl)
					return;
			}
			if (!m_Properties.m_EventPermissions.lIlI1ll1)
				return;

			if (m_Context != null)
			{
				if (m_Context.ExecuteCommand(this))
					return;
			}

			NCommandParent top = TopLevelParent;
			if (top == null)
				return;

			top.OnCommandClick(args);
			if (args.lIl1lllIl)
				return;

			if (top.CommandBarsManager != null)
				top.CommandBarsManager.OnCommandClicked(args);
		}
		/// <summary>
		/// Uses PerformClick on the tagged command, so that command's enabled check, handlers and
		/// UI-state update all apply.
		/// </summary>
		protected virtual void CallParamClick()
		{
			if (!(m_Properties.m_Tag is NCommand)) 
				return;

			((NCommand) m_Properties.m_Tag).PerformClick();
		}
		/// <summary>
		/// Falls back to the command text when no tooltip text is set, then removes every '&amp;'.
		/// Example: "&amp;Open" gives "Open", and "Save &amp;&amp; Exit" gives "Save  Exit".
		/// </summary>
		protected internal virtual string GetTooltip()
		{
			string text = m_Properties.m_sText;
			string tooltip = m_Properties.m_TooltipText;
			if (tooltip == null || tooltip.Length == 0)
				tooltip = text;

			if(tooltip != null)
				tooltip = tooltip.Replace("&", "");

			return tooltip;
		}
		
		/// <summary>
		/// With no Paint handler, nothing is drawn here.
		/// </summary>
		protected internal virtual void OnPaint(Graphics g)
		{
			DrawCommandEventHandler handler = (DrawCommandEventHandler) Events[PaintEvent];
			if (handler == null)
				return;

			DrawCommandEventArgs args = new DrawCommandEventArgs(this, g);
			handler(this, args);
		}
		/// <summary>
		/// Handlers report the size through the args object that the caller passed in.
		/// </summary>
		protected internal virtual void OnMeasure(MeasureCommandEventArgs args)
		{
			MeasureCommandEventHandler handler = (MeasureCommandEventHandler) Events[MeasureEvent];
			if (handler == null)
				return;
			
			handler(this, args);
		}
		/// <summary>
		/// This and the next three setters write straight into m_State or the enabled flag. They
		/// trigger no refresh of the parent.
		/// </summary>
		protected internal virtual void SetLocation(Point pt)
		{
			m_State.m_Bounds.Location = pt;
		}
		protected internal virtual void SetEnabled(bool value)
		{
			isEnabled = value;
		}
		protected internal virtual void SetVisibility(bool visible)
		{
			m_State.m_Hidden = !visible;
		}
		protected internal virtual void SetSize(Size sz)
		{
			m_State.m_Bounds.Size = sz;
		}
		/// <summary>
		/// Goes to OnClick directly, so unlike PerformClick it queries no UI state afterwards.
		/// </summary>
		protected internal virtual void OnShortcut()
		{
			OnClick();
		}
		/// <summary>
		/// The handler works on a copy wrapped in the args. Its result is copied back into the
		/// caller's state and applied. With no handler and lIlI1ll1 set, the manager is asked
		/// instead. The state is applied even if there is no manager.
		/// </summary>
		protected internal virtual void OnQueryUIState(ref NCommandUIState state)
		{
			if (!m_Properties.m_EventPermissions.l1ll1ll1l1)
				return;

			QueryCommandUIStateEventHandler handler = (QueryCommandUIStateEventHandler) Events[QueryUIStateEvent];

			if(handler != null) 
			{
				QueryCommandUIStateEventArgs args = new QueryCommandUIStateEventArgs(this, state);
				handler(this, args);
				state.Copy(args.UIState);
				state.Apply();
			}
			else if (m_Properties.m_EventPermissions.lIlI1ll1)
			{
				NCommandBarsManager manager = Manager;
					
				if (manager != null)
					manager.OnQueryCommandUIState(ref state);

				state.Apply();
			}
		}
		/// <summary>
		/// Does nothing here; derived commands can override it.
		/// </summary>
		protected internal virtual void UpdateFromContext()
		{

		}
		/// <summary>
		/// Animation is turned off at design time or when the manager's static flag lIIII11Il is
		/// set. Popup fires before the menu is built, so handlers can still change childCommands
		/// before they are styled and re-parented to the menu. m_Parent must be set.
		/// </summary>
		protected internal virtual void ShowMenu(bool animate)
		{
            if(base.DesignMode || NCommandBarsManager.lIIII11Il)
                animate = false;

			//suspend the current parent to not get confused
			//by its events
			m_Parent.Suspend = true; 

			OnPopup();
			m_Menu = CreateMenu(); 
			foreach (NCommand comm in childCommands)
			{
				m_Menu.ApplyStyle(comm);
				comm.m_Parent = m_Menu;
			}
			
			m_Menu.CommandItems = childCommands;
            childCommands.m_Parent = m_Menu;

			m_Menu.Show(this, animate);

			//resume the parent
			m_Parent.Suspend = false; 
		}
		/// <summary>
		/// Nested submenus are released first. The children are then detached from the window
		/// before it is disposed. ClosePopup fires last, after m_Menu is already null.
		/// </summary>
		protected internal virtual void CloseMenu()
		{
			if (m_Menu == null) 
				return;

			NCommand child = childCommands[CommandState.DroppedDown];
			if (child != null)
				ReleaseChildMenu(child);

			foreach (NCommand comm in m_Menu.CommandItems)
				comm.m_Parent = null;

			m_Menu.CommandItems = null;
			childCommands.lII1lIII1();
			childCommands.m_Parent = null;
			m_Menu.Dispose();
			m_Menu = null;

			CommandEventHandler handler = (CommandEventHandler) Events[ClosePopupEvent];
			if (handler != null)
				handler(this, new CommandEventArgs(this));

		}
		/// <summary>
		/// The window type comes from the properties, or from the default type in NUIManager. The
		/// palette comes from the menu options, or from the parent's renderer, and is copied rather
		/// than shared. Any failure is rethrown as an ArgumentException that carries only the
		/// original message.
		/// </summary>
		protected internal virtual NMenuWindow CreateMenu()
		{
			try
			{
				Type menu_type = m_Properties.m_MenuWindowType != null ? m_Properties.m_MenuWindowType : NUIManager.l1ll1IlI1.lIl1lIIll;
				NMenuWindow menu = (NMenuWindow)Activator.CreateInstance(menu_type);

				menu.CommandBarsManager = m_Parent.CommandBarsManager;
				menu.ImageSizeValue = m_Properties.m_MenuOptions.l1I1l11l;
				menu.Options.Copy(m_Properties.m_MenuOptions);
				menu.TooltipsEnabled = m_Properties.m_MenuOptions.lIl11llI1l;
				NPalette palette = m_Properties.m_MenuOptions.m_Palette != null ? m_Properties.m_MenuOptions.m_Palette : m_Parent.m_Renderer.m_Palette;
				menu.m_Renderer.m_Palette.Copy(palette);
				menu.BackColor = palette.m_ColorTable.m_Menu.Color;

				return menu;
			}
			catch(Exception e)
			{
				throw new ArgumentException("Could not create menu; error was: " + e.Message);
			}
		}
		protected internal virtual void SetImageList(ImageList list)
		{
			m_Properties.m_ImageList = list;
		}
		/// <summary>
		/// Each read builds a new page bound to this command.
		/// </summary>
		[Browsable(false)]
		public virtual NPropertyPage PropertyPage
		{
			get
			{
				CommandPropertyPage pp = new CommandPropertyPage();
				pp.l1ll1Il1I(this);
				return pp;
			}
		}
		/// <summary>
		/// At design time the clone comes from the designer host, so it is a sited component.
		/// Otherwise the runtime type's parameterless constructor is used. Properties, style and
		/// flags are copied, and the children are cloned recursively. Handlers and parent links are
		/// not copied. The clone joins this command's context.
		/// </summary>
		public virtual object Clone()
		{
			NCommand clone;

			Type clone_type = this.GetType();
			if(DesignMode)
			{
				IDesignerHost host = GetService(typeof(IDesignerHost)) as IDesignerHost;
				clone = host.CreateComponent(clone_type) as NCommand;
			}
			else
			{
				clone = Activator.CreateInstance(clone_type) as NCommand;
			}
			
			if (clone == null) 
				throw new ArgumentException("Could not clone the following command " + m_Properties.m_sText);

			clone.m_Properties.Copy(m_Properties);
			clone.m_State.m_CurrStyle = m_State.m_CurrStyle;
			clone.isEnabled = isEnabled;
			clone.isChecked = isChecked;

			foreach (NCommand comm in childCommands)
				clone.childCommands.Add((NCommand) comm.Clone());

			if (m_Context == null) 
				return clone;
									
			m_Context.l11I1Ill1.Add(clone);
			clone.m_Context = m_Context;

			return clone;
		}
		/// <summary>
		/// Ignores this instance and builds a plain NCommand from the given command. The copy is
		/// tagged back to that command, with handlesOwnClick false so clicks reach the original. It
		/// is forced visible with image and text. Each child is copied the same way, tagged to its
		/// own original.
		/// </summary>
		protected internal virtual NCommand CloneForPendant(NCommand from)
		{
			NCommand clone = new NCommand(from.m_Properties);
			clone.m_Properties.m_Tag = from;

			clone.m_State.m_CurrStyle = from.m_State.m_CurrStyle;
			clone.isChecked = from.isChecked;
			clone.isEnabled = from.isEnabled;
			clone.handlesOwnClick = false;
			clone.m_State.m_Dirty = true;
			clone.m_Properties.m_Style = CommandStyle.ImageAndText;
			clone.m_Properties.m_bVisible = true;
			clone.m_State.m_CurrStyle = CommandStyle.ImageAndText;

			foreach (NCommand comm in from.childCommands)
				clone.childCommands.Add(comm.CloneForPendant(comm));
			
			return clone;
		}
		/// <summary>
		/// Uses the current parent's manager, and falls back to the top-level parent's manager.
		/// </summary>
		[Browsable(false)]
		public NCommandBarsManager Manager
		{
			get
			{
				if (m_Parent != null)
					return m_Parent.CommandBarsManager;

				NCommandParent top = TopLevelParent;
				if (top != null)
					return top.CommandBarsManager;

				return null;
			}
		}
		/// <summary>
		/// Palettes come from the renderer, so this does nothing, and PaletteInheritance is fixed
		/// at All with its setter ignored.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ApplyPalette(NPalette palette)
		{
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PaletteInheritance PaletteInheritance
		{
			get
			{
				return PaletteInheritance.All;
			}
			set
			{
			}
		}
		/// <summary>
		/// Returns the current parent's renderer, or the top-level parent's renderer when there is
		/// no parent.
		/// </summary>
		[Description("Gets the Parent's renderer."), Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NUIRenderer Renderer
		{
			get
			{
				if (m_Parent != null) 
					return m_Parent.m_Renderer;
				
				NCommandParent top = TopLevelParent;
				if (top == null)
					return null;

				return top.m_Renderer;
			}
			set
			{
				//NOOP
			}
		}
		/// <summary>
		/// Read from the renderer; setting it always throws.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public NPalette Palette
		{
			get
			{
				NUIRenderer renderer = Renderer;
				if (renderer == null)
					return null;

				return renderer.m_Palette;
			}
			set
			{
				throw new ArgumentException("You are not allowed to set the Palette through a NCommand object.");
			}
		}

		#region INSerializable Members

		/// <summary>
		/// The data object holds only a reference to this command.
		/// </summary>
		public virtual NSerializationData GetSerializationData()
		{
			NCommandData data = new NCommandData();
			data.Command = this;

			return data;
		}

		#endregion

		internal bool IsStandardKind
		{
			get{return commandKind == CommandKind.Normal || commandKind == CommandKind.ControlHost;}
		}
		internal bool IsDesignMode
		{
			get{return DesignMode;}
		}
		[Browsable(false)]
		public NCommandParent Parent
		{
			get
			{
				return m_Parent;
			}
		}
		[Browsable(false)]
		public NCommandCollection ParentCollection
		{
			get
			{
				return ownerCollection;
			}
		}
		[Browsable(false)]
		public NCommand ParentCommand
		{
			get
			{
				if (ownerCollection == null)
					return null;
				
				return ownerCollection.l1lIIllII;
			}
		}
		/// <summary>
		/// This is the parent of the root command. It can differ from m_Parent, for example while
		/// this command sits in a menu window.
		/// </summary>
		[Browsable(false)]
		public NCommandParent TopLevelParent
		{
			get
			{
				if (isDisposed)
					return null;

				NCommand comm = TopLevelCommand;
				if (comm == null)
					return null;

				return comm.m_Parent;
			}
		}
		/// <summary>
		/// Climbs through owner collections until a command is in no collection, or its collection
		/// yields no owning command. Example: C in B's Commands, B in A's Commands, and A's
		/// collection gives null; the result is A.
		/// </summary>
		[Browsable(false)]
		public NCommand TopLevelCommand
		{
			get
			{
				if (isDisposed)
					return null;

				if (ownerCollection == null)
					return this;
				
				NCommand parent = ownerCollection.l1lIIllII;
				if (parent == null)
					return this;

				while(true)
				{
					if (parent.ownerCollection == null)
						return parent;

					NCommand par = parent.ownerCollection.l1lIIllII;
					if (par == null)
						return parent;
					
					parent = par;
				}
			}
		}
		/// <summary>
		/// Assigning the same value does nothing. A non-null value registers the command through
		/// AddCommand. Assigning null does nothing.
		/// </summary>
		[Browsable(false), DefaultValue(null)]
		public virtual NCommandContext Context
		{
			get {return m_Context;}
			set
			{
				if (m_Context == value)
					return;

				if (value != null)
					value.AddCommand(this);
			}
		}
		/// <summary>
		/// With a context, the change goes to m_Context.SetEnabled and no refresh happens here.
		/// Without one, the flag is set and the command repainted.
		/// </summary>
		[Category("Nevron.Command"), DefaultValue(true), Description("Gets or sets a value whether the command is enabled.")]
		public virtual bool Enabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				if (value == isEnabled)
					return;

				if (m_Context != null)
				{
					m_Context.SetEnabled(value);
					return;
				}

				SetEnabled(value);

				RefreshParent(false, RefreshScope.Bounds);
			}
		}
		/// <summary>
		/// As with Enabled, a context takes over the change.
		/// </summary>
		[Category("Nevron.Command"), DefaultValue(false), Description("Gets or sets a value whether the command is checked.")]
		public virtual bool Checked
		{
			get
			{
				return isChecked;
			}
			set
			{
				if (value == isChecked)
					return;

				if (m_Context != null)
				{
					m_Context.SetChecked(value);
					return;
				}

				// A value the parent refuses is not taken.
				if (m_Parent != null && !m_Parent.CanAcceptPropertyChange("Checked", value))
					throw new ArgumentException("The parent of this command does not accepts this property value!");

				isChecked = value;	

				RefreshParent(false, RefreshScope.Bounds);
			}
		}
		[Nevron.UI.NDesignOnlyBrowsable(true), Description("Gets the commands associated with this command."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Nevron.Command")]
		public virtual NCommandCollection Commands
		{
			get
			{
				return childCommands;
			}
		}
		[Category("Nevron.Command"), Description("Gets or sets a value whether painting will be handled by the command itself."), Nevron.UI.NDesignOnlyBrowsable(true), DefaultValue(false)]
		public virtual bool OwnPaint
		{
			get
			{
				return ownsPaint;
			}
			set 
			{
				ownsPaint = value;
			}
		}
		[Category("Nevron.Command"), Description("Gets or sets a value whether measuring will be handled by the command itself."), Nevron.UI.NDesignOnlyBrowsable(true), DefaultValue(false)]
		public virtual bool OwnMeasure
		{
			get 
			{
				return ownsMeasure;
			}
			set
			{
				ownsMeasure = value;
			}
		}
		/// <summary>
		/// Only direct children are checked, not deeper levels.
		/// </summary>
		internal bool HasCustomizedChild
		{
			get
			{				
				foreach (NCommand child in childCommands)
					if (child.m_Properties.m_Designable)
						return true;

				return false;
			}
		}
		/// <summary>
		/// The given object is used as is, not copied, and is re-owned by this command. Null is
		/// rejected.
		/// </summary>
		[Category("Nevron.Command"), NRunTimeBrowsable(true), Description("Gets or sets the common properties for the NCommand."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NCommandProperties Properties
		{
			get
			{
				return m_Properties;
			}
			set
			{
				if (value == null)
					throw new ArgumentException("Cannot set CommandProperties as null.");

				m_Properties = value;
				m_Properties.m_Command = this;
			}
		}
		/// <summary>
		/// Designer serialization looks up this method by name to decide whether Properties is
		/// written out.
		/// </summary>
		[Nevron.Utility.NObfuscatorVisible(false)]
		private bool ShouldSerializeProperties()
		{
			return NUISystem.ShouldSerializeObject(m_Properties);
		}

		/// <summary>
		/// This is the live layout object, not a snapshot.
		/// </summary>
		[Browsable(false)]
		public CommandLayout2 VisualState
		{
			get{return m_State;}
		}
	}

	#endregion
}
