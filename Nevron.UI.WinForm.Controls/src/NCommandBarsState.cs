/*
 * Saves and restores the state of a command bars manager with BinaryFormatter: its toolbars,
 * ribbon contexts, ranges, image lists, palette and shortcut. NCommandBarsState is the entry
 * point. It asks the manager for an NCommandBarsManagerData, sets flags that choose which sections
 * to capture, and serializes that graph to a file or stream. Loading reads the graph back through
 * a type binder and pushes it into the manager. Each data class copies fields from a live object
 * in SaveData and back into one in LoadData, and CreateObject builds a new instance of the saved
 * runtime type before loading it. Links to live objects are never serialized, so a data object
 * needs its manager reattached before LoadData. Image lists and contexts are referred to by index
 * and ID, so they must be restored before the toolbars and commands that use them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region CommandBarsmanagerData

	/// <summary>
	/// Snapshot of a whole manager, holding one data object per toolbar and context plus the ranges
	/// and wrapped image lists.
	/// </summary>
	[Serializable]
	public class NCommandBarsManagerData : NCommandBarsData
	{
		#region Constructors
		/// <summary>
		/// Every list starts empty so the Save and Load helpers can call Clear and Count without
		/// null checks.
		/// </summary>
		public NCommandBarsManagerData()
		{
			m_arrToolbarsData	= new ArrayList();
			m_arrRanges			= new ArrayList();
			m_arrContexts		= new ArrayList();
			m_arrContexts		= new ArrayList();
			m_arrImageLists		= new ArrayList();
			
			// With None, SaveData and LoadData return at once until a caller sets the flags.
			m_Flags = NCommandBarsState.Flags.None;
		}
		#endregion

		#region Implementation
		/// <summary>
		/// The type, palette and shortcut are captured whenever any flag is set, and each flag bit
		/// adds one section. For example, flags 10 (Toolbars 2 | Ranges 8) give 10 &amp; 2 == 2 and
		/// 10 &amp; 8 == 8, so toolbars and ranges are saved while image lists and contexts are
		/// not.
		/// </summary>
		public override void SaveData()
		{
			if(CommandBarsManager == null || m_Flags == NCommandBarsState.Flags.None)
				return;

			m_Type		= CommandBarsManager.GetType();
			m_Palette   = CommandBarsManager.m_Palette;
			m_Shortcut  = CommandBarsManager.m_Shortcut;

			if((m_Flags & NCommandBarsState.Flags.ImageLists) == NCommandBarsState.Flags.ImageLists)
				SaveImageLists();
			if((m_Flags & NCommandBarsState.Flags.Ranges) == NCommandBarsState.Flags.Ranges)
				SaveRanges();
			if((m_Flags & NCommandBarsState.Flags.Contexts) == NCommandBarsState.Flags.Contexts)
				SaveContexts(); 
			if((m_Flags & NCommandBarsState.Flags.Toolbars) == NCommandBarsState.Flags.Toolbars)
				SaveToolbarsData();
		}
		/// <summary>
		/// The palette is copied into the manager's existing palette object, while the shortcut is
		/// replaced. Each chosen section clears the manager's live list before refilling it, so a
		/// load replaces that section rather than merging into it. Image lists come first and
		/// contexts before toolbars, because toolbars, contexts and commands look up image lists by
		/// index and commands look up their context by ID.
		/// </summary>
		public override void LoadData()
		{
			if(CommandBarsManager == null || m_Flags == NCommandBarsState.Flags.None)
				return;

			CommandBarsManager.m_Palette.Copy(m_Palette);
			CommandBarsManager.m_Shortcut = m_Shortcut;

			// The manager stays hidden while its lists are emptied and rebuilt, and is shown again
			// once all sections are done.
			CommandBarsManager.Hide();

			if((m_Flags & NCommandBarsState.Flags.ImageLists) == NCommandBarsState.Flags.ImageLists)
			{
				CommandBarsManager.m_arrImageLists.Clear();
				LoadImageLists();
			}

			if((m_Flags & NCommandBarsState.Flags.Ranges) == NCommandBarsState.Flags.Ranges)
			{
				CommandBarsManager.m_Ribbon.m_arrRanges.Clear();
				LoadRanges();
			}
			
			if((m_Flags & NCommandBarsState.Flags.Contexts) == NCommandBarsState.Flags.Contexts)
			{
				CommandBarsManager.m_Ribbon.m_arrContexts.Clear();
				LoadContexts();
			}
						
			if((m_Flags & NCommandBarsState.Flags.Toolbars) == NCommandBarsState.Flags.Toolbars)
			{
				CommandBarsManager.m_arrToolbars.Clear();
				LoadToolbarsData();
			}
			
			CommandBarsManager.Show();
		}
		
		/// <summary>
		/// Manager data restores into an existing manager and never builds one, so there is nothing
		/// to create.
		/// </summary>
		public override object CreateObject()
		{
			return null;
		}

		/// <summary>
		/// Each toolbar supplies its own data type through GetSerializationData. The manager is
		/// attached before SaveData because toolbar data returns without saving anything when it
		/// has no manager.
		/// </summary>
		protected virtual void SaveToolbarsData()
		{
			m_arrToolbarsData.Clear();
			NDockingToolbarData data;

			int count = CommandBarsManager.m_arrToolbars.Count;
			
			NDockingToolbar toolbar;

			for(int i = 0; i < count; i++)
			{
				toolbar                 = CommandBarsManager.m_arrToolbars[i];
				data                    = (NDockingToolbarData)toolbar.GetSerializationData();
				data.CommandBarsManager = CommandBarsManager;
				data.SaveData();

				m_arrToolbarsData.Add(data);
			}
		}
		/// <summary>
		/// Works in two passes. The first pass creates each toolbar from its saved type, loads its
		/// settings and appends it to the manager in saved order. The second pass then places those
		/// toolbars, which relies on index i in m_arrToolbars matching entry i in
		/// m_arrToolbarsData. That match holds because LoadData cleared the manager's list before
		/// calling this method.
		/// </summary>
		protected virtual void LoadToolbarsData()
		{
			int count = m_arrToolbarsData.Count;

			NDockingToolbar toolbar;
			NDockingToolbarData data;

			for(int i = 0; i < count; i++)
			{
				data            = (NDockingToolbarData)m_arrToolbarsData[i];
				data.CommandBarsManager = CommandBarsManager;

				// Passing true lets a toolbar type with a non-public parameterless constructor be
				// created.
				toolbar = (NDockingToolbar)Activator.CreateInstance(data.m_Type, true);

				data.DockingToolbar = toolbar;
				data.LoadData();

				// A toolbar saved as floating has DockStyle.None, so it takes the dock style
				// recorded in its saved Layout instead.
				if(data.m_DockStyle != DockStyle.None)
					toolbar.m_DockStyle = data.m_DockStyle;
				else 
					toolbar.m_DockStyle = data.Layout.m_DockStyle;
				
				CommandBarsManager.m_arrToolbars.Add(toolbar);
			}


			// Dock layout is suspended so that each row change and insert does not trigger its own
			// layout pass; it is resumed after a single UpdateLayout.
			CommandBarsManager.SuspendDocksLayout();

			count = m_arrToolbarsData.Count;
			for(int i = 0; i < count; i++)
			{
				toolbar = CommandBarsManager.m_arrToolbars[i];
				data    = (NDockingToolbarData)m_arrToolbarsData[i];
			
				toolbar.RowIndex    = data.RowIndex;

				if(data.m_DockStyle == DockStyle.None)
					toolbar.Dock              = DockStyle.None;
				else
					toolbar.m_Panel.InsertChildAt(toolbar, data.ToolbarIndex);

				toolbar.Visible     = data.m_bVisible;
			}

			CommandBarsManager.UpdateLayout();
			CommandBarsManager.ResumeDocksLayout(true);		
		}

		/// <summary>
		/// The range objects themselves go into the saved graph, so no separate data type is needed
		/// for them.
		/// </summary>
		protected virtual void SaveRanges()
		{
			m_arrRanges.Clear();

			int count = CommandBarsManager.m_Ribbon.m_arrRanges.Count;

			for(int i = 0; i < count; i++)
				m_arrRanges.Add(CommandBarsManager.m_Ribbon.m_arrRanges[i]);	
		}
		/// <summary>
		/// Ranges are appended in saved order to the ribbon list that LoadData has just cleared.
		/// </summary>
		protected virtual void LoadRanges()
		{
			int count = m_arrRanges.Count;
			
			for(int i = 0; i < count; i++)
				CommandBarsManager.m_Ribbon.m_arrRanges.Add(m_arrRanges[i] as NRange);	
		}
		/// <summary>
		/// Same pattern as toolbars: each context produces its own data type. The manager is needed
		/// so the context's image list can be stored as an index.
		/// </summary>
		protected virtual void SaveContexts()
		{
			m_arrContexts.Clear();

			int count = CommandBarsManager.m_Ribbon.m_arrContexts.Count;

			NCommandContext			context;
			NCommandContextData		data;

			for(int i = 0; i < count; i++)
			{
				context			    = CommandBarsManager.m_Ribbon.m_arrContexts[i];
				data                = (NCommandContextData)context.GetSerializationData();
				data.Manager        = CommandBarsManager;
				data.SaveData();
				m_arrContexts.Add(data);
			}
		}
		/// <summary>
		/// The first pass creates every context through its data's CreateObject, in saved order.
		/// Nested context IDs can only be resolved once all contexts exist, because a context may
		/// refer to one that was saved after it, so that work is left to the second pass.
		/// </summary>
		protected virtual void LoadContexts()
		{
			NCommandContext context;

			int count			= m_arrContexts.Count;
			NCommandContextData data;
	
			for(int i = 0; i < count; i++)
			{
				data			= (NCommandContextData)m_arrContexts[i];
				context			= (NCommandContext)Activator.CreateInstance(data.m_Type, true);
				data.Manager	= CommandBarsManager;

				CommandBarsManager.m_Ribbon.m_arrContexts.Add(data.CreateObject() as NCommandContext);
			}
			
			// Index i of the ribbon's context list matches saved entry i, because LoadData cleared
			// that list before the first pass filled it.
			for(int i = 0; i < count; i++)
			{
				data			= (NCommandContextData)m_arrContexts[i];
				context			= CommandBarsManager.m_Ribbon.m_arrContexts[i];
				data.Manager	= CommandBarsManager;
				data.Context	= context;
				data.ResolveNestedContexts();
			}
				
		}
		/// <summary>
		/// Each position in this list is the image list index that toolbars, contexts and commands
		/// record through GetImageListIndex. LoadImageLists appends in the same order, so the saved
		/// indexes still point at the right lists.
		/// </summary>
		protected virtual void SaveImageLists()
		{
			m_arrImageLists.Clear();
			int count = CommandBarsManager.m_arrImageLists.Count; 

			for(int i = 0; i < count; i++)
				m_arrImageLists.Add(new NImageListData(CommandBarsManager.m_arrImageLists[i]));
		}
		protected virtual void LoadImageLists()
		{
			int count = m_arrImageLists.Count;
			NImageListData data;
	
			for(int i = 0; i < count; i++)
			{
				data = (NImageListData)m_arrImageLists[i];
				CommandBarsManager.m_arrImageLists.Add(data.CreateObject() as ImageList);
			}
		}
		#endregion

		#region Fields
		/// <summary>
		/// This field is not written to the stream, so deserialized data has flags None until
		/// NCommandBarsState.LoadData assigns them.
		/// </summary>
		[NonSerialized]
		protected internal NCommandBarsState.Flags m_Flags;
		protected internal NPalette m_Palette;
		/// <summary>
		/// Holds NDockingToolbarData objects, one per toolbar, in the manager's toolbar order.
		/// </summary>
		protected internal ArrayList m_arrToolbarsData;
		protected internal ArrayList m_arrRanges;
		/// <summary>
		/// Holds NCommandContextData objects in the ribbon's context order.
		/// </summary>
		protected internal ArrayList m_arrContexts;
		/// <summary>
		/// Holds NImageListData wrappers in the manager's image list order.
		/// </summary>
		protected internal ArrayList m_arrImageLists;
		protected internal NShortcut m_Shortcut;
		#endregion
	}
	#endregion

	#region CommandBarsState
	/// <summary>
	/// Public front end for persisting a manager. m_Flags chooses the sections and defaults to All.
	/// ManagerData keeps the last data object that was built or read, and Write reuses it.
	/// </summary>
	public class NCommandBarsState
	{
		#region Nested Types
		/// <summary>
		/// The values are single bits so they can be combined; All is 2 + 4 + 8 + 16 = 30. None
		/// makes every save and load return false.
		/// </summary>
		public enum Flags
		{
			None		    = 0,
			Toolbars		= 2,
			Contexts		= 4,
			Ranges			= 8,
			ImageLists		= 16,
			All				= Toolbars | Contexts | Ranges | ImageLists
		}

		/// <summary>
		/// Lets a state read only the types a state is made of: the library's own, enumerations,
		/// array lists, the holder a saved type is written as, and the drawing values and images.
		/// </summary>
		private sealed class StateBinder : SerializationBinder
		{
			/// <summary>
			/// Type.GetType with true throws when the name cannot be resolved. Arrays are judged by
			/// their element type, so Color[] passes just as Color does. A rejected type throws
			/// SerializationException, which aborts Deserialize; Load and Read catch it and return
			/// false.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, true);
				Type checkedType = type.IsArray ? type.GetElementType() : type;

				if (checkedType.Assembly == typeof(NCommandBarsState).Assembly || checkedType.IsEnum || Array.IndexOf(s_StateTypes, checkedType) >= 0)
					return type;

				throw new SerializationException("A command bars state does not hold " + typeName + ".");
			}

			/// <summary>
			/// This type is looked up by name because it is not public.
			/// </summary>
			private static readonly Type[] s_StateTypes = new Type[] { typeof(ArrayList), Type.GetType("System.UnitySerializationHolder"), typeof(Image), typeof(Bitmap), typeof(Color), typeof(Point), typeof(Size), typeof(Rectangle) };
		}
		#endregion

		#region Constructors
		/// <summary>
		/// A state created without flags saves and loads every section.
		/// </summary>
		public NCommandBarsState()
		{
			m_Flags = Flags.All;
		}
		/// <summary>
		/// Chains to the default constructor, so flags are also All here.
		/// </summary>
		public NCommandBarsState(NCommandBarsManager manager) : this()
		{
			this.Manager = manager;
		}
		#endregion

		#region Exposed Methods
		/// <summary>
		/// Returns false without writing when the user cancels the dialog.
		/// </summary>
		public bool	Save()
		{
			SaveFileDialog sfd  = new SaveFileDialog();

			sfd.Title			= "Save CommandBars State:";
			sfd.Filter			= "Command Bars State (*.cbs)|*.cbs";
			sfd.RestoreDirectory= true;
             
			if(sfd.ShowDialog() != DialogResult.OK) 
				return false;

			return Save(sfd.FileName);
		}
		/// <summary>
		/// Uses the current PersistencyFlags.
		/// </summary>
		public bool	Save(string path)
		{
			return Save(path, m_Flags);
		}
		/// <summary>
		/// Builds fresh data from the manager on each call, replacing ManagerData, and copies the
		/// live state into it before serializing. Returns false when there is no manager, when
		/// flags are None, or when opening the file or serializing throws.
		/// </summary>
		public bool Save(string path, Flags flags)
		{
			if(CommandBarsManager == null || flags == Flags.None)
				return false;

			ManagerData				= CommandBarsManager.GetSerializationData() as NCommandBarsManagerData;
			ManagerData.m_Flags		= flags;
			ManagerData.SaveData();

			bool result			= true;

			try
			{
				FileStream      stream;
    			BinaryFormatter formatter;

				formatter		= new BinaryFormatter();
				stream			= File.Open(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				formatter.Serialize(stream, ManagerData);
				stream.Close();
			}
			catch(Exception )
			{
				result = false;
			}

			return result;
		}
		/// <summary>
		/// Reuses ManagerData when an earlier save or load left one, so that object's flags stay in
		/// effect. PersistencyFlags applies only when no data object exists yet. Writing starts at
		/// the stream's current position, and the stream is left open for the caller. Any exception
		/// gives false.
		/// </summary>
		public bool Write(Stream stream)
		{
			try
			{
				if(ManagerData == null)
				{
					ManagerData			= CommandBarsManager.GetSerializationData() as NCommandBarsManagerData;
					ManagerData.m_Flags	= m_Flags;
				}

				ManagerData.SaveData();

    			BinaryFormatter formatter	= new BinaryFormatter();
				formatter.Serialize(stream, ManagerData);
				
				return true;
			}
			catch
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns false when the user cancels the dialog; otherwise loads with the current
		/// PersistencyFlags.
		/// </summary>
		public bool Load()
		{
			OpenFileDialog ofd	= new OpenFileDialog();

			ofd.Title			= "Select CommandBars State:";
			ofd.Filter			= "Command Bars State (*.cbs)|*.cbs";
			ofd.RestoreDirectory= true;
			ofd.Multiselect		= false;
             
			if(ofd.ShowDialog() != DialogResult.OK) 
				return false;

			return Load(ofd.FileName, m_Flags);
		}
		public bool Load(string path)
		{
			return Load(path, m_Flags);
		}
		/// <summary>
		/// Returns false when there is no manager, when flags are None, when the file does not
		/// exist, or when deserializing or the cast fails. Exceptions thrown later, while LoadData
		/// applies the data, are not caught here and reach the caller.
		/// </summary>
		public bool Load(string path, Flags flags)
		{
			if(CommandBarsManager == null || flags == Flags.None)
				return false;

			if(!File.Exists(path))
				return false;

			bool result			= true;
			FileStream      stream = null;

			try
			{
				BinaryFormatter formatter;

				formatter			= new BinaryFormatter();
				// Setting the binder before Deserialize makes every type named in the file go
				// through StateBinder.BindToType.
				formatter.Binder	= new StateBinder();
				stream				= File.Open(path, FileMode.Open, FileAccess.Read);
				object obj				= formatter.Deserialize(stream);
				// A file whose root object is some other allowed type fails this cast; the catch
				// turns that into false.
				ManagerData				= (NCommandBarsManagerData)obj;
				// The manager link is not serialized, so it has to be attached before LoadData can
				// use it.
				ManagerData.CommandBarsManager	= CommandBarsManager;
				stream.Close();
			}
			catch(Exception )
			{
				// A file that is not read as a state is not left open.
				if(stream != null)
					stream.Close();
				result = false;
			}

			if(!result)
				return false;

			LoadData(flags);
			return true;
		}
		/// <summary>
		/// Deserializes from the caller's stream at its current position and applies the result
		/// with PersistencyFlags. Unlike Load, errors raised while applying the data are also
		/// caught and return false. The stream is not closed.
		/// </summary>
		public bool	Read(Stream stream)
		{
			try
			{
				BinaryFormatter formatter	= new BinaryFormatter();
				formatter.Binder			= new StateBinder();
				ManagerData					= (NCommandBarsManagerData)formatter.Deserialize(stream);
				ManagerData.CommandBarsManager	= CommandBarsManager;

				LoadData(m_Flags);

				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Drawing on the panel is suspended only when its window handle exists. Flags are assigned
		/// here because they are not serialized with the data.
		/// </summary>
		internal void LoadData(Flags flags)
		{
			if(CommandBarsManager.m_Panel.IsHandleCreated)
				NControlHelper.BeginUpdate(CommandBarsManager.m_Panel);
			
			CommandBarsManager.Hide();
			ManagerData.m_Flags				= flags;
			ManagerData.LoadData();
			CommandBarsManager.Show();

			if(CommandBarsManager.m_Panel.IsHandleCreated)
				NControlHelper.EndUpdate(CommandBarsManager.m_Panel, true);
		}

		/// <summary>
		/// Returns null for -1, which marks a missing or unregistered list, and for any index past
		/// the end. For example, index 3 with three lists fails 3 &gt; 3 - 1 and gives null.
		/// </summary>
		internal static ImageList GetImageList(NCommandBarsManager manager, int index)
		{
			if(manager.m_arrImageLists == null)
				return null;

			if(index < 0 || index > manager.m_arrImageLists.Count - 1)
				return null;

			return manager.m_arrImageLists[index];
		}
		/// <summary>
		/// Returns -1 for a null image list, for a manager without a list collection, and when
		/// IndexOf does not find the list.
		/// </summary>
		internal static int GetImageListIndex(NCommandBarsManager manager, ImageList imageList)
		{
			if(imageList == null)	return -1;
			if(manager.m_arrImageLists == null)
				return -1;

			return manager.m_arrImageLists.IndexOf(imageList);
		}
		#endregion

		#region Properties
		public  NCommandBarsManager Manager
		{
			get{ return CommandBarsManager; }
			set{ CommandBarsManager = value; }
		}
		/// <summary>
		/// Used by Save(path), both dialog-free and dialog Load overloads, Read, and Write when no
		/// data object exists yet.
		/// </summary>
		public Flags		PersistencyFlags
		{
			set{ m_Flags = value; }
			get{ return m_Flags; }
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal NCommandBarsManager CommandBarsManager;
		/// <summary>
		/// The last data object built by Save or Write, or read by Load or Read.
		/// </summary>
		internal NCommandBarsManagerData ManagerData;
		internal Flags m_Flags;
		#endregion
	}
	#endregion

	#region CommandBarsData

	/// <summary>
	/// Base for every data class here. It carries the manager link, which is not serialized and
	/// must be set again after deserialization before LoadData or CreateObject runs.
	/// </summary>
	[Serializable]
	public abstract class NCommandBarsData : NSerializationData
	{
		#region Constructors
		public NCommandBarsData()
		{
		}
		#endregion
		
		#region Properties
		public NCommandBarsManager Manager
		{
			get{ return CommandBarsManager; }
			set{ CommandBarsManager = value; }
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal NCommandBarsManager	CommandBarsManager;
		#endregion
	}
	#endregion

	#region ContextData

	/// <summary>
	/// Snapshot of one ribbon command context. It stores the context's properties, its image list
	/// as an index, its saved index and the IDs of its nested contexts.
	/// </summary>
	[Serializable]
	public class NCommandContextData : NCommandBarsData
	{
		#region Constructors
		public NCommandContextData()
		{
			m_Properties		= new NCommandProperties();
			NestedContextIds	= new ArrayList();
			m_Context			= null;
		}
		#endregion

		#region Implementation
		/// <summary>
		/// Saves nothing unless both the context and the manager are set, since the image list
		/// index is looked up through the manager.
		/// </summary>
		public override void SaveData()
		{
			if(m_Context == null || CommandBarsManager == null)
				return;

			m_Properties		= m_Context.m_Properties;
			m_Type				= m_Context.GetType();
			ImageListIndex		= NCommandBarsState.GetImageListIndex(CommandBarsManager, m_Context.m_Properties.m_ImageList);
			SavedIndex			= m_Context.m_nIndex;
			SaveNestedContextsIds();
		}
		/// <summary>
		/// Properties are copied into the context's existing properties object. The image list is
		/// restored only when a manager is attached, because the saved value is only an index into
		/// the manager's lists.
		/// </summary>
		public override void LoadData()
		{
			if(m_Context == null)
				return;

			m_Context.m_nIndex						= SavedIndex;
			m_Context.m_Properties.Copy(m_Properties);

			if(CommandBarsManager != null)
				m_Context.SetImageList(NCommandBarsState.GetImageList(CommandBarsManager, ImageListIndex));
		}

		/// <summary>
		/// Returns null when no type was saved, for example when SaveData returned early. Otherwise
		/// it creates the context, with non-public constructors allowed, and fills it through
		/// LoadData.
		/// </summary>
		public override object CreateObject()
		{
			if(m_Type == null)
				return null;

			m_Context = (NCommandContext) Activator.CreateInstance(m_Type, true);
			LoadData();

			return m_Context;
		}

		/// <summary>
		/// Nested contexts are stored as IDs rather than objects, so each context is written only
		/// once, in the manager's context list.
		/// </summary>
		protected virtual void SaveNestedContextsIds()
		{
			NestedContextIds.Clear();
			int count				= m_Context.m_arrContexts.Count;

			NCommandContext context;

			for(int i = 0; i < count; i++)
			{
				context					= m_Context.m_arrContexts[i];
				NestedContextIds.Add(context.m_Properties.m_ID);
			}
		}
		/// <summary>
		/// Each ID is looked up among the manager's ribbon contexts, and an ID with no match is
		/// skipped. Matches are appended to the context's existing nested list, so Context and
		/// Manager must be set first.
		/// </summary>
		protected internal virtual void ResolveNestedContexts()
		{
			int count				= NestedContextIds.Count;

			int id;
			NCommandContext context;

			for(int i = 0; i < count; i++)
			{
				id						= (int)NestedContextIds[i];
				context					= CommandBarsManager.m_Ribbon.m_arrContexts.ContextFromID(id);

				if(context != null)
					m_Context.m_arrContexts.Add(context);
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Virtual so the combo box subclass can also pick up the hosted control when a context is
		/// assigned.
		/// </summary>
		public virtual NCommandContext Context
		{
			get{ return m_Context; }
			set{ m_Context = value; }
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal NCommandContext m_Context;

		internal NCommandProperties m_Properties;

		internal ArrayList NestedContextIds;

		/// <summary>
		/// Position in the manager's image list collection, or -1 for none.
		/// </summary>
		internal int ImageListIndex;
		internal int SavedIndex;
		#endregion									 
	}

	#endregion

	#region ComboBoxContextData
	/// <summary>
	/// Adds the drop-down size and the hosted combo box's own data to a context snapshot.
	/// </summary>
	[Serializable]
	internal class ComboBoxContextData : NCommandContextData
	{
		internal ComboBoxContextData()
		{
		}

		/// <summary>
		/// Drop-down sizes are saved even when the base method returned early for lack of a
		/// manager. Combo box data is saved only once HostedComboBox has been set, through the
		/// Context setter or CreateObject.
		/// </summary>
		public override void SaveData()
		{
			if(m_Context == null)
				return;

			base.SaveData();

			// The cast throws if the context is not an NComboBoxCommandContext.
			NComboBoxCommandContext context = (NComboBoxCommandContext)m_Context;

			DropDownWidth			= context.m_DropDownWidth;
			DropDownHeight			= context.m_DropDownMaxHeight;

			if(HostedComboBox == null)
				return;

			ComboBoxData			= (NComboBoxData)HostedComboBox.GetSerializationData();
			ComboBoxData.ComboBox	= HostedComboBox;
			ComboBoxData.SaveData();
		}
		/// <summary>
		/// Restores the base properties first, then the drop-down sizes, then hands the saved combo
		/// box data to the hosted control.
		/// </summary>
		public override void LoadData()
		{
			if(m_Context == null)
				return;

			base.LoadData();

			NComboBoxCommandContext context = (NComboBoxCommandContext)m_Context;

			if(context == null)
				return;

			context.m_DropDownWidth		= DropDownWidth;
			context.m_DropDownMaxHeight	= DropDownHeight;

			if(ComboBoxData == null)
				return;
			
			ComboBoxData.ComboBox	= HostedComboBox;
			ComboBoxData.LoadData();
		}

		/// <summary>
		/// HostedComboBox is taken from the new context before LoadData runs, so the saved combo
		/// box data has a target.
		/// </summary>
		public override object CreateObject()
		{
			if(m_Type == null)
				return null;

			m_Context = (NCommandContext) Activator.CreateInstance(m_Type, true);
			HostedComboBox = ((NComboBoxCommandContext)m_Context).m_HostedControl;
			LoadData();

			return m_Context;
		}

		/// <summary>
		/// Assigning a context also captures its hosted combo box; the cast throws for any other
		/// context type.
		/// </summary>
		public override NCommandContext Context
		{
			get
			{
				return base.Context;
			}
			set
			{
				m_Context					= value;

				if(m_Context == null)
					return;

				HostedComboBox				= ((NComboBoxCommandContext)m_Context).m_HostedControl;
			}
		}

		#region Fields
		
		internal int DropDownWidth;
		internal int DropDownHeight;

		/// <summary>
		/// Serialized with the context, while the live combo box below is not.
		/// </summary>
		internal NComboBoxData ComboBoxData;

		[NonSerialized]
		internal NComboBox HostedComboBox;
		#endregion
	}
	#endregion

	#region CommandData
	/// <summary>
	/// Snapshot of one command. It stores the command's properties, its visibility, its context as
	/// an ID, its image list as an index and its child commands, each as its own data object.
	/// </summary>
	[Serializable]
	public class NCommandData : NCommandBarsData
	{
		#region Constructors
		public NCommandData()
		{
			NestedCommandsData		= new ArrayList();
			m_Properties			= new NCommandProperties();
		}
		#endregion

		#region Implementation
		/// <summary>
		/// ContextId is -1 when the command has no context. Without a manager, ImageListIndex is
		/// not computed and keeps its previous value.
		/// </summary>
		public override void SaveData()
		{
			if(BoundCommand == null)
				return;

			m_Type                  = BoundCommand.GetType();
			
			m_Properties			= BoundCommand.m_Properties;

			m_bVisible				= BoundCommand.m_Properties.m_bVisible;
			
			ContextId				= BoundCommand.m_Context == null ? -1 : BoundCommand.m_Context.m_Properties.m_ID;

			if(CommandBarsManager != null)
			{
				ImageListIndex		= NCommandBarsState.GetImageListIndex(CommandBarsManager, BoundCommand.m_Properties.m_ImageList);
			}

			SaveNestedCommandsData();
		}
		/// <summary>
		/// Visibility is reapplied after Copy. With a manager attached, the image list is restored
		/// and a command whose saved context ID still exists is added to that context and refreshed
		/// from it. This is why the manager restores contexts before toolbars.
		/// </summary>
		public override void LoadData()
		{
			if(BoundCommand == null)
				return;

			BoundCommand.m_Properties.Copy(m_Properties);
			BoundCommand.m_Properties.m_bVisible		= m_bVisible;
			
			if(CommandBarsManager != null)
			{
				BoundCommand.SetImageList(NCommandBarsState.GetImageList(CommandBarsManager, ImageListIndex));
			
				if(ContextId != -1)
				{
					NCommandContext context = CommandBarsManager.m_Ribbon.m_arrContexts.ContextFromID(ContextId);
					if(context != null)
					{
						context.AddCommand(BoundCommand);
						BoundCommand.UpdateFromContext();
					}
				}
			}
		
			LoadNestedCommandsData();
		}

		/// <summary>
		/// Returns null when no type was saved. Otherwise it creates the command, with non-public
		/// constructors allowed, and loads it, including its children.
		/// </summary>
		public override object CreateObject()
		{
			if(m_Type == null)
				return null;

			BoundCommand = (NCommand) Activator.CreateInstance(m_Type, true);
			LoadData();

			return BoundCommand;
		}

		/// <summary>
		/// Saves children recursively; each child chooses its own data type through
		/// GetSerializationData.
		/// </summary>
		protected virtual void SaveNestedCommandsData()
		{
			NestedCommandsData.Clear();
			NCommandData	data;
			NCommand		command;

			int count						= BoundCommand.childCommands.Count;

			for(int i = 0; i < count; i++)
			{
				command						= BoundCommand.childCommands[i];
				data						= (NCommandData)command.GetSerializationData();
				data.Manager				= CommandBarsManager;
				data.SaveData();
				NestedCommandsData.Add(data);
			}
		}
		/// <summary>
		/// The manager is passed down before CreateObject, so image lists and contexts resolve at
		/// every nesting level.
		/// </summary>
		protected virtual void LoadNestedCommandsData()
		{
			int count						= NestedCommandsData.Count;
			NCommandData	data;

			for(int i = 0; i < count; i++)
			{
				data						= (NCommandData)NestedCommandsData[i];
				data.CommandBarsManager		= CommandBarsManager;
				BoundCommand.childCommands.Add(data.CreateObject() as NCommand);
			}		
		}
		#endregion

		#region Properties
		public virtual NCommand Command
		{
			get{ return BoundCommand; }
			set{ BoundCommand = value; }
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal NCommand BoundCommand;

		internal NCommandProperties m_Properties;

		internal ArrayList NestedCommandsData;

		/// <summary>
		/// -1 means the command had no context.
		/// </summary>
		internal int ContextId;
		internal int ImageListIndex;
		internal bool m_bVisible;
		#endregion
	}
	#endregion

	#region ControlHostCommandData
	/// <summary>
	/// Adds the exceed behavior and the width and height values of a control-hosting command.
	/// </summary>
	[Serializable]
	public class NControlHostCommandData : NCommandData
	{
		#region Constructors
		public NControlHostCommandData()
		{
		}
		#endregion
	
		#region Implementation
		/// <summary>
		/// When the bound command is not an NControlHostCommand, the base data is still saved and
		/// only these extra values are skipped.
		/// </summary>
		public override void SaveData()
		{
			if(BoundCommand == null)
				return;

			base.SaveData();

			NControlHostCommand cmd = BoundCommand as NControlHostCommand;

			if(cmd == null)
				return;

			ExceedBounds			= cmd.ExceedBehavior;
			DropDownWidth			= cmd.WidthValue;
			DropDownHeight			= cmd.HeightValue;
		}
		/// <summary>
		/// Unlike the base class, this method does nothing at all without a manager.
		/// </summary>
		public override void LoadData()
		{
			if(BoundCommand == null || CommandBarsManager == null)
				return;

			base.LoadData();

			NControlHostCommand cmd = BoundCommand as NControlHostCommand;

			if(cmd == null)
				return;

			cmd.ExceedBehavior			= ExceedBounds;
			cmd.WidthValue				= DropDownWidth;
			cmd.HeightValue				= DropDownHeight;
		}
		#endregion

		#region Fields
		internal int DropDownWidth;
		internal int DropDownHeight;
		internal ExceedBoundsLogic ExceedBounds;
		#endregion
	}
	#endregion

	#region FlatCommandData

	/// <summary>
	/// Empty overrides mean child commands are neither saved nor restored for this data type.
	/// </summary>
	[Serializable]
	internal class FlatCommandData : NCommandData
	{
		internal FlatCommandData()
		{
		}

		protected override void SaveNestedCommandsData()
		{}
		protected override void LoadNestedCommandsData()
		{}
	}
	#endregion
	
	#region ComboBoxCommandData
	/// <summary>
	/// Adds the hosted combo box's own data to a control-host command snapshot.
	/// </summary>
	[Serializable]
	internal class ComboBoxCommandData : NControlHostCommandData
	{
		internal ComboBoxCommandData()
		{
		}

		/// <summary>
		/// Combo box state is captured only when HostedComboBox has been set, through the Command
		/// setter or CreateObject.
		/// </summary>
		public override void SaveData()
		{
			if(BoundCommand == null)
				return;

			base.SaveData();

			if(HostedComboBox == null)
				return;

			ComboBoxData			= (NComboBoxData)HostedComboBox.GetSerializationData();
			ComboBoxData.SaveData();
		}
		public override void LoadData()
		{
			if(BoundCommand == null)
				return;

			base.LoadData();

			if(ComboBoxData == null)
				return;
			ComboBoxData.ComboBox	= HostedComboBox;
			ComboBoxData.LoadData();
		}

		/// <summary>
		/// HostedComboBox is taken from the new command before LoadData runs, so the saved combo
		/// data has a target.
		/// </summary>
		public override object CreateObject()
		{
			if(m_Type == null)
				return null;

			BoundCommand = (NCommand) Activator.CreateInstance(m_Type, true);
			HostedComboBox = ((NComboBoxCommand)BoundCommand).HostedControl;
			LoadData();

			return BoundCommand;
		}

		/// <summary>
		/// Assigning a command also captures its hosted combo box; the cast throws for any other
		/// command type.
		/// </summary>
		public override NCommand Command
		{
			get
			{
				return base.Command;
			}
			set
			{
				BoundCommand				= value;

				if(BoundCommand == null)
					return;

				HostedComboBox				= ((NComboBoxCommand)BoundCommand).HostedControl;
			}
		}
		#region Fields
		
		internal NComboBoxData ComboBoxData;

		[NonSerialized]
		internal NComboBox HostedComboBox;
		#endregion
	}
	#endregion

	
	#region DockingToolbarData

	/// <summary>
	/// Snapshot of one docking toolbar: its position, flags, text, commands, and either its dock
	/// placement or its floating layout and bounds.
	/// </summary>
	[Serializable]
	public class NDockingToolbarData : NCommandBarsData
	{
		#region Constructors
		public NDockingToolbarData()
		{
			NestedCommandsData = new ArrayList();
		}
		#endregion

		#region Implementation
		/// <summary>
		/// A floating toolbar (DockStyle.None) stores its Layout. A docked one stores its index in
		/// its panel's toolbar list instead. Desktop bounds are read only for a floating toolbar
		/// whose parent is set, and that parent is cast to ToolbarHostForm.
		/// </summary>
		public override void SaveData()
		{
			if(DockingToolbar == null || CommandBarsManager == null)
				return;

			m_Type              = DockingToolbar.GetType();
			Location            = DockingToolbar.m_Location;
			RowIndex            = DockingToolbar.RowIndex;
			DockPosition        = DockingToolbar.m_ColumnIndex;
			m_DockStyle		    = DockingToolbar.m_DockStyle;
			IsFixed			    = DockingToolbar.IsFixed;
			m_bVisible		    = DockingToolbar.Visible;
			m_sText			    = DockingToolbar.Text;
			AllowHide		    = DockingToolbar.m_bAllowHide;
			AllowFloat		    = DockingToolbar.m_bAllowFloat;
			AllowDock		    = DockingToolbar.m_bAllowDock;
			AllowResize		    = DockingToolbar.m_bAllowResize;
			AllowClose		    = DockingToolbar.m_bAllowClose;
			ShowGrip		    = DockingToolbar.m_bShowGrip;
			ShowCaption		    = DockingToolbar.m_bShowCaption;
			LockSize		    = DockingToolbar.m_bLockSize;
			LockPosition	    = DockingToolbar.m_bLockPosition;

			
			if(m_DockStyle == DockStyle.None)
				Layout			= DockingToolbar.m_Layout;
			else
				ToolbarIndex	= DockingToolbar.m_Panel.m_arrToolbars.IndexOf(DockingToolbar);

			ImageListIndex		= NCommandBarsState.GetImageListIndex(CommandBarsManager, DockingToolbar.m_ImageList);

			SaveCommandsData();

			if(DockingToolbar.m_DockStyle != DockStyle.None)
				return;

			if(DockingToolbar.Parent != null)
				DesktopBounds = ((ToolbarHostForm)DockingToolbar.Parent).DesktopBounds;
		}
		/// <summary>
		/// Row, visibility and final docking are not applied here; the manager's LoadToolbarsData
		/// sets them once every toolbar exists. The text is set after the commands are added.
		/// </summary>
		public override void LoadData()
		{
			if(DockingToolbar == null || CommandBarsManager == null)
				return;

			DockingToolbar.m_Location		= Location;
			DockingToolbar.m_ColumnIndex    = DockPosition;
			DockingToolbar.m_ImageList		= NCommandBarsState.GetImageList(CommandBarsManager, ImageListIndex);

			DockingToolbar.m_bFixed			= IsFixed;
			DockingToolbar.m_bAllowHide		= AllowHide;
			DockingToolbar.m_bAllowFloat	= AllowFloat;
			DockingToolbar.m_bAllowDock		= AllowDock;
			DockingToolbar.m_bAllowResize	= AllowResize;
			DockingToolbar.m_bAllowClose	= AllowClose;
			DockingToolbar.m_bShowGrip		= ShowGrip;
			DockingToolbar.m_bShowCaption	= ShowCaption;
			DockingToolbar.m_bLockSize		= LockSize;
			DockingToolbar.m_bLockPosition	= LockPosition;

			LoadCommandsData();

			DockingToolbar.Text             = m_sText;

			if(m_DockStyle != DockStyle.None)
				return;
		
			// For a floating toolbar, the float state is told to ignore layout and use the saved
			// desktop bounds.
			DockingToolbar.m_FloatState.m_IgnoreLayout		 = true;
			DockingToolbar.m_FloatState.m_DesktopBounds		 = DesktopBounds;
		}

		/// <summary>
		/// Returns null when no type was saved. Otherwise it creates the toolbar, with non-public
		/// constructors allowed, and loads it.
		/// </summary>
		public override object CreateObject()
		{
			if(m_Type == null)
				return null;

			DockingToolbar = (NDockingToolbar) Activator.CreateInstance(m_Type, true);
			LoadData();

			return DockingToolbar;
		}

		protected virtual void SaveCommandsData()
		{
			NestedCommandsData.Clear();
			NCommandData	data;
			NCommand		cmd;

			int count						= DockingToolbar.m_arrCommands.Count;

			for(int i = 0; i < count; i++)
			{
				cmd						    = DockingToolbar.m_arrCommands[i];
					
				// Commands that are not of the standard kind are left out of the saved state.
				if(!cmd.IsStandardKind)
					continue;

				data						= (NCommandData)cmd.GetSerializationData();
				data.Manager				= CommandBarsManager;
				data.SaveData();
				NestedCommandsData.Add(data);
			}
		}
		/// <summary>
		/// Restored commands are appended after any commands the new toolbar already holds.
		/// </summary>
		protected virtual void LoadCommandsData()
		{
			int count						= NestedCommandsData.Count;
			NCommandData	data;

			for(int i = 0; i < count; i++)
			{
				data						= (NCommandData)NestedCommandsData[i];
				data.Manager				= CommandBarsManager;
				DockingToolbar.m_arrCommands.Add(data.CreateObject() as NCommand);
			}		
		}
		#endregion

		#region Properties

		public NDockingToolbar Toolbar
		{
			get{ return DockingToolbar; }
			set{ DockingToolbar = value; }
		}
		#endregion

		#region Fields
		[NonSerialized]
		internal NDockingToolbar    DockingToolbar;
		internal Point              Location;
		internal string             m_sText;
		internal int                RowIndex;
		/// <summary>
		/// Meaningful only for a docked toolbar.
		/// </summary>
		internal int                ToolbarIndex;
		internal int                DockPosition;
		internal int                ImageListIndex;
		internal bool				IsFixed;
		internal bool				m_bVisible;
		internal DockStyle          m_DockStyle;
		/// <summary>
		/// Set only for a floating toolbar that had a parent form.
		/// </summary>
		internal Rectangle          DesktopBounds;
		internal bool				AllowHide;
		internal bool				AllowFloat;
		internal bool				AllowDock;
		internal bool				AllowResize;
		internal bool				AllowClose;
		internal bool				ShowGrip;
		internal bool				ShowCaption;
		internal bool				LockSize;
		internal bool				LockPosition;
		internal ArrayList          NestedCommandsData;
		/// <summary>
		/// Set only for a floating toolbar; LoadToolbarsData reads its dock style for such
		/// toolbars.
		/// </summary>
		internal ToolbarLayout		Layout;
		#endregion
	}

	#endregion

}
