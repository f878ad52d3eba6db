using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.Utility;
namespace Nevron.UI.WinForm.Controls
{
	#region NCommandGroup
	/// <summary>
	/// Represents a command group. Command groups contain a collection of commands that work together.
	/// </summary>
	public partial class NCommandGroup : NControlHostCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public NCommandGroup()
		{
			// The size comes from the pane rather than from the width and height values, so the
			// host's own measurement is turned off.
			this.ownsMeasure = true;
			this.ownsPaint = true;
			this.ShouldMeasure = false;
			this.m_Properties.m_AllowHover = false;
			
			// create the internal command pane
			base.SetControl(CreatePaneCore());
		}
		#endregion

		#region IPersistable Implementation
		/// <summary>
		/// Clones this command group.
		/// </summary>
		public override object Clone()
		{
			NCommandPane pane		= this.m_Control as NCommandPane;
			NCommandGroup clone		= new NCommandGroup();
			NCommandPane clonePane	= clone.m_Control as NCommandPane;

			clonePane.PaneStyle		= pane.PaneStyle;
			clonePane.ColumnCount = pane.ColumnCount;

			// Child commands are cloned deeply into the new pane; each clone starts out with its
			// own empty pane.
			foreach(NCommand command in pane.CommandItems)
				clonePane.CommandItems.Add(command.Clone() as NCommand);

			return clone;
		}
		#endregion

		#region Methods
		#region Overridables
		/// <summary>
		/// Filter a message sent to the hosted control.
		/// </summary>
		protected internal override bool FilterControlMessage(ref Message m)
		{
			if (m_Parent == null || m_Parent.IsDisposing)
				return false;

			switch(m.Msg)
			{
				case WM.MOUSEMOVE:
					// hover command
					NCommand hovered = m_Parent.CommandItems[CommandState.DroppedDown];
					if (hovered != null)
						m_Parent.ClearDropped(hovered);

					if (!this.m_Parent.MouseTool.CanProcessInput())
						return false;

					Point pt	= m_Parent.PointToClient(Control.MousePosition);
					MouseEventArgs args = new MouseEventArgs (
						Control.MouseButtons, 
						1, 
						pt.X, 
						pt.Y, 
						0);

					m_Parent.DragDropHandler.OnMouseMove(args);

					// Returning true keeps moves and presses away from the pane, so the parent bar
					// handles hover and dragging.
					return true;
				
				case WM.LBUTTONDOWN:
					if (!this.m_Parent.MouseTool.CanProcessInput())
						return false;

					pt	= m_Parent.PointToClient(Control.MousePosition);
					MouseEventArgs args1 = new MouseEventArgs (
						MouseButtons.Left, 
						1, 
						pt.X, 
						pt.Y, 
						0);

					m_Parent.DragDropHandler.OnMouseDown(args1);

					return true;

				// fix to provide click even without the user
				// clicking on the final cell of a command 
					
				case WM.LBUTTONUP:
				case WM.RBUTTONUP:
				case WM.MBUTTONUP:
					// The click is decided by the command under the pointer when the button is
					// released; returning false still lets the pane see the release.
					this.OnPaneMouseUp(this.m_Control.PointToClient(Control.MousePosition));
					return false;

				default:
					return false;
			}
		}
		/// <summary>
		/// Called by the command container to measure the command.
		/// </summary>
		protected internal override void OnMeasure(MeasureCommandEventArgs args)
		{
			if (m_Control.Parent != m_Parent)
				m_Control.Parent = m_Parent;

			NCommandPane pane = this.m_Control as NCommandPane;

			// The pane is resized to its minimum size so the measured size and the actual control
			// size stay the same.
			Size size = pane.GetMinSize();
			pane.Size	= size;
			args.m_Size = size; 
			// if we are in a popup menu then increase the measured
			// size to left room for the popup menu image column
			if (!(m_Parent is NMenuWindow))
				return;

			NMenuWindow menu = this.m_Parent as NMenuWindow;

			if(!menu.Options.ShowImageColumn)
				return;

			Size imageSize		= m_Parent.ImageSizeValue;
			// Each image column is the image width plus 10; a 16-pixel image gives 26, or 52 when
			// the column is doubled.
			int columnWidth		= imageSize.Width + 10;

			if(menu.Options.DoubleImageColumn)
				columnWidth		*= 2;

			args.m_Size.Width += columnWidth;
		}
		/// <summary>
		/// Method that is called in order to replace the internal with another one.
		/// </summary>
		public override void SetControl(Control c)
		{
			// The group always keeps the pane created in its constructor, so replacing the control
			// is not allowed.
			throw new ArgumentException("The NCommandGroup may hosts only NCommandPane controls.");
		}
		/// <summary>
		/// Performs layout for the command
		/// </summary>
		protected internal override void SetLocation(System.Drawing.Point pt)
		{
			this.m_State.m_Bounds.Location = pt;
			this.m_Control.Location = pt;

			// if the command is in a popup menu we have to move it to the right
			// in order to give room for the popup column
			if(!(m_Parent is NMenuWindow))
				return;

			NMenuWindow parentMenu = m_Parent as NMenuWindow;

			if (parentMenu.IsDisposing)
				// menu is closed; still a control is processing 
				// an windows message - and setting sizes and layout;
				// performance optimization
				return;

			if(!parentMenu.Options.ShowImageColumn)
				return;

			Size imageSize		= m_Parent.ImageSizeValue;
			int columnWidth		= imageSize.Width + 10;

			if(parentMenu.Options.DoubleImageColumn)
				columnWidth		*= 2;
				
			// The shift is the same column width that OnMeasure added, so the pane sits just to
			// the right of the image column.
			this.m_Control.Location = new Point(
				this.m_Control.Left + columnWidth,
				this.m_Control.Top);
		}
		/// <summary>
		/// Called when the mouse is released over the pane.
		/// </summary>
		protected virtual void OnPaneMouseUp(Point pt)
		{
			// we have to implement this functionality as if the user
			// clicks over the pane we covert the mouse up message to
			// a mouse move message
			NCommandPane pane = this.m_Control as NCommandPane;

			if (pane == null)
				return;
			if (pane.IsDisposing)
				return;

			NCommand pCmd = pane.HitTest(pt);
			if (pCmd == null) 
				return;

			// perform the command level code
			pCmd.PerformClick();

			// request loop termination
			NCommandParent top = this.TopLevelParent;

			// After a click the top-level menu loop ends so the menu closes, unless the menu is
			// already being disposed.
			if(!top.IsDisposing && top is INHookProvider)
				((INHookProvider)top).ExitLoop();
		}
		#endregion
		#endregion

