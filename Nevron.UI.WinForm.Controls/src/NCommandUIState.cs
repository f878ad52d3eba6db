/*
 * Carries the enabled, checked and image-index values an application proposes for a command. It
 * starts from defaults that match an unchanged command. A handler fills the struct and sets
 * Handled, and Apply then writes the values back and sets Changed only when they differ from the
 * command.
 */
namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Represents the state of a command as seen by the application
	/// </summary>
	public struct NCommandUIState
	{
        #region Static
        public static NCommandUIState Empty = new NCommandUIState(null);
        #endregion

		#region Constructors
		public NCommandUIState(NCommand comm)
		{  
			Enabled = true;
			Checked = false;
			Handled = false;
			Changed = false;
			ImageIndex = -1;
			Command = comm;
			Context = (Command == null) ? null : Command.m_Context;
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Resets the UI state
		/// </summary>
		public void Reset()
		{  
			Enabled = true;
			Checked = false;
			Handled = false;
			Changed = false;
			ImageIndex = -1; 
			Command = null;
			Context = null;
		}
     
		/// <summary>
		/// Copies the state of another state
		/// </summary>
		/// <param name="state"></param>
		public void Copy(NCommandUIState state)
		{   
			Command = state.Command; 
			Context = state.Context;
			Checked = state.Checked;
			Enabled = state.Enabled;
			ImageIndex = state.ImageIndex;
			Handled = state.Handled;
			Changed = state.Changed;		 
		}
		#endregion
 
		#region Fields
		public bool Enabled;
		public bool Checked;
		public int ImageIndex;    
		public bool Handled;
		public bool Changed;
		public NCommand Command; // command instance
		public NCommandContext Context; // command context
		#endregion

		#region Internal Methods
		internal bool HasPendingChanges()
		{
			if(this.Command == null)
				return false;

			// An ImageIndex of -1 means no image is requested, so it never counts as a change. For
			// example, matching Checked and Enabled with ImageIndex -1 gives false even when the
			// command's own index is 3.
			return (this.Checked != Command.isChecked || 
				this.Enabled != Command.isEnabled || 
				this.ImageIndex != -1 && this.Command.m_Properties.m_ImageIndex != this.ImageIndex);
		}
	
		public void Apply()
		{
			if(this.Command == null)
				return;

			// Nothing is written unless a handler set Handled, so an untouched state leaves the
			// command as it is.
			if(this.Handled && this.HasPendingChanges())
			{   
                this.Changed = true;

				// set the appropriate state
				Command.isChecked = this.Checked;
				Command.isEnabled = this.Enabled; 
				if(this.ImageIndex != -1)
					Command.m_Properties.m_ImageIndex = this.ImageIndex;
			}
		}
		#endregion
	}

}
