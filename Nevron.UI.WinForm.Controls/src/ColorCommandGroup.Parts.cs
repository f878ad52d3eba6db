using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	internal partial class ColorCommandGroup
	{
		/// <summary>
		/// The group hosts a colour pane; a colour picked in it raises the group's ColorChanged.
		/// </summary>
		protected override Control CreatePaneCore()
		{
			NColorPane pane = new NColorPane();
			pane.ColorChanged += new System.EventHandler(OnPaneColorChanged);
			return pane;
		}

		/// <summary>
		/// The command measures as its pane.
		/// </summary>
		protected internal override void OnMeasure(MeasureCommandEventArgs args)
		{
			if (m_Control.Parent != m_Parent)
				m_Control.Parent = m_Parent;
			args.m_Size = m_Control.Size;
		}
	}
}
