using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NColorCommandGroup
	/// <summary>
	/// A color command group.
	/// </summary>
	[ToolboxItem(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	internal partial class ColorCommandGroup : NCommandGroup
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public ColorCommandGroup()
		{
			this.ShouldMeasure = false;
			this.m_Properties.m_AllowHover = false;
			this.ownsPaint = true;
			this.ownsMeasure = true;
			this.m_Properties.m_Customizable = false;
		}
		#endregion

		#region Events
		/// <summary>
		/// A single key object shared by every instance finds this event's handlers in the Events
		/// list.
		/// </summary>
		private static object ColorChangedEvent;

		/// <summary>
		/// Leaverages the base class Events property to add support for a ColorChanged event
		/// </summary>
		public event EventHandler ColorChanged
		{
			add { Events.AddHandler(ColorChangedEvent, value); }
			remove { Events.RemoveHandler(ColorChangedEvent, value); }
		}
		/// <summary>
		/// This method Raises the ColorChanged event
		/// </summary>
		protected virtual void OnColorChanged()
		{
			EventHandler handler = Events[ColorChangedEvent] as EventHandler;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
		/// <summary>
		/// For internal use.
		/// </summary>
		private void OnPaneColorChanged( object sender, EventArgs e)
		{
			this.OnColorChanged();
		}
		#endregion

		#region Static Constructor
		static ColorCommandGroup()
		{
			ColorChangedEvent = new object();
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the color of the underlying color pane.
		/// </summary>
		public Color Color
		{
			get
			{
				NColorPane pane = this.m_Control as NColorPane;
				return pane.m_Color;
			}
			set
			{
				NColorPane pane = this.m_Control as NColorPane;
				pane.SetColor(value);
			}
		}
		#endregion

		#region Methods
		public override object Clone()
		{
			// The clone takes neither the current colour nor the ColorChanged subscribers.
			return new ColorCommandGroup();
		}
		#endregion
	}
	#endregion
}
