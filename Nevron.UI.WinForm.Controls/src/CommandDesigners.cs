using System;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Design-time support of NCommandBarsManager.
	/// </summary>
	public class CommandBarsDesigner : ComponentDesigner
	{
	}

	/// <summary>
	/// Design-time support of NCommand.
	/// </summary>
	public class CommandDesigner : ComponentDesigner
	{
	}

	/// <summary>
	/// Design-time support of NContextMenu.
	/// </summary>
	public class ContextMenuDesigner : ComponentDesigner
	{
	}

	/// <summary>
	/// Design-time support of NToolbar.
	/// </summary>
	public class NToolbarDesigner : ControlDesigner
	{
	}

	/// <summary>
	/// Design-time support of the combo box's edit box.
	/// </summary>
	public class ComboEditBoxDesigner : ControlDesigner
	{
	}

	/// <summary>
	/// Edits an NCommandCollection in the property grid.
	/// </summary>
	public class NCommandCollectionEditor : CollectionEditor
	{
		public NCommandCollectionEditor(Type type) : base(type)
		{
		}
	}

	/// <summary>
	/// Edits an NCommandContextCollection in the property grid.
	/// </summary>
	public class NCommandContextCollectionEditor : CollectionEditor
	{
		public NCommandContextCollectionEditor(Type type) : base(type)
		{
		}
	}
}
