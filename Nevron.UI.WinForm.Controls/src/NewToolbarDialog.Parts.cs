using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NCommandBarsManager
	{
		/// <summary>
		/// Whether the manager is sited, i.e. edited in a designer.
		/// </summary>
		internal bool HasSite
		{
			get { return Site != null; }
		}
	}

	public partial class NPalette
	{
		/// <summary>
		/// Edits a copy of the palette in a property page; OK takes the changes over.
		/// </summary>
		public DialogResult ShowEditor()
		{
			NPalette copy = GetCopy();
			NPropertyPage page = new NPropertyPage();
			page.Text = "Palette";
			page.EditedObject = copy;
			PropertyPageDialog editor = new PropertyPageDialog(page);
			NUIManager.ApplyPalette(editor, this);
			DialogResult dr = editor.ShowDialog();
			if(dr == DialogResult.OK)
				this.Copy(copy);
			return dr;
		}
	}
}
