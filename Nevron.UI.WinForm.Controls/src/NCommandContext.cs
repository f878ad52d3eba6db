using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NCommandContext
	/// <summary>
	/// A template for commands: it holds the properties, the enabled and checked state and the nested
	/// contexts of the commands made from it, and passes changes to all of them.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class NCommandContext : Component
	{
		public NCommandContext()
		{
			m_Properties = new NCommandProperties();
			m_arrContexts = new NCommandContextCollection(this);
			l11I1Ill1 = new ArrayList();
			isEnabled = true;
		}

		#region Commands
		/// <summary>
		/// Makes a command from this context, with a child command for every nested context.
		/// </summary>
		public virtual NCommand CreateCommand()
		{
			NCommand comm = new NCommand();
			AddCommand(comm);

			for (int i = 0; i < m_arrContexts.Count; i++)
				comm.childCommands.Add(m_arrContexts[i].CreateCommand());

			return comm;
		}

		/// <summary>
		/// Binds the command to this context: it takes the context's properties and state.
		/// </summary>
		public virtual void AddCommand(NCommand comm)
		{
			if (comm.m_Context == this)
				return;
			if (comm.m_Context != null)
				comm.m_Context.RemoveCommand(comm);

			l11I1Ill1.Add(comm);
			comm.m_Context = this;
			comm.m_Properties.Copy(m_Properties);
			comm.SetEnabled(isEnabled);
			comm.isChecked = isChecked;
			comm.UpdateFromContext();
		}

		public virtual void RemoveCommand(NCommand comm)
		{
			if (comm.m_Context != this)
				return;

			l11I1Ill1.Remove(comm);
			comm.m_Context = null;
		}

		/// <summary>
		/// Runs a click of a command made from this context through the manager's
		/// CommandContextExecuting and CommandContextExecuted events. Returns true when the click was
		/// handled here (cancelled or executed), so that it goes no further.
		/// </summary>
		protected internal virtual bool ExecuteCommand(NCommand comm)
		{
			NCommandBarsManager manager = comm.Manager;
			if (manager == null)
				return false;

			if (!manager.OnCommandContextExecuting(new CommandContextCancelEventArgs(this, comm)))
				return true;

			return manager.OnCommandContextExecuted(new CommandContextEventArgs(this, comm));
		}

		protected internal virtual void SetEnabled(bool value)
		{
			isEnabled = value;
			foreach (NCommand comm in l11I1Ill1)
			{
				comm.SetEnabled(value);
				comm.RefreshParent(false, RefreshScope.Bounds);
			}
		}

		protected internal virtual void SetChecked(bool value)
		{
			isChecked = value;
			foreach (NCommand comm in l11I1Ill1)
			{
				comm.isChecked = value;
				comm.RefreshParent(false, RefreshScope.Bounds);
			}
		}

		protected internal virtual void SetImageList(ImageList list)
		{
			m_Properties.m_ImageList = list;
			foreach (NCommand comm in l11I1Ill1)
				comm.SetImageList(list);
		}

		public virtual NSerializationData GetSerializationData()
		{
			NCommandContextData data = new NCommandContextData();
			data.Context = this;
			return data;
		}
		#endregion

		#region Properties
		[Browsable(false)]
		public bool IsTopLevel
		{
			get { return ownerCollection == null || ownerCollection.OwnerContext == null; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NCommandProperties Properties
		{
			get { return m_Properties; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NCommandContextCollection Contexts
		{
			get { return m_arrContexts; }
		}

		internal virtual ContextType l1ll1I1I1l
		{
			get { return ContextType.Simple; }
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				for (int i = l11I1Ill1.Count - 1; i >= 0; i--)
					RemoveCommand((NCommand)l11I1Ill1[i]);
				if (ownerCollection != null)
					ownerCollection.Remove(this);
			}
			base.Dispose(disposing);
		}

		#region Fields
		internal NCommandProperties m_Properties;
		internal NCommandContextCollection m_arrContexts;
		[NonSerialized]
		internal NCommandContextCollection ownerCollection;
		[NonSerialized]
		internal ArrayList l11I1Ill1;
		internal int m_nIndex;
		internal bool isEnabled;
		internal bool isChecked;
		#endregion
	}
	#endregion

	#region NComboBoxCommandContext
	/// <summary>
	/// A context for combo-box commands: it holds the combo box whose items, width and height the
	/// commands made from it take, and the size of the drop-down list.
	/// </summary>
	[ToolboxItem(false), DesignTimeVisible(false)]
	public class NComboBoxCommandContext : NCommandContext
	{
		public NComboBoxCommandContext()
		{
			m_HostedControl = new NComboBox();
			lIIl1I = 120;
			lIIlllIlI = 21;
		}

		public override NCommand CreateCommand()
		{
			NComboBoxCommand comm = new NComboBoxCommand();
			comm.Context = this;
			return comm;
		}

		public override NSerializationData GetSerializationData()
		{
			ComboBoxContextData data = new ComboBoxContextData();
			data.Context = this;
			return data;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NComboBox ComboBox
		{
			get { return m_HostedControl; }
		}

		[DefaultValue(120)]
		public int Width
		{
			get { return lIIl1I; }
			set { lIIl1I = value; }
		}

		[DefaultValue(21)]
		public int Height
		{
			get { return lIIlllIlI; }
			set { lIIlllIlI = value; }
		}

		internal NComboBox lI1llI1Il
		{
			get { return m_HostedControl; }
		}

		internal override ContextType l1ll1I1I1l
		{
			get { return ContextType.ComboBox; }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_HostedControl.Dispose();
			base.Dispose(disposing);
		}

		internal NComboBox m_HostedControl;
		internal int lIIl1I;
		internal int lIIlllIlI;
		internal int m_DropDownWidth;
		internal int m_DropDownMaxHeight;
	}
	#endregion
}