		#region Properties
		#region Misc
		/// <summary>
		/// Gets the command collection in the group.
		/// </summary>
		public NCommandCollection Commands
		{
			get
			{
				NCommandPane pane = this.m_Control as NCommandPane;
				return pane.CommandItems;
			}
		} 
		/// <summary>
		/// Gets or sets the number of colums in the command group.
		/// </summary>
		[DefaultValue(0)]
		[CategoryAttribute("Nevron.CommandGroup"),DescriptionAttribute("Gets or sets the number of command colums in the command group.")]
		public int Columns
		{
			get
			{
				NCommandPane pane = this.m_Control as NCommandPane;
				return pane.ColumnCount;
			}
			set
			{
				NCommandPane pane = this.m_Control as NCommandPane;
				pane.ColumnCount = value;

				if (this.m_Parent != null)
					this.m_Parent.UpdateCommands(true, true);
			}
		}
		/// <summary>
		/// Gets or sets the size of a single command in the group.
		/// </summary>
		[CategoryAttribute("Nevron.CommandGroup"),DescriptionAttribute("Gets or sets the size of a single command in the group.")]
		public Size CommandSize
		{
			get
			{
				NCommandPane pane = this.m_Control as NCommandPane;
				return pane.ImageSizeValue;
			}
			set
			{
				// Sizes under 4 pixels on either side are rejected.
				if(value.Width < 4 || value.Height < 4)
					throw new ArgumentException("Minimum command group image size is (4, 4)");

				NCommandPane pane = this.m_Control as NCommandPane;
				pane.ImageSizeValue = value;
			}
		} 
		/// <summary>
		/// Decides wether to serialize the command size of the pane.
		/// </summary>
		[NObfuscatorVisible(false)]
		private bool ShouldSerializeCommandSize()
		{
			NCommandPane pane = this.m_Control as NCommandPane;
			// A size of 16 by 16 counts as the default and is not written out.
			return pane.ImageSizeValue != new Size(16, 16);
		}
		#endregion
		#endregion
	}
	#endregion
}
