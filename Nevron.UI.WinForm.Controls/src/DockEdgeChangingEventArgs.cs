using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;



using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Provides data for an event raised before the dock edge changes.
	/// </summary>
	public class DockEdgeChangingEventArgs : CancelEventArgs
	{
		/// <summary>
		/// Handlers may replace the proposed edge through NewDockEdge. Cancel is inherited from
		/// CancelEventArgs.
		/// </summary>
		internal DockStyle dockEdgeValue;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="newEdge">The new DockEdge of the caption</param>
		public DockEdgeChangingEventArgs(DockStyle newEdge)
		{
			dockEdgeValue = newEdge;
		}

		/// <summary>
		/// Gets or sets the new DockEdge
		/// </summary>
		public DockStyle NewDockEdge
		{
			get
			{
				return dockEdgeValue;
			}
			set
			{
				// No validation is done, so any DockStyle value, including None or Fill, is
				// accepted.
				dockEdgeValue = value;
			}
		}
	}
}
