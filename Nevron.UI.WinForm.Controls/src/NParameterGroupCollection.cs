/*
 * Stores commands and command contexts in event-raising collections that can be disposed and
 * suspended. NCollectionBase hooks the CollectionBase insert, remove and clear callbacks and
 * forwards each one to handlers kept in a per-instance EventHandlerList. NCommandCollection builds
 * on it: when a command is inserted, it links the command to its parent and owning collection,
 * passes down an image list and subscribes to the command's Disposed event so that a disposed
 * command leaves the list. Its lookup and navigation helpers scan the list in order, matching on
 * state, bounds and kind masks. NCommandContextCollection does the same for contexts and can
 * require unique context IDs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Nevron.Utility;
using Nevron.Dom;

namespace Nevron.UI.WinForm.Controls
{
	#region NCollectionBase

	#region Class NCollectionBase
	/// <summary>
	///  Base class for collections that raise events on changes and can be suspended
	/// </summary>
	[Serializable]
	public class NCollectionBase : System.Collections.CollectionBase, IDisposable, INSuspendable
	{
		#region Fields
		/// <summary>
		/// Set by Dispose(bool) before any cleanup runs; the derived insert and remove handlers
		/// check it so they skip their wiring work during and after teardown.
		/// </summary>
		[NonSerialized]
		internal bool						IsDisposed;
		/// <summary>
		/// Nesting depth of Suspend calls; each Resume lowers it by one, and the collection counts
		/// as suspended while it is above zero.
		/// </summary>
		[NonSerialized]
		internal int						SuspendCount;
		/// <summary>
		/// Holds only the events that have subscribers, keyed by the static key objects below, so
		/// an instance with no subscribers stores no delegates.
		/// </summary>
		[NonSerialized]
		internal System.ComponentModel.EventHandlerList EventHandlers;

		/// <summary>
		/// The five keys are created once in the static constructor and compared by identity, so
		/// every instance uses the same key for a given event.
		/// </summary>
		[NonSerialized]
		static object BeforeInsertKey;
		[NonSerialized]
		static object AfterInsertKey;
		[NonSerialized]
		static object BeforeRemoveKey;
		[NonSerialized]
		static object AfterRemoveKey;
		[NonSerialized]
		static object ClearedKey;
		#endregion

		#region Construction & Destruction
		public NCollectionBase()
		{
			// Create the event handler list
			EventHandlers = new System.ComponentModel.EventHandlerList();
			
			SuspendCount = 0;
		}
		static NCollectionBase()
		{
			BeforeInsertKey		= new object();
			AfterInsertKey		= new object();
			BeforeRemoveKey		= new object();
			AfterRemoveKey		= new object();
			ClearedKey			= new object();
		}
		/// <summary>
		/// The finalizer path only marks the collection disposed; the handler list and
		/// PerformDispose are touched only when Dispose() is called explicitly.
		/// </summary>
		~NCollectionBase()
		{
			Dispose(false);
		}
		public virtual void Suspend()
		{
			SuspendCount++;
		}
		public virtual void Resume()
		{
			Resume(false);
		}
		/// <summary>
		/// The count is clamped at zero, so an unmatched Resume leaves it at 0 instead of -1; the
		/// update flag takes no part in the result here.
		/// </summary>
		public virtual void Resume(bool update)
		{
			--SuspendCount;
			SuspendCount = Math.Max(0, SuspendCount);
		}
		public bool IsSuspended
		{
			get
			{
				return SuspendCount > 0;
			}
		}
		/// <summary>
		/// Disposes the collection.
		/// </summary>
		public void Dispose()
		{
			// Suppresses finalization because the explicit path has already done all the cleanup
			// that the finalizer would attempt.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// IsDisposed is set before the cleanup so that a second call, or a re-entrant one from a
		/// child's disposal, returns at once.
		/// </summary>
		protected void Dispose(bool disposing)
		{	
			// Return if the object is already disposed
			if(IsDisposed)
				return;

			// Declare that the object is being disposed
			IsDisposed = true;
			
			if(disposing)
			{
				// Dispose only if not already disposed
				if(EventHandlers != null)
					EventHandlers.Dispose();

				// Free all references to other objects
				PerformDispose();
			}
		}
		/// <summary>
		/// Derived collections override this to release their items; it runs only on explicit
		/// disposal, after the handler list is disposed.
		/// </summary>
		protected virtual void PerformDispose()
		{
			
		}
		#endregion
		
		#region Events
		/// <summary>
		/// Each event accessor stores its delegate in EventHandlers under its own static key
		/// instead of using a field-backed event.
		/// </summary>
		public event System.EventHandler BeforeInsert
		{
			add
			{
				EventHandlers.AddHandler(BeforeInsertKey, value);
			}
			remove
			{
				EventHandlers.RemoveHandler(BeforeInsertKey, value);
			}
		}
		public event System.EventHandler AfterInsert
		{
			add
			{
				EventHandlers.AddHandler(AfterInsertKey, value);
			}
			remove
			{
				EventHandlers.RemoveHandler(AfterInsertKey, value);
			}
		}
		public event System.EventHandler BeforeRemove
		{
			add
			{
				EventHandlers.AddHandler(BeforeRemoveKey, value);
			}
			remove
			{
				EventHandlers.RemoveHandler(BeforeRemoveKey, value);
			}
		}
		public event System.EventHandler AfterRemove
		{
			add
			{
				EventHandlers.AddHandler(AfterRemoveKey, value);
			}
			remove
			{
				EventHandlers.RemoveHandler(AfterRemoveKey, value);
			}
		}
		public event System.EventHandler Cleared
		{
			add
			{
				EventHandlers.AddHandler(ClearedKey, value);
			}
			remove
			{
				EventHandlers.RemoveHandler(ClearedKey, value);
			}
		}

		/// <summary>
		/// Before-insert handlers receive the item, not the collection, as sender; because
		/// CollectionBase calls OnInsert before it changes the list, an exception from a handler
		/// stops the insert.
		/// </summary>
		protected override void OnInsert(int index, object value)
		{
			System.EventHandler h = EventHandlers[BeforeInsertKey] as System.EventHandler;
			
			if(h != null)
				h(value, System.EventArgs.Empty);

			base.OnInsert(index, value);
		}
		/// <summary>
		/// The base call comes first, so after-insert handlers run once the item is already in the
		/// list.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);

			System.EventHandler h = EventHandlers[AfterInsertKey] as System.EventHandler;
			
			if(h != null)
				h(value, System.EventArgs.Empty);

		}
		/// <summary>
		/// As with insert, handlers get the item as sender and run while the item is still in the
		/// list.
		/// </summary>
		protected override void OnRemove(int index, object value)
		{
			System.EventHandler h = EventHandlers[BeforeRemoveKey] as System.EventHandler;
			
			if(h != null)
				h(value, System.EventArgs.Empty);

			base.OnRemove(index, value);
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			
			System.EventHandler h = EventHandlers[AfterRemoveKey] as System.EventHandler;
			
			if(h != null)
				h(value, System.EventArgs.Empty);
		}
		/// <summary>
		/// CollectionBase calls OnClear before it empties the inner list, so Cleared handlers still
		/// see the old items; the sender is the collection, and no per-item remove events are
		/// raised.
		/// </summary>
		protected override void OnClear()
		{
			base.OnClear();
			
			System.EventHandler h = EventHandlers[ClearedKey] as System.EventHandler;
			
			if(h != null)
				h(this, System.EventArgs.Empty);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Walks from the end so that indices stay valid if a child's Dispose removes it from the
		/// list, as commands hooked through OnCommandDisposed do; items that are not IDisposable
		/// are skipped, and Clear then drops whatever remains.
		/// </summary>
		public virtual void DisposeChildren()
		{
			int count = Count;

			for(int i = count - 1; i >= 0; i--)
			{
				IDisposable child = List[i] as IDisposable;
				
				if(child != null)
					child.Dispose();
			}
			
			// Clear the collection
			Clear();
		}
		/// <summary>
		/// A null filter returns a copy of all items; otherwise the items the filter accepts are
		/// returned in list order.
		/// </summary>
		public virtual System.Collections.ArrayList Filter(NFilter filter)
		{
			// Just return this collection in an arrayList, if we don't have filter
			if(filter == null)
				return new System.Collections.ArrayList(this);

			// Create result
			System.Collections.ArrayList res = new System.Collections.ArrayList();

			// Get the collection count
			int count = Count;
			
			object o;
			for(int i = 0; i < count; i++)
			{
				o = List[i];

				if(filter.Filter(o))
				{
					res.Add(o);
				}
			}

			return res;
		}
		/// <summary>
		/// Swaps the item with the one at the target index through InnerList, which bypasses the
		/// CollectionBase hooks, so no events fire; for example [A,B,C] with SetIndex(C,0) gives
		/// [C,B,A]. Returns false for an out-of-range index or an item already in place.
		/// </summary>
		public virtual bool SetIndex(object o, int index)
		{
			// We will allow to set indices only in array bounds
			if(index < 0 || index > Count - 1)
				return false;

			// Get the current index
			int currentIndex = List.IndexOf(o);
		
			if(currentIndex == index)
				return false ;

			// Temporary store the object at the new index
			object oldAtIndex = InnerList[index];
			
			// Set the new object
			InnerList[index] = o;
			// Set the old object
			InnerList[currentIndex] = oldAtIndex;

			return true ;
		}
		#endregion
	}
	#endregion

	#endregion

	#region NCommandCollection

	#region Class NCommandCollection
	/// <summary>
	/// Class that represents NCommandCollection.
	/// </summary>
	[Editor(typeof(NCommandCollectionEditor), typeof(UITypeEditor))]
	public partial class NCommandCollection : NCollectionBase
	{
		#region Fields
		/// <summary>
		/// Owning parent, set by the first constructor or by SetParent; ResetCommandStates
		/// invalidates it, and inserted commands inherit it.
		/// </summary>
		[NonSerialized]
		internal NCommandParent		m_Parent;
		[NonSerialized]
		internal NCommand			ParentCommand; // Parent command
		#endregion

		#region Constructor & Destructor
		/// <summary>
		/// A collection receives either a parent container or a parent command; the other reference
		/// stays null, which decides where inserted commands get their image list.
		/// </summary>
		public NCommandCollection(NCommandParent parent) : this()
		{
			m_Parent			= parent;
		}
		public NCommandCollection(NCommand parent) : this()
		{
			ParentCommand = parent;
		}
		public NCommandCollection()
		{	
			SuspendCount = 0;
		}
		#endregion	

		#region Collection Methods
		/// <summary>
		/// The null and membership checks stop CollectionBase's IList.Remove from throwing for an
		/// item it does not hold.
		/// </summary>
		public void Remove(NCommand comm)
		{
			if(comm == null)
				return;

			if(!Contains(comm))
				return;

			List.Remove(comm);
		}
		public bool Contains(NCommand comm)
		{
			return List.Contains(comm);
		}
		/// <summary>
		/// Returns -1 and leaves the list unchanged when the command is the collection's own parent
		/// command or is already present; otherwise it returns the new index.
		/// </summary>
		public int Add(NCommand command)
		{
			// Validate
			if(command == ParentCommand || Contains(command))
				return -1;
			
			return List.Add(command);
		}
		/// <summary>
		/// Unlike Add, this does not reject duplicates or the parent command.
		/// </summary>
		public void Insert(int index, NCommand comm)
		{
			List.Insert(index,comm);
		}
		/// <summary>
		/// Each element goes through Add, so rejected commands are skipped without notice.
		/// </summary>
		public void AddRange(NCommand[] commands)
		{
			for(int i = 0; i < commands.Length; i++)
				Add(commands[i]);
		}
		#endregion

		#region Public Properties
		public NCommand this[int index]
		{
			get
			{
				return List[index] as NCommand;
			}
			set
			{
				List[index] = value;
			}
		}
		/// <summary>
		/// Hit test: returns the first visible command in list order whose bounds contain the
		/// point, so where bounds overlap the earlier command wins; null if none matches.
		/// </summary>
		public NCommand this[Point pt]
		{
			get
			{
				NCommand comm;
				int count = Count;
				for(int i = 0; i < count; i++)
				{
					comm = this[i];
					if(comm.m_State.Visible && comm.m_State.Bounds.Contains(pt))
						return comm;
				}
				return null;
			}
		}
		/// <summary>
		/// Returns the first command whose state equals the one given, or null.
		/// </summary>
		public NCommand this[CommandState state]
		{
			get
			{
				NCommand comm;
				int count = Count;
				for(int i = 0; i < count; i++)
				{
					comm = this[i];
					if(comm.m_State.m_State == state)
						return comm;
				}
				return null;
			}
		}
		internal NCommand this[CommandKind meaning]
		{
			get
			{
				NCommand comm;
				int count = Count;
				for(int i = 0; i < count; i++)
				{
					comm = this[i];
					if(comm.commandKind == meaning)
						return comm;
				}
				return null;
			}
		}
		#endregion

		#region Other Public Methods
		public int IndexOf(NCommand comm)
		{
			return List.IndexOf(comm);
		}
		/// <summary>
		///  Gets a NCommand based on its Id property
		/// </summary>
		public NCommand GetCommandById(int id)
		{
			NCommand comm;
			int count = Count;
			for(int i = 0; i < count; i++)
			{
				comm = (NCommand)List[i];
				if(comm.m_Properties.Id == id)
					return comm;
			}
			return null;
		}
		public NCommand[] ToArray()
		{
			return (NCommand[])InnerList.ToArray(typeof(NCommand));
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// The mask is tested bitwise, so a mask that combines two kinds returns commands of either
		/// kind; hidden commands are included only when includeHidden is true.
		/// </summary>
		internal ArrayList GetCommands(CommandKind mask, bool includeHidden)
		{
			ArrayList res = new ArrayList();
			NCommand comm;
			int count = Count;
			for(int i = 0; i < count; i++)
			{
				comm = this[i];
				if((comm.commandKind & mask) != 0)
				{
					if(comm.m_State.Visible || includeHidden)
						res.Add(comm);
				}
			}
			return res;
		}
		/// <summary>
		///  Gets all visible available and enabled commands
		/// </summary>
		internal ArrayList GetActiveCommands()
		{
			ArrayList comms = new ArrayList();

			NCommand comm = null;
			int count = Count;
			for(int i = 0; i < count; i++)
			{
				comm = this[i];
				// Checks the visibility flag in the command properties, not m_State.Visible,
				// together with availability and the enabled state.
				if(comm.m_State.IsAvailable && comm.m_Properties.m_bVisible && comm.m_State.IsEnabled)
				{
					comms.Add(comm);
				}
			}
			return comms;
		}
		internal NCommand GetCapture()
		{
			NCommand comm;
			int count = Count;
			for(int i = 0; i < count; i++)
			{
				comm = this[i];
				// Returns the first enabled command that holds the capture, or null.
				if(comm.isEnabled && comm.m_State.HasCapture)
					return comm;
			}
			return null;
		}
		/// <summary>
		/// Returns the first command whose isUpdatePending flag is set, or null.
		/// </summary>
		internal NCommand GetDefaultCommand()
		{
			NCommand comm;
			int count = Count;
			for(int i = 0; i < count; i++)
			{
				comm = this[i];
				if(comm.isUpdatePending)
					return comm;
			}
			return null;
		}
		internal NCommand GetFirstVisibleByMask(CommandKind mask)
		{
			NCommand comm;
			int count = Count;
			for(int i = 0; i < count; i++)
			{
				comm = this[i];
				if(comm.m_State.Visible && (comm.commandKind & mask) != 0)
					return comm;
			}
			return null;
		}
		/// <summary>
		/// Same test as GetFirstVisibleByMask, but it scans from the end.
		/// </summary>
		internal NCommand GetLastVisibleByMask(CommandKind mask)
		{
			NCommand comm;
			int count = Count;
			for(int i = count - 1; i >= 0; i--)
			{
				comm = this[i];
				if(comm.m_State.Visible && (comm.commandKind & mask) != 0)
					return comm;
			}
			return null;
		}
		/// <summary>
		/// Searches forward from the command in the given state and wraps to the start, never
		/// returning that command itself. With 5 items, the current item at 3 and candidates at 1
		/// and 4, the result is 4; with only 1 qualifying it is 1; with none it is -1. It returns 0
		/// when no command is in the state.
		/// </summary>
		internal int GetNextCommandIndex(CommandState state, CommandKind mask)
		{
			if(Count == 0)
				return -1;
			NCommand current = this[state];
			if(current == null)
				return 0;
			int index = IndexOf(current);

			int result = -1;

			int count = Count;
			NCommand comm;
			for(int i = index + 1; i < count; i++)
			{
				comm = this[i];
				if(comm.m_State.Visible && comm.isEnabled && comm.m_Properties.Selectable && (comm.commandKind & mask) != 0)
				{
					result = i;
					break;
				}
			}
			if(result != -1)
				return result;

			for(int i = 0; i < index; i++)
			{
				comm = this[i];
				if(comm.m_State.Visible && comm.isEnabled && comm.m_Properties.Selectable && (comm.commandKind & mask) != 0)
				{
					result = i;
					break;
				}
			}

			return result;
		}
		/// <summary>
		/// Mirror of GetNextCommandIndex: with the current item at 3 and candidates at 1 and 4 it
		/// returns 1; with only 4 qualifying it wraps and returns 4. It also returns 0 when no
		/// command is in the state.
		/// </summary>
		internal int GetPreviousCommandIndex(CommandState state, CommandKind mask)
		{
			if(Count == 0)
				return -1;
			NCommand current = this[state];
			if(current == null)
				return 0;
			int index = IndexOf(current);

			int result = -1;

			NCommand comm;
			for(int i = index - 1; i >= 0; i--)
			{
				comm = this[i];
				if(comm.m_State.Visible && comm.isEnabled && comm.m_Properties.Selectable && (comm.commandKind & mask) != 0)
				{
					result = i;
					break;
				}
			}
			if(result != -1)
				return result;

			for(int i = Count - 1; i >= index + 1 ; i--)
			{
				comm = this[i];
				if(comm.m_State.Visible && comm.isEnabled && comm.m_Properties.Selectable && (comm.commandKind & mask) != 0)
				{
					result = i;
					break;
				}
			}
			
			return result;
		}
		/// <summary>
		/// Swaps the two positions directly in InnerList, so no insert or remove events fire and
		/// the commands keep their parent links.
		/// </summary>
		internal void SwapCommands(NCommand first, NCommand second)
		{
			int newIndexForCurrent = IndexOf(first);
			int oldIndexForCurrent = IndexOf(second);
			InnerList[newIndexForCurrent] = second;
			InnerList[oldIndexForCurrent] = first;
		}
		/// <summary>
		///  Resets the state of all commands and invalidates the area of the commands that were not in the default state
		/// </summary>
		internal void ResetCommandStates()
		{
			NCommand comm;
			int count = Count;
			int selCount = 0;
			// Accumulates the union of the bounds of every command not in the Default state, so
			// that one invalidation covers all of them.
			Rectangle selRect = Rectangle.Empty;

			for(int i = 0; i < count; i++)
			{
				comm = this[i];
				if(comm.m_State.m_State != CommandState.Default)
				{
					if(selCount == 0)
					{
						selRect = comm.m_State.Bounds;
					}
					else
					{
						selRect = Rectangle.Union(selRect, comm.m_State.Bounds);
					}
					
					comm.m_State.m_State = CommandState.Default;
					selCount++;
				}
			}
			// If no command was out of Default, selRect is still Rectangle.Empty when it is passed
			// to Invalidate.
			if(m_Parent != null)
				m_Parent.Invalidate(selRect, true);
		}
		#endregion	

		#region Event Handlers
		/// <summary>
		/// After disposal the base is called without wiring, so no Disposed handler is attached to
		/// a command during teardown.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			if(IsDisposed)
			{
				base.OnInsertComplete(index, value);
				return;
			}

			NCommand comm = value as NCommand;
			// Update parent
			comm.m_Parent	= m_Parent;
			comm.ownerCollection	= this;

			// Remove the command on dispose
			comm.Disposed += new EventHandler(OnCommandDisposed);

			// An image list the command already has takes priority; otherwise it takes the parent
			// command's list, then the parent container's.
			if(comm.m_Properties.AssignedImageList == null)
			{
				if(ParentCommand != null)
					comm.SetImageList(ParentCommand.m_Properties.AssignedImageList);
				else if(m_Parent != null)
					comm.SetImageList(m_Parent.ImageList);
			}

			// In design mode the parent command refreshes completely, so the new child shows at
			// once.
			if(ParentCommand != null && ParentCommand.IsDesignMode)
			{
				ParentCommand.RefreshParent(true, RefreshScope.Total);
			}
			
			// Raising AfterInsert last means its handlers see the command already linked to its
			// parent and owner.
			base.OnInsertComplete(index, value);
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			if(IsDisposed)
			{
				base.OnRemoveComplete(index, value);
				return;
			}
			// Reverses the links made on insert; the -= works with a new delegate because
			// delegates compare equal by target and method.
			NCommand comm = value as NCommand;
			// Update parent
			comm.m_Parent	= null;
			comm.ownerCollection	= null;

			// Stop removing the command on dispose
			comm.Disposed -= new EventHandler(OnCommandDisposed);
			
			base.OnRemoveComplete(index, value);
		}
		/// <summary>
		/// Returns early during collection disposal, where PerformDispose disposes the commands
		/// itself and then clears the list.
		/// </summary>
		private void OnCommandDisposed(object sender, EventArgs e)
		{
			if(IsDisposed)
				return;

			NCommand comm = sender as NCommand;
			// Unhook and remove the command
			comm.Disposed -= new EventHandler(OnCommandDisposed);
			Remove(comm);
		}
		#endregion
	
		#region Overrides
		/// <summary>
		/// Every command's parent is reassigned, to null as well; only a non-null parent gets this
		/// collection back as its CommandItems.
		/// </summary>
		protected internal virtual void SetParent(NCommandParent parent)
		{
			foreach (NCommand comm in this)
			{
				comm.m_Parent = parent;
			}
			
			if(parent == null)
				return;

			parent.CommandItems	= this;
		}
		/// <summary>
		/// Disposes from the end, then Clears, so the list is empty even for commands whose removal
		/// did not happen through the disposed handler.
		/// </summary>
		protected override void PerformDispose()
		{
			// Remove all commands. It should remove the commands from the collection
			for(int i = Count - 1; i >= 0; i--)
				this[i].Dispose();
			Clear();
		}
		#endregion
	}
	#endregion

	#endregion

	#region NCommandContextCollection

	#region Class NCommandContextCollection
	/// <summary>
	/// Class that represents NCommandContextCollection.
	/// </summary>
	[Editor(typeof(NCommandContextCollectionEditor), typeof(UITypeEditor))]
	public class NCommandContextCollection : NCollectionBase
	{
		#region Fields
		[NonSerialized]
		internal NCommandManager	CommandManager;
		[NonSerialized]
		internal NCommandContext	OwnerContext;
		/// <summary>
		/// Not marked NonSerialized, so the setting is serialized with the collection; it is
		/// exposed through UniqueIDOnly.
		/// </summary>
		internal bool				UniqueIdsRequired;
		#endregion

		#region Constructor & Destructor
		public NCommandContextCollection(NCommandContext context)
		{
			CommandManager = null;
			OwnerContext = context;
			
			UniqueIdsRequired	= false;
		}
		#endregion

		#region Collection Methods
		public int Add(NCommandContext context)
		{
			// Ensure not already contained
			if(this.Contains(context))
				return -1;
			
			// When unique IDs are required, a context whose ID matches one already present raises
			// ArgumentException; duplicates by reference return -1 earlier.
			if(UniqueIdsRequired && ContextFromID(context.m_Properties.Id) != null)
				throw new ArgumentException("Only contexts with unique IDs might be added to the Contexts collection.");
				
			// Add to collection
			return List.Add(context);
		}
		public void AddRange(NCommandContext[] contexts)
		{
			foreach(NCommandContext ctx in contexts)
				Add(ctx);
		}
		public void Remove(NCommandContext context)
		{
			// Ensure we contain the context
			if(!this.Contains(context))
				return;
			
			// Remove context
			List.Remove(context);
		}
		#endregion

		#region Public Properties
		public NCommandContext this[int index]
		{
			get
			{
				return List[index] as NCommandContext;
			}
		}
		/// <summary>
		/// Linear scan that returns the first context with a matching ID, or null.
		/// </summary>
		public NCommandContext ContextFromID(int id)
		{
			int count = Count;
			NCommandContext ctx;
			for(int i = 0; i < count; i++)
			{
				ctx = this[i];
				if(ctx.m_Properties.Id == id)
					return ctx;
			}
			return null;
		}
		#endregion

		#region Other Public Methods
		
		public bool Contains(NCommandContext context)
		{
			return List.Contains(context);
		}
		/// <summary>
		/// Matches by ID, not by reference, so a different context with the same ID counts as
		/// contained.
		/// </summary>
		public bool Contains(int contextID)
		{
			return ContextFromID(contextID) != null;
		}
		#endregion

		#region Public Properties
		[Browsable(false)]
		public bool UniqueIDOnly
		{
			get
			{
				return UniqueIdsRequired;
			}
			set
			{
				UniqueIdsRequired = value;
			}
		}
		#endregion
	
		#region Event Handlers
		protected override void OnInsertComplete(int index, object value)
		{
			if(IsDisposed)
			{
				base.OnInsertComplete(index, value);
				return;
			}
			NCommandContext comm = value as NCommandContext;
			comm.ownerCollection		= this;

			// When a command manager is set, a missing image list comes only from its
			// CommandBarsManager, and OwnerContext is not consulted even if that list is null.
			if(CommandManager != null)
			{
				if(comm.m_Properties.AssignedImageList == null)
					comm.m_Properties.AssignedImageList = CommandManager.CommandBarsManager.AssignedImageList;
			}
			else if(comm.m_Properties.AssignedImageList == null && OwnerContext != null)
				comm.m_Properties.AssignedImageList = OwnerContext.m_Properties.AssignedImageList;

			base.OnInsertComplete(index, value);
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			if(IsDisposed)
			{
				base.OnRemoveComplete(index, value);
				return;
			}
			NCommandContext comm = value as NCommandContext;
			comm.ownerCollection = null;
			
			base.OnRemoveComplete(index, value);
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Disposes the contexts from the end but does not clear the list afterwards.
		/// </summary>
		protected override void PerformDispose()
		{
			// Remove all contexts. It should remove them from the collection
			for(int i = Count - 1; i >= 0; i--)
				this[i].Dispose();
		}
		#endregion
	}
	#endregion

	#endregion
}
