using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region CustomizeForm
	/// <summary>
	/// The window a command bars manager opens to customize its bars: pages for the toolbars, the
	/// commands and the options, and a property grid that shows the command selected on a bar.
	/// Closing it ends the customization.
	/// </summary>
	internal class CustomizeForm : Form
	{
		internal CustomizeForm(NCommandBarsManager manager)
		{
			m_Manager = manager;

			Text = "Customize";
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 320);

			m_tabControl = new TabControl();
			m_tabControl.Dock = DockStyle.Fill;

			m_tabPageToolbars = new TabPage("Toolbars");
			m_ToolbarList = new CheckedListBox();
			m_ToolbarList.Dock = DockStyle.Fill;
			m_ToolbarList.CheckOnClick = true;
			foreach (NToolbar toolbar in manager.DockingToolbars)
				m_ToolbarList.Items.Add(toolbar, toolbar.Visible);
			m_ToolbarList.ItemCheck += new ItemCheckEventHandler(OnToolbarCheck);
			m_tabPageToolbars.Controls.Add(m_ToolbarList);
			Button newToolbar = new Button();
			newToolbar.Text = "&New...";
			newToolbar.Dock = DockStyle.Bottom;
			newToolbar.Click += new EventHandler(OnNewToolbarClick);
			m_tabPageToolbars.Controls.Add(newToolbar);

			m_tabPageCommands = new TabPage("Commands");
			m_propGrid = new CommandPropertyGrid();
			m_propGrid.Dock = DockStyle.Fill;
			m_tabPageCommands.Controls.Add(m_propGrid);

			m_tabPageOptions = new TabPage("Options");
			PropertyGrid options = new PropertyGrid();
			options.Dock = DockStyle.Fill;
			options.ToolbarVisible = false;
			options.SelectedObject = manager;
			m_tabPageOptions.Controls.Add(options);

			m_tabControl.TabPages.Add(m_tabPageToolbars);
			m_tabControl.TabPages.Add(m_tabPageCommands);
			m_tabControl.TabPages.Add(m_tabPageOptions);

			Button close = new Button();
			close.Text = "Close";
			close.Dock = DockStyle.Bottom;
			close.Click += new EventHandler(OnCloseClick);
			CancelButton = close;

			Controls.Add(m_tabControl);
			Controls.Add(close);
		}

		private void OnToolbarCheck(object sender, ItemCheckEventArgs e)
		{
			((NDockingToolbar)m_ToolbarList.Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
		}

		/// <summary>
		/// Opens the new-toolbar dialog; a toolbar it adds joins the list.
		/// </summary>
		private void OnNewToolbarClick(object sender, EventArgs e)
		{
			using (NewToolbarDialog dialog = new NewToolbarDialog(m_Manager.DockingToolbars))
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				NToolbar toolbar = m_Manager.DockingToolbars[m_Manager.DockingToolbars.Count - 1];
				m_ToolbarList.Items.Add(toolbar, toolbar.Visible);
				// Mono's list paints the added item before it takes the item's check.
				m_ToolbarList.Invalidate();
			}
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Ends the customization: the toolbars stop taking drops and the manager's hooks go.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			foreach (NToolbar toolbar in m_Manager.DockingToolbars)
				toolbar.AllowDrop = false;

			m_Manager.MessageHook.WndProcUnhook();
			m_Manager.MessageHook.RemoveFilter();
			m_Manager.ClearSelectedCommand();
			m_Manager.IsEditing = false;
			m_Manager.CustomizeForm = null;
			NCommandBarsManager.isCustomizing = false;
		}

		/// <summary>
		/// The property grid of the commands page.
		/// </summary>
		internal class CommandPropertyGrid : PropertyGrid
		{
			internal CommandPropertyGrid()
			{
				ToolbarVisible = false;
			}

			internal void EditObject(object obj)
			{
				SelectedObject = obj;
			}
		}

		internal readonly NCommandBarsManager m_Manager;
		internal TabControl m_tabControl;
		internal TabPage m_tabPageToolbars;
		internal TabPage m_tabPageCommands;
		internal TabPage m_tabPageOptions;
		internal CheckedListBox m_ToolbarList;
		internal CommandPropertyGrid m_propGrid;
	}
	#endregion

	#region NCommandBarsEditorConfig
	/// <summary>
	/// Which pages the customize window shows.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NCommandBarsEditorConfig
	{
		public NCommandBarsEditorConfig()
		{
			m_bToolbars = true;
			m_bCommands = true;
			m_bOptions = true;
		}

		[DefaultValue(true)]
		public bool Toolbars
		{
			get { return m_bToolbars; }
			set { m_bToolbars = value; }
		}

		[DefaultValue(true)]
		public bool Commands
		{
			get { return m_bCommands; }
			set { m_bCommands = value; }
		}

		[DefaultValue(true)]
		public bool Options
		{
			get { return m_bOptions; }
			set { m_bOptions = value; }
		}

		internal bool m_bToolbars;
		internal bool m_bCommands;
		internal bool m_bOptions;
	}
	#endregion
}
