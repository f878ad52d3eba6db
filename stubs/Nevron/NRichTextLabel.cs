// Stand-in for the outside Nevron.UI library's NRichTextLabel: a decorator (fill, stroke and
// padding from the controls library's NDecorator, compiled into the same assembly) that shows its
// Text through one hosted item, laid out in the element bounds. It tells subclasses when the item
// asks for a new layout and when one of its timers ticks, and reports the mouse position.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Utility;

namespace Nevron.UI
{
	public class NRichTextLabel : NDecorator, INTimerCallBack
	{
		#region Properties

		/// <summary>
		/// The mouse position in client coordinates.
		/// </summary>
		public virtual Point ClientMouse
		{
			get { return this.PointToClient(Control.MousePosition); }
		}

		#endregion

		#region Overrides

		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			m_Item = new NUIItem();
			m_Item.Text = this.Text;
			m_Item.LayoutRequested += delegate { this.OnElementLayoutRequested(); };
			this.Element = m_Item;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			m_Item.Text = this.Text;
		}

		#endregion

		#region Implementation

		/// <summary>
		/// Called after the item has asked for a new layout (the item is already placed again).
		/// </summary>
		protected virtual void OnElementLayoutRequested()
		{
		}

		/// <summary>
		/// Called when a timer started for this label through NTimerManager ticks.
		/// </summary>
		protected virtual void ProcessTimerTick(NTimer timer)
		{
		}

		void INTimerCallBack.OnTimerTick(object sender, EventArgs e)
		{
			this.ProcessTimerTick((NTimer)sender);
		}

		#endregion

		#region Fields

		internal NUIItem m_Item;

		#endregion
	}
}
