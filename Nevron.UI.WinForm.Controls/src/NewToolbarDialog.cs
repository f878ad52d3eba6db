/*
 * Provides the UI pieces of the docking toolbar framework: a fixed-size dialog that asks for a
 * toolbar name, dock side and menu-bar flag and then adds a new toolbar to a collection; a modal
 * type editor for NPalette; a drop-down type editor with a user control for PaletteInheritance
 * flags; and a user control that wraps a PropertyGrid. In the dialog, OnLoad seeds the name
 * through CreateName, and OnOKClick validates the input before calling AddToolbar. AddToolbar
 * builds the toolbar either directly or through the designer host, depending on whether the
 * manager is sited. The inheritance editor builds the control from the current flags, the control
 * shows them in OnLoad, and once the drop-down closes GetValue rebuilds the flags from what is
 * checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

namespace Nevron.UI.WinForm.Controls
{
	#region NNewToolbarEditor
	#region NNewToolbarEditor DOCUMENTATION
	/// <summary>
	/// Represents the window, which is shown whenever you create a new toolbar.
	/// </summary>
	#endregion
	internal class NewToolbarDialog : NForm
	{
		#region Constructors

		/// <summary>
		/// The collection and its CommandBarsManager must be non-null, because both are read here.
		/// The design-mode decision is taken once, at construction, and AddToolbar later relies on
		/// it.
		/// </summary>
		internal NewToolbarDialog(NDockingToolbarCollection coll)
		{	
			InitializeComponent();
			//
			// Attributes
			//

			//Don't allow resizing
			this.Sizable = false;
			this.ShowCaptionImage = false;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;

			//Get the collection
			m_Collection = coll; 

			//Remember whether the manager is sited (design mode)
			inDesignMode = coll.CommandBarsManager.HasSite;
		}
		#endregion

		#region Protected Overrides
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			//Apply the palette
			NUIManager.ApplyPalette(this, m_Collection.CommandBarsManager.m_Palette);
			//Initialize
			m_DockComboBox.SelectedIndex = 0;
			// Selecting index 0 makes GetDockStyle return Top unless the user changes it.
			this.m_NameTextBox.Text = CreateName();
		}
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
		}
		internal override void ValidateLicense()
		{
		}
		#endregion
	
		#region Internal
		/// <summary>
		/// Does no validation of its own and relies on OnOKClick having already checked the name
		/// and the menu-bar rule. At runtime the toolbar is constructed directly with the manager.
		/// In design mode it is created through IDesignerHost.CreateComponent so it becomes a sited
		/// component, and the addition is wrapped in change notifications and a transaction so the
		/// designer records it as one change.
		/// </summary>
		internal void AddToolbar()
		{
			NDockingToolbar toolbar;

			bool bIsMenuBar = m_MenuBarCheckBox.Checked;
			DockStyle dockStyle = GetDockStyle();

			if(!inDesignMode)
			{
				if(bIsMenuBar)
				{
					toolbar = new NMenuBar(m_Collection.CommandBarsManager);
				}
				else
				{
					toolbar = new NDockingToolbar(m_Collection.CommandBarsManager);
				}
				// At runtime AllowDrop comes from a static member of NCommandBarsManager, whereas
				// the design-mode branch always sets it to true.
				toolbar.AllowDrop = NCommandBarsManager.lIIII11Il;
				toolbar.Text = this.m_NameTextBox.Text;
				toolbar.m_DockStyle = dockStyle;
				m_Collection.Add(toolbar);
			}
			else
			{
				IDesignerHost host =  m_Collection.CommandBarsManager.GetServiceInternal(typeof(IDesignerHost))	as IDesignerHost;
				
				DesignerTransaction transaction = host.CreateTransaction("Add Toolbar");
				IComponentChangeService changeService = m_Collection.CommandBarsManager.GetServiceInternal(typeof(IComponentChangeService)) as IComponentChangeService;


				// Changing is raised before the collection is modified and Changed after it.
				// Passing a null member reports the manager as changed as a whole.
				changeService.OnComponentChanging(m_Collection.CommandBarsManager, null);

				if(bIsMenuBar)
				{
					toolbar = host.CreateComponent(typeof(NMenuBar)) as NMenuBar;
				}
				else
				{
					toolbar = host.CreateComponent(typeof(NDockingToolbar)) as NDockingToolbar;
				}

				toolbar.Text = this.m_NameTextBox.Text;
				toolbar.AllowDrop = true;
				toolbar.m_DockStyle = dockStyle;
				m_Collection.Add(toolbar);

				changeService.OnComponentChanged(m_Collection.CommandBarsManager, null, null, null);	
				transaction.Commit();
			}
		}
		/// <summary>
		/// Maps the combo item order set up in InitializeComponent (Top, Left, Bottom, Right) to
		/// DockStyle. Any other index, such as -1 when nothing is selected, falls back to Top.
		/// </summary>
		internal DockStyle GetDockStyle()
		{
			switch( m_DockComboBox.SelectedIndex)
			{
				case 0:{return DockStyle.Top;}
				case 1:{return DockStyle.Left;}
				case 2:{return DockStyle.Bottom;}
				case 3:{return DockStyle.Right;}
			}
			return DockStyle.Top;
		}
		/// <summary>
		/// Counts the toolbars whose Text contains "Custom" anywhere and returns the next number.
		/// For example, toolbars "Standard" and "Custom 1" give i = 2 and the result "Custom 2".
		/// Uniqueness is not checked here; OnOKClick does that check.
		/// </summary>
		internal string CreateName()
		{
			int i = 1;
			for(int j = 0;j < m_Collection.Count;j++)
			{
				//Set a shortcut
				NDockingToolbar toolbar = m_Collection[j];

				if(toolbar.Text.IndexOf("Custom") != -1)
				{
					i++;
				}
			}
			return "Custom " + i.ToString();
		}
		#endregion

		#region Event Handlers

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		/// <summary>
		/// Checks run in a fixed order: empty name, a second menu bar, then a duplicate name. Each
		/// failure shows a message and returns, which leaves the dialog open for correction.
		/// </summary>
		private void OnOKClick(object sender, EventArgs e)
		{
			//Not acceptable TextBox entries
			if(this.m_NameTextBox.Text.Length == 0)
			{
				System.Windows.Forms.MessageBox.Show("Please, enter a toolbar name!","Nevron CommandBars",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// A non-null GetMenu result means the collection already holds a menu bar. Unchecking
			// the box here fires OnMenuBarCheckedChanged, which replaces the name with a generated
			// one.
			if(this.m_MenuBarCheckBox.Checked && m_Collection.GetMenu() != null)
			{
				System.Windows.Forms.MessageBox.Show("The Framework already has a MenuBar!","Nevron.CommandBars",MessageBoxButtons.OK,MessageBoxIcon.Error);
				m_MenuBarCheckBox.Checked = false;
				return;
			}
			string name = this.m_NameTextBox.Text;
			for(int i = 0;i < m_Collection.Count;i++)
			{
				//Set a shortcut
				NToolbar toolbar = m_Collection[i];
                
				// String equality is ordinal and case-sensitive, so "custom 1" is not treated as a
				// duplicate of "Custom 1".
				if(toolbar.Text == name)
				{
                                   
					System.Windows.Forms.MessageBox.Show("A toolbar with the same name already exists! Please, type another name!", "New Toolbar", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.m_NameTextBox.Select();
					return;
				}
			}
			//OK
			AddToolbar();
			// DialogResult is set to OK only after AddToolbar has run, so a caller that sees OK
			// knows a toolbar was added.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		/// <summary>
		/// Toggling the box swaps the name between the fixed "Menu Bar" and a generated name,
		/// discarding anything the user typed. The text is then focused and fully selected so that
		/// typing replaces it.
		/// </summary>
		private void OnMenuBarCheckedChanged(object sender, EventArgs e)
		{
			if(this.m_MenuBarCheckBox.Checked)
			{
				this.m_NameTextBox.Text = "Menu Bar";
			}
			else
			{
				this.m_NameTextBox.Text = CreateName();
			}
			this.m_NameTextBox.Focus();
			this.m_NameTextBox.SelectAll();
		}
		#endregion
	
		#region Fields
		private System.Windows.Forms.Label label1;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList m_ImageList;

		//Services
		[NonSerialized]internal NDockingToolbarCollection m_Collection;
		private NButton m_OKButton;
		private NButton m_CancelButton;
		private NTextBox m_NameTextBox;
		private System.Windows.Forms.Label m_DockLabel;
		private NCheckBox m_MenuBarCheckBox;
		private NComboBox m_DockComboBox;
		//Attributes
		internal bool inDesignMode;
		#endregion

		#region NMenuToolbarEditor.cs - Visual Studio .NET generated code

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
			this.m_OKButton = new NButton();
			this.m_CancelButton = new NButton();
			this.m_NameTextBox = new NTextBox();
			this.m_DockComboBox = new NComboBox();
			this.m_DockLabel = new System.Windows.Forms.Label();
			this.m_MenuBarCheckBox = new NCheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 24);
			this.label1.TabIndex = 0;
			this.label1.Text = "Toolbar &Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_ImageList
			// 
			this.m_ImageList.ImageSize = new System.Drawing.Size(16, 16);
			this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_OKButton
			// 
			this.m_OKButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_OKButton.Location = new System.Drawing.Point(56, 144);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(80, 24);
			this.m_OKButton.TabIndex = 2;
			this.m_OKButton.Text = "&OK";
			this.m_OKButton.Click += new System.EventHandler(this.OnOKClick);
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_CancelButton.Location = new System.Drawing.Point(144, 144);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(80, 24);
			this.m_CancelButton.TabIndex = 3;
			this.m_CancelButton.Text = "&Cancel";
			this.m_CancelButton.Click += new System.EventHandler(this.OnCancelClick);
			// 
			// m_NameTextBox
			// 
			this.m_NameTextBox.Location = new System.Drawing.Point(8, 32);
			this.m_NameTextBox.Name = "m_NameTextBox";
			this.m_NameTextBox.Size = new System.Drawing.Size(216, 21);
			this.m_NameTextBox.TabIndex = 0;
			this.m_NameTextBox.Text = "";
			// 
			// m_DockComboBox
			// 
			this.m_DockComboBox.ListProperties.ColumnOnLeft = false;
			this.m_DockComboBox.Location = new System.Drawing.Point(8, 112);
			this.m_DockComboBox.Name = "m_DockComboBox";
			this.m_DockComboBox.Size = new System.Drawing.Size(216, 22);
			this.m_DockComboBox.TabIndex = 1;
			this.m_DockComboBox.Text = "nComboBox1";
			this.m_DockComboBox.Items.AddRange(new NListBoxItem[] {
			new NListBoxItem(-1, "Top", false),
			new NListBoxItem(-1, "Left", false),
			new NListBoxItem(-1, "Bottom", false),
			new NListBoxItem(-1, "Right", false)});
			// 
			// label2
			// 
			this.m_DockLabel.Location = new System.Drawing.Point(8, 88);
			this.m_DockLabel.Name = "label2";
			this.m_DockLabel.Size = new System.Drawing.Size(56, 24);
			this.m_DockLabel.TabIndex = 3;
			this.m_DockLabel.Text = "&Dock:";
			this.m_DockLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_MenuBarCheckBox
			// 
			this.m_MenuBarCheckBox.Location = new System.Drawing.Point(8, 56);
			this.m_MenuBarCheckBox.Name = "m_MenuBarCheckBox";
			this.m_MenuBarCheckBox.Size = new System.Drawing.Size(96, 24);
			this.m_MenuBarCheckBox.TabIndex = 2;
			this.m_MenuBarCheckBox.Text = "&Menu Bar";
			this.m_MenuBarCheckBox.CheckedChanged += new System.EventHandler(this.OnMenuBarCheckedChanged);
			// 
			// NNewToolbarEditor
			// 
			this.AcceptButton = this.m_OKButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.m_CancelButton;
			this.ClientSize = new System.Drawing.Size(234, 176);
			this.Controls.Add(this.m_MenuBarCheckBox);
			this.Controls.Add(this.m_NameTextBox);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_DockLabel);
			this.Controls.Add(this.m_DockComboBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NNewToolbarEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Toolbar";
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion

	#region NPaletteEditor
	#region NPaletteEditor DOCUMENTATION
	/// <qual>Internal</qual>
	/// <summary>Represents the <see cref="System.Drawing.Design.UITypeEditor"/> of the <see cref="NPalette"/>.</summary>
	#endregion
	internal class PaletteEditor : System.Drawing.Design.UITypeEditor
	{
		#region Constructors
		//Initializes a new instance of the PaletteEditor class
		public PaletteEditor()
		{
		}
		#endregion

		#region Overriden Members
		/// <summary>
		/// Shows the palette editor and notifies the context when the palette was changed.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Returns the same instance it received. The context is notified only when ShowEditor
			// reports OK, so a cancelled edit does not mark the component as changed.
			NPalette palette = (NPalette)value;
			if(palette.ShowEditor() == DialogResult.OK)
			{
				context.OnComponentChanged();
			}
			return palette;
		}
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal makes the property grid show an ellipsis button that opens this editor.
			return System.Drawing.Design.UITypeEditorEditStyle.Modal;
		}
		#endregion
	}
	#endregion

	#region NPaletteInheritanceUITypeEditor
	#region NPaletteInheritanceUITypeEditor DOCUMENTATION
	/// <qual>Internal</qual>
	/// <summary>Represents the <see cref="System.Drawing.Design.UITypeEditor"/> of the <see cref="PaletteInheritance"/>.</summary>
	#endregion
	internal class PaletteInheritanceEditor : ValueEditorBase
	{
		#region Overriden Members
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{			
			// Rejects any other value type before the cast below, which would otherwise throw an
			// InvalidCastException.
			if(!(value is PaletteInheritance))
			{
				throw new System.ArgumentException("You may use this editor for PaletteInheritance only");
			}

			PaletteInheritance flags = (PaletteInheritance)value;
			PaletteInheritanceControl uc = new PaletteInheritanceControl(flags);

			//Apply the palette of the edited instance
			ApplyPalette(context.Instance, uc);
			// DropDownControl blocks until the drop-down closes, so GetValue reads the user's
			// final choices.
			IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			
			svc.DropDownControl(uc);
	
			return uc.GetValue();
		}
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
        }
        #endregion
    }
	#endregion

	#region NPaletteInheritanceUC
	#region NPaletteInheritanceUC DOCUMENTATION
	/// <qual>Internal</qual>
	/// <summary>Presents a <see cref="System.Windows.Forms.UserControl"/>,
	/// which manages drop-down box to manage <see cref="PaletteInheritance"/> enumeration.</summary>
	#endregion
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PaletteInheritanceControl : System.Windows.Forms.UserControl
	{
		#region Form designer
		private NRadioButton m_AllRadioButton;
		private NRadioButton m_NoneRadioButton;
		private NRadioButton m_CustomRadioButton;
		private NCheckBox m_ColorTableCheckBox;
		private NCheckBox m_BlendStyleCheckBox;
		private NCheckBox m_UseThemesCheckBox;

		/// <summary>
		/// Holds only the initial value that OnLoad displays. The UI does not write back to it;
		/// GetValue reads the controls instead.
		/// </summary>
		internal PaletteInheritance inheritance;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		internal PaletteInheritanceControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			inheritance = PaletteInheritance.None;
		}
		internal PaletteInheritanceControl(PaletteInheritance Inheritance)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			//Attribute			
			inheritance = Inheritance;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// All and None are matched exactly. Any other value, including combinations, selects
		/// Custom and ticks one check box per contained flag. Checking Custom fires
		/// OnRadioButton3CheckedChanged, which enables those boxes.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			//Check
			switch(inheritance)
			{
				case PaletteInheritance.All:
				{
					this.m_AllRadioButton.Checked = true;
					break;
				}
				case PaletteInheritance.None:
				{
					this.m_NoneRadioButton.Checked = true;
					break;
				}
				default:
				{
					this.m_CustomRadioButton.Checked = true;
					if((inheritance & PaletteInheritance.ColorTable) == PaletteInheritance.ColorTable)
					{
						this.m_ColorTableCheckBox.Checked = true;
					}
					if((inheritance & PaletteInheritance.BlendStyle) == PaletteInheritance.BlendStyle)
					{
						this.m_BlendStyleCheckBox.Checked = true;
					}
					if((inheritance & PaletteInheritance.UseThemes) == PaletteInheritance.UseThemes)
					{
						this.m_UseThemesCheckBox.Checked = true;
					}
					break;
				}
			}
		}
		#endregion

		#region Definition Methods
		/// <summary>
		/// The All and None radios short-circuit the method. Otherwise the result is built from the
		/// check boxes; for example, Custom with Color Table and Use Themes checked yields
		/// ColorTable | UseThemes. Custom with no boxes checked yields None.
		/// </summary>
		internal PaletteInheritance GetValue()
		{
			//Set a default
			PaletteInheritance flags = PaletteInheritance.None;
			//ALl?
			if(this.m_AllRadioButton.Checked)
			{
				return PaletteInheritance.All;
			}
			//N?
			if(this.m_NoneRadioButton.Checked)
			{
				return PaletteInheritance.None;
			}
			//C?
			if(this.m_ColorTableCheckBox.Checked)
			{
				flags |= PaletteInheritance.ColorTable;
			}
			//B?
			if(this.m_BlendStyleCheckBox.Checked)
			{
				flags |= PaletteInheritance.BlendStyle;
			}
			//U?
			if(this.m_UseThemesCheckBox.Checked)
			{
				flags |= PaletteInheritance.UseThemes;
			}
			//Return it
			return flags;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// The flag check boxes start disabled in InitializeComponent and are usable only while
		/// Custom is checked. Their checked state is kept when they are disabled.
		/// </summary>
		private void OnRadioButton3CheckedChanged(object sender, System.EventArgs e)
		{
			this.m_ColorTableCheckBox.Enabled = 
			this.m_BlendStyleCheckBox.Enabled = 
			this.m_UseThemesCheckBox.Enabled = m_CustomRadioButton.Checked;
		}
		#endregion

		#region NPaletteUC.cs - Visual Studio .NET generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_AllRadioButton = new NRadioButton();
			this.m_NoneRadioButton = new NRadioButton();
			this.m_CustomRadioButton = new NRadioButton();
			this.m_ColorTableCheckBox = new NCheckBox();
			this.m_UseThemesCheckBox = new NCheckBox();
			this.m_BlendStyleCheckBox = new NCheckBox();
			this.SuspendLayout();
			// 
			// m_AllRadioButton
			// 
			this.m_AllRadioButton.Location = new System.Drawing.Point(8, 8);
			this.m_AllRadioButton.Name = "m_AllRadioButton";
			this.m_AllRadioButton.Size = new System.Drawing.Size(56, 24);
			this.m_AllRadioButton.TabIndex = 0;
			this.m_AllRadioButton.Text = "&All";
			// 
			// m_NoneRadioButton
			// 
			this.m_NoneRadioButton.Location = new System.Drawing.Point(8, 32);
			this.m_NoneRadioButton.Name = "m_NoneRadioButton";
			this.m_NoneRadioButton.Size = new System.Drawing.Size(64, 24);
			this.m_NoneRadioButton.TabIndex = 1;
			this.m_NoneRadioButton.Text = "&None";
			// 
			// m_CustomRadioButton
			// 
			this.m_CustomRadioButton.Location = new System.Drawing.Point(8, 56);
			this.m_CustomRadioButton.Name = "m_CustomRadioButton";
			this.m_CustomRadioButton.Size = new System.Drawing.Size(80, 24);
			this.m_CustomRadioButton.TabIndex = 2;
			this.m_CustomRadioButton.Text = "&Custom";
			this.m_CustomRadioButton.CheckedChanged += new System.EventHandler(this.OnRadioButton3CheckedChanged);
			// 
			// m_ColorTableCheckBox
			// 
			this.m_ColorTableCheckBox.Enabled = false;
			this.m_ColorTableCheckBox.Location = new System.Drawing.Point(24, 80);
			this.m_ColorTableCheckBox.Name = "m_ColorTableCheckBox";
			this.m_ColorTableCheckBox.TabIndex = 3;
			this.m_ColorTableCheckBox.Text = "Color &Table";
			// 
			// m_UseThemesCheckBox
			// 
			this.m_UseThemesCheckBox.Enabled = false;
			this.m_UseThemesCheckBox.Location = new System.Drawing.Point(24, 128);
			this.m_UseThemesCheckBox.Name = "m_UseThemesCheckBox";
			this.m_UseThemesCheckBox.TabIndex = 5;
			this.m_UseThemesCheckBox.Text = "&Use Themes";
			// 
			// m_BlendStyleCheckBox
			// 
			this.m_BlendStyleCheckBox.Enabled = false;
			this.m_BlendStyleCheckBox.Location = new System.Drawing.Point(24, 104);
			this.m_BlendStyleCheckBox.Name = "m_BlendStyleCheckBox";
			this.m_BlendStyleCheckBox.TabIndex = 4;
			this.m_BlendStyleCheckBox.Text = "&Blend Style";
			// 
			// NPaletteInheritanceUC
			// 
			this.Controls.Add(this.m_BlendStyleCheckBox);
			this.Controls.Add(this.m_UseThemesCheckBox);
			this.Controls.Add(this.m_ColorTableCheckBox);
			this.Controls.Add(this.m_CustomRadioButton);
			this.Controls.Add(this.m_NoneRadioButton);
			this.Controls.Add(this.m_AllRadioButton);
			this.Name = "NPaletteInheritanceUC";
			this.Size = new System.Drawing.Size(128, 152);
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion

	#region NPropertyEditor
	#region NPropertyEditor DOCUMENTATION
	/// <qual>Internal</qual>
	/// <summary>Represents a property grid,</summary>
	#endregion
	[ToolboxItem(false)]
	public class NPropertyEditor : System.Windows.Forms.UserControl
	{
		#region Mambers
		private System.Windows.Forms.PropertyGrid m_PropertyGrid;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//Initializes a new instance of the NPropertyEditor class
		public NPropertyEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Fill docking makes the editor occupy its whole host container.
			this.Dock = DockStyle.Fill;
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Internal
		//Sets an object to edit
		//obj - The object to edit
		public void EditObject(object obj)
		{
			// The grid shows the properties of the given object. Passing null clears the grid.
			this.m_PropertyGrid.SelectedObject = obj;
		}
		#endregion

		#region NPropertyEditor.cs - Visual Studio .NET generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_PropertyGrid = new System.Windows.Forms.PropertyGrid();
			this.SuspendLayout();
			// 
			// propertyGrid1
			// 
			this.m_PropertyGrid.CommandsVisibleIfAvailable = true;
			this.m_PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_PropertyGrid.LargeButtons = false;
			this.m_PropertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.m_PropertyGrid.Location = new System.Drawing.Point(0, 0);
			this.m_PropertyGrid.Name = "m_PropertyGrid";
			this.m_PropertyGrid.Size = new System.Drawing.Size(280, 224);
			this.m_PropertyGrid.TabIndex = 0;
			this.m_PropertyGrid.Text = "propertyGrid1";
			this.m_PropertyGrid.ToolbarVisible = false;
			this.m_PropertyGrid.ViewBackColor = System.Drawing.SystemColors.Window;
			this.m_PropertyGrid.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// NPropertyEditor
			// 
			this.Controls.Add(this.m_PropertyGrid);
			this.Name = "NPropertyEditor";
			this.Size = new System.Drawing.Size(280, 224);
			this.ResumeLayout(false);

		}
		#endregion
	}
	#endregion
}
