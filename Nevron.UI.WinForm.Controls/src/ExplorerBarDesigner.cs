/*
 * Supplies design-time behavior for NExplorerBar. It switches on the control's designer change
 * notifications, so that scrolling is reported. It also routes mouse hits on the visible scroll
 * bar to the control itself, which lets the control be scrolled while it is being designed.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

namespace Nevron.UI.WinForm.Controls
{
	internal class ExplorerBarDesigner : NParentControlDesigner
	{
		#region Methods
		public override void Initialize(System.ComponentModel.IComponent component)
		{
			base.Initialize(component);

			m_ExplorerBar = component as NExplorerBar;
			// With this flag set, OnScrollBarValueChanged reports each scroll as a component
			// change.
			m_ExplorerBar.NotifyDesignerChanges = true;
		}
		/// <summary>
		/// Override to determine whether the specified point is owned by the designer/System.ComponentModel.Design.IDesigner
		/// </summary>
		
		protected override bool GetHitTest(Point point)
		{
			if (m_ExplorerBar == null || !m_ExplorerBar.ScrollBar.Visible)
				return base.GetHitTest(point);

			// The hit point is in screen coordinates, so the scroll bar bounds are converted
			// before the test. Only points inside the bar count as hits.
			return m_ExplorerBar.RectangleToScreen(m_ExplorerBar.ScrollBar.Bounds).Contains(point);
		}
		#endregion

		#region Fields
		internal NExplorerBar m_ExplorerBar;
		#endregion
	}

}
