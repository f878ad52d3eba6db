/*
 * Design-time designer for NTrackBar that limits which edges can be dragged. Edges along the
 * orientation are always sizable. The cross-axis edges are sizable only when the AutoSizeMask
 * lacks that orientation's flag: WidthSizable for horizontal, HeightSizable for vertical.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nevron.GraphicsCore;
using Nevron.UI;
using System.Security.Permissions;

namespace Nevron.UI.WinForm.Controls
{
	internal class NTrackBarDesigner : NButtonDesigner
	{
		#region Constructors
		public NTrackBarDesigner()
		{
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			// trackBar stays null if the component is not an NTrackBar, and SelectionRules then
			// falls back to the base rules.
			trackBar = component as NTrackBar;
		}
		#endregion

		#region Implementation
		public override SelectionRules SelectionRules
		{
			get
			{
				if (trackBar == null)
					return base.SelectionRules;

				SelectionRules rules = SelectionRules.Visible | SelectionRules.Moveable;

				AutoSizeMask autosizemask = trackBar.trackBarElement.AutoSizeMask;
				switch(trackBar.trackBarElement.Orientation)
				{
					case Orientation.Horizontal:
						rules |= SelectionRules.LeftSizeable  | SelectionRules.RightSizeable;
						// Example: a horizontal bar whose mask has no WidthSizable flag also gets
						// top and bottom handles.
						if ((autosizemask & AutoSizeMask.WidthSizable) == 0)						
							rules |= SelectionRules.TopSizeable | SelectionRules.BottomSizeable;
						break;
					case Orientation.Vertical:
						rules |= SelectionRules.TopSizeable | SelectionRules.BottomSizeable;
						if ((autosizemask & AutoSizeMask.HeightSizable) == 0)						
							rules |= SelectionRules.LeftSizeable  | SelectionRules.RightSizeable;
						break;
				}
				return rules;
			}
		}
		#endregion

		#region Fields
		internal NTrackBar trackBar;
		#endregion
	}
}
