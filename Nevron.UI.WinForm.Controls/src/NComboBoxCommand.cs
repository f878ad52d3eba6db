using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Controls
{
	// *****************************************************************************
	/// <summary>
	/// Represent a combobox inside the command bar manualy
	/// </summary>
	// *****************************************************************************
	public class NComboBoxCommand : NControlHostCommand
	{
		// ***********************************************************
		// ****************************** CTors **********************
		// ***********************************************************
		/// <summary>
		/// Initializes a new instance of the NComboBoxCommand class.
		/// </summary>
		public NComboBoxCommand()
		{	// *****************
			NCommandComboBox ctrl = this.CreateComboBox();

			// Set the size of the control
			ctrl.Size = new Size(this.WidthValue, this.HeightValue);
			this.SetControl(ctrl);
			// Height is set after SetControl, and the control was sized from the values at that
			// point, so the new 22 takes effect only on later layout.
			HeightValue = 22;
			// *****************
		}

		// ***********************************************************
		// ***************************** Methods *********************
		// ***********************************************************			
		protected virtual NCommandComboBox CreateComboBox()
		{		// *****************
			return new NCommandComboBox(this);
			// *****************
		}
		protected virtual bool ShouldSerializeItems()
		{		// *****************
			NComboBox ctrl = this.m_Control as NComboBox;
			// Assumes the hosted control is an NComboBox; only a non-empty list is serialized.
			return ctrl.m_List.Items.Count > 0;
			// *****************
		}

		/// <summary>
		/// This member overrides NCommand.Clone
		/// Use it to create a copy of this command
		/// </summary>
		/// <returns>A clone of this NCommand object</returns>
		public override object Clone()
		{		// *****************
			// Call the base member
			NComboBoxCommand cmd = base.Clone() as NComboBoxCommand;

			// Set the commands of the source control
			cmd.HostedControl.InitFromCombo(this.HostedControl);
			
			return cmd;
			// *****************
		}

		/// <summary>
		/// Creates a clone control of the hosted control
		/// This method is overriden by NComboBoxCommand
		/// </summary>
		protected override Control CloneControl()
		{		// *****************
			// A bare control for the clone; Clone then copies the items with InitFromCombo.
			return new NCommandComboBox(this);
			// *****************
		}

		protected internal override NCommand CloneForPendant(NCommand from)
		{		// *****************
			// Pendants are made only from combo box commands; any other kind returns null.
			if(!(from is NComboBoxCommand))
				return null;
			
			NCommand cmd;
			cmd = this.Clone() as NComboBoxCommand;
			// Marks the clone as a pendant and stores its source, which NCommandComboBox.WndProc
			// reads to route clicks to the source.
			cmd.m_State.l11lllI1II = true;
			cmd.m_Properties.l1II1lIIl = from;

			return cmd;
			// *****************
		}

		/// <summary>
		/// Called to update the hosted control with the data from the
		/// current context
		/// Only for internal use
		/// </summary>
		protected internal override void UpdateFromContext()
		{		// *****************
			// A context must exist
			NComboBoxCommandContext context = this.m_Context as NComboBoxCommandContext;

			if(context == null)
				return; 

			NComboBox ctrl = this.m_Control as NComboBox;
			ctrl.InitFromCombo(context.lI1llI1Il);
			this.WidthValue = context.lIIl1I;
			this.HeightValue = context.lIIlllIlI;
		}		
		// *****************


		// ***********************************************************
		// ************************** Handlers ***********************
		// ***********************************************************
		protected internal override void OnKeyDown(Keys keys)
		{		// *****************
			NComboBox ctrl = this.m_Control as NComboBox;
		
			switch(keys)
			{	case Keys.Down :
					ctrl.DropRequested = true;
					// Sets a drop request before entering the loop so the loop opens the list at
					// once.
					ctrl.EnterLoop();
					break;
			}
			// *****************
		}
		protected internal override void OnMouseDown(MouseEventArgs e)
		{		// *****************
			NComboBox ctrl = this.m_Control as NComboBox;

			// Don't allow opening of the dropdown list if the listbox is empty
			if(ctrl.m_List.Items.Count == 0)
				return;
			
			ctrl.DropRequested = true;
			// Lets the list take the release of the click that opened it.
			ctrl.MouseReleasedInDrop = true;
			ctrl.EnterLoop();
			// *****************
		}
		/// <summary>
		/// Called when the NComboBox is hovered
		/// </summary>
		protected internal override void OnSelect()
		{		// *****************
			NComboBox ctrl = this.m_Control as NComboBox;
			ctrl.m_State = InteractiveState.Hovered;
			ctrl.Invalidate(true);
			ctrl.Update();
			// *****************
		}
		/// <summary>
		/// Called when the NComboBox is unhovered
		/// </summary>
		protected internal override void OnDeselect()
		{		// *****************
			NComboBox ctrl = this.m_Control as NComboBox;
			
			// Keeps the hover look while the box has focus or is dropped, so it does not clear in
			// the middle of an edit.
			if(ctrl.ContainsFocus || ctrl.Dropped)
				return;

			ctrl.SetState(InteractiveState.Default);
			ctrl.Invalidate(true);
			ctrl.Update();
			// *****************
		}

		/// <summary>
		/// This member overrides NCommand.GetSerializationData.
		/// Use it to write the command to XML
		/// </summary>
		/// <returns>An instance of NSerializationData class that holds serialization data for this command</returns>
		public override NSerializationData GetSerializationData()
		{		// *****************
			ComboBoxCommandData data = new ComboBoxCommandData();
			data.Command = this;
			return data;
			// *****************
		}

		protected internal override void UpdateTooltip()
		{		// *****************
			if(this.m_Parent == null || !this.m_Parent.TooltipsEnabled)
				return;

			NComboBox ctrl = this.m_Control as NComboBox;

			// No tooltip is shown while the list is open or the loop is running, so it does not
			// cover the list.
			if(ctrl.Dropped || ctrl.LoopActive)
			{	NCommandParent.Tooltip.RemoveTooltip(true);
				return;
			}
			base.UpdateTooltip();
			// *****************
		}

		protected internal override void SetLocation(Point pt)
		{		// *****************
			// Guards against layout calls arriving after dispose or before the control is
			// attached.
			if(this.isDisposed || this.m_Control == null)
				return;

			base.SetLocation(pt);
			// *****************
		}

		/// <summary>
		/// Called when a keyboard shortcut maps to the comman
		/// </summary>
		protected internal override void OnShortcut()
		{		// *****************
			NComboBox ctrl = this.m_Control as NComboBox;
			
			// Open the drop-down
			ctrl.DropRequested = true;
			ctrl.EnterLoop();
			// *****************
		}
		/// <summary>
		/// Sets the ImageList object for the command the command
		/// </summary>
		/// <param name="list"></param>
		protected internal override void SetImageList( System.Windows.Forms.ImageList list )
		{		// *****************
			base.SetImageList(list);

			NComboBox ctrl = this.m_Control as NComboBox;

			if(ctrl == null)
				return;

			// The list also gets the image list, so its items can draw images from it.
			ctrl.m_List.assignedImageList = list;
			// *****************
		}
		
		// ***********************************************************
		// *************************** Properties ********************
		// ***********************************************************		
		/// <summary>
		/// Gets the NCommandComboBox control hosted by the command
		/// </summary>
		[Description("Gets the NCommandComboBox control hosted by the command.")]
		[DefaultValue(null)]
		[Category("Nevron.CommandBars")]
		[Browsable(false)]
		public NCommandComboBox HostedControl
		{
			get{ return this.m_Control as NCommandComboBox; }
			// The hosted control is fixed; assigning it only shows a message and changes nothing.
			set{ System.Windows.Forms.MessageBox.Show("You are not allowed to change the control of the predefined NComboBoxCommand!", "Nevron.CommandBars" , MessageBoxButtons.OK, MessageBoxIcon.Error); }
		}
		[Browsable(false)]
		[DefaultValue(false)]
		public override bool Focused
		{
			get
			{
				NComboBox ctrl = this.m_Control as NComboBox;

				// Counts as focused while the drop loop runs, even when real focus is elsewhere.
				if(ctrl.LoopActive)
					return true;

				return ctrl.ContainsFocus;
			}
		}
		[Description("Gets the ListBox.ObjectCollection for the hosted NComboBox.")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Nevron.ComboBoxCommand")]
		public NListBoxItemCollection Items
		{
			get
			{	NComboBox ctrl = this.m_Control as NComboBox;
				return ctrl.m_List.Items;
			}
		}

		/// <summary>
		/// Gets or Sets a value whether the NComboBox object will have an edit portion
		/// </summary>
		[Category("Nevron.ComboBoxCommand")]
		[DefaultValue(false)]
		[Description("Gets or sets a value whether the NComboBox object will have an edit portion.")]
		public bool Editable
		{
			get
			{	NComboBox ctrl = this.m_Control as NComboBox;
				return ctrl.EditableFlag;
			} 

			set
			{	NComboBox ctrl = this.m_Control as NComboBox;
				ctrl.Editable = value;
			}
		}

		/// <summary>
		/// Gets or Sets the command context
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public override NCommandContext Context
		{
			get{ return this.m_Context; }
			set
			{	// Validate
				// Rejects any other context type because the code below reads combo-specific
				// fields.
				if(!(value is NComboBoxCommandContext))
					throw new ArgumentException("You may assign only a NComboBoxCommandContext to a NComboBoxCommand!");
				// Call the base member
				base.Context = value;
				// Upate the control
				NComboBox ctrl = this.m_Control as NComboBox;
				NComboBoxCommandContext context = this.m_Context as NComboBoxCommandContext;
				// The control is refreshed only after the base setter has stored the context,
				// since it reads it back from m_Context.
				ctrl.InitFromCombo(context.lI1llI1Il);
				this.HeightValue = context.lIIlllIlI;
				this.WidthValue = context.lIIl1I;
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Nevron.ComboBoxCommand")]
		[Description("Gets the common properties of the drop-down listbox part.")]
		public NListBoxProperties ListProperties
		{
			get
			{
				return ((NComboBox) m_Control).ListSettings;
			}
			set
			{	
				// Null is rejected before the control check, so it throws even when no control is
				// hosted.
				if(value == null)
					throw new ArgumentException("Cannot specify null as ListProperties.");

				NComboBox ctrl = this.m_Control as NComboBox;

				if(ctrl == null)
					return;

				ctrl.ListProperties = value;
			}
		}
		
		[Nevron.Utility.NObfuscatorVisibleAttribute(false)]
		private bool ShouldSerializeListProperties()
		{
			NComboBox ctrl = this.m_Control as NComboBox;

			if(ctrl == null)
				return false;

			// Returns false when no control is hosted, so designer serialization skips the
			// property.
			return Nevron.UI.NUISystem.ShouldSerializeObject(ctrl.ListSettings);
		}

		// *****************
	}
}
