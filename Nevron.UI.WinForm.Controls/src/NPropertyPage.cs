using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NPropertyPage
	/// <summary>
	/// A page that edits the properties of one object in a property grid.
	/// </summary>
	[ToolboxItem(false)]
	public class NPropertyPage : UserControl
	{
		public NPropertyPage()
		{
			m_Grid = new PropertyGrid();
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.ToolbarVisible = false;
			Controls.Add(m_Grid);
			Size = new Size(320, 300);
		}

		/// <summary>
		/// The object the page edits.
		/// </summary>
		[Browsable(false)]
		public object EditedObject
		{
			get { return m_Grid.SelectedObject; }
			set { m_Grid.SelectedObject = value; }
		}

		internal readonly PropertyGrid m_Grid;
	}
	#endregion

	#region CommandPropertyPage
	/// <summary>
	/// The property page of a command.
	/// </summary>
	[ToolboxItem(false)]
	public class CommandPropertyPage : NPropertyPage
	{
		internal void l1ll1Il1I(NCommand command)
		{
			Text = command.ToString();
			EditedObject = command;
		}
	}
	#endregion

	#region ControlHostPropertyPage
	/// <summary>
	/// The property page of a control-host command: the command and its hosted control.
	/// </summary>
	[ToolboxItem(false)]
	public class ControlHostPropertyPage : NPropertyPage
	{
		internal void InitFromCommand(NControlHostCommand command)
		{
			Text = command.ToString();
			if (command.m_Control != null)
				m_Grid.SelectedObjects = new object[] { command, command.m_Control };
			else
				EditedObject = command;
		}
	}
	#endregion

	#region MenuOptionsPage
	/// <summary>
	/// The property page of a command's menu options.
	/// </summary>
	[ToolboxItem(false)]
	public class MenuOptionsPage : NPropertyPage
	{
		public MenuOptionsPage(NMenuOptions options)
		{
			Text = "Menu Options";
			EditedObject = options;
		}
	}
	#endregion

	#region PropertyPageDialog
	/// <summary>
	/// A dialog that shows one property page with OK and Cancel buttons.
	/// </summary>
	public class PropertyPageDialog : Form
	{
		public PropertyPageDialog(NPropertyPage page)
		{
			Text = page.Text;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			m_Page = page;
			page.Dock = DockStyle.Fill;

			Panel buttons = new Panel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 36;

			m_OK = new Button();
			m_OK.Text = "OK";
			m_OK.DialogResult = DialogResult.OK;
			m_OK.Location = new Point(page.Width - 168, 6);

			m_Cancel = new Button();
			m_Cancel.Text = "Cancel";
			m_Cancel.DialogResult = DialogResult.Cancel;
			m_Cancel.Location = new Point(page.Width - 84, 6);

			buttons.Controls.Add(m_OK);
			buttons.Controls.Add(m_Cancel);
			AcceptButton = m_OK;
			CancelButton = m_Cancel;

			ClientSize = new Size(page.Width, page.Height + buttons.Height);
			Controls.Add(page);
			Controls.Add(buttons);
		}

		internal readonly NPropertyPage m_Page;
		internal readonly Button m_OK;
		internal readonly Button m_Cancel;
	}
	#endregion
}
