using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	#region NControlHostCommand
	/// <summary>
	/// Represents a command that can host a Windows.Forms.Control.
	/// </summary>
	public class NControlHostCommand : NCommand
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public NControlHostCommand()
		{
			// The hosted control draws its own content, so no drop-down arrow is shown even when
			// the command has no children.
			this.m_Properties.m_EmptyArrowVisibility = ShowArrowStyle.Never;
			this.ownsPaint = true;
			this.WidthValue = 120;
			this.HeightValue = 20;
			this.ExceedBehavior = ExceedBoundsLogic.Hide;
			this.SuppressLayout = false;
			this.commandKind = CommandKind.ControlHost;
			this.ShouldMeasure = true;
		}
		#endregion

		#region Events
		#endregion
		
		#region Methods
		#region Overridables
		/// <summary>
		/// Filters a message sent to the hosted control.
		/// </summary>
		protected internal virtual bool FilterControlMessage(ref Message m)
		{
			// A command that is not on a bar lets every message through to the control unchanged.
			if (m_Parent == null)
				return false;

			if (m_Parent.CommandBarsManager != null)
				if(m_Parent.CommandBarsManager.ParentControl == null)
					return false;

			// do not process if the form that owns the control is not active
			if (m_Parent.CommandBarsManager != null && !this.DesignMode)
			{
				// Input that reaches a control on an inactive form first activates that form and
				// is swallowed, so one click never both activates the form and acts on the
				// control.
				Form formOwner = m_Parent.CommandBarsManager.ParentControl.FindForm();
				if (formOwner != null && !formOwner.ContainsFocus && formOwner != Form.ActiveForm)
				{
					// do not process mouse input
					switch(m.Msg)
					{
						// The first button press activates the owning form; returning true keeps
						// the control from seeing this click.
						case WM.LBUTTONDOWN:
						case WM.LBUTTONDBLCLK:
						case WM.RBUTTONDOWN:
						case WM.RBUTTONDBLCLK:
							{
								if (formOwner != null)
									formOwner.Activate();
								return true;
							}
						// Mouse moves over an inactive form are dropped so hover and tooltips do
						// not react while the form is in the background.
						case WM.MOUSEMOVE:
							return true;
						default:
							return false;
					}
				}
			}

			// fix the menus if used during runtime
			if (!this.DesignMode)
			{
				// From here on, run time and design time take separate paths; at run time the
				// control receives every message and the command only watches moves and leaves to
				// keep hover and tooltips in step.
				if (m_Parent.CommandBarsManager == null)
					return false;
				else if (!NCommandBarsManager.s_bWinFormsAssembly)
				{
					switch (m.Msg)
					{
						case WM.MOUSEMOVE:
							this.OnMouseMove();
							break;

						case WM.MOUSELEAVE:
							this.OnMouseLeave();
							break;
					}
					// At run time the message always goes on to the control; the calls above only
					// mirror hover and tooltip state.
					return false;
				}
			}

			// Only design time reaches this point, where the bar handles mouse input so the
			// command can be selected and dragged rather than operating the control.
			Control control = Control.FromHandle(m.HWnd);
			if (control == null)
				return false;

			// convert mouse move to mouse down while designing
			Point pt;
			switch (m.Msg)
			{
				case WM.LBUTTONDOWN:
					pt = m_Parent.PointToClient(Control.MousePosition);
					this.OnDesigningMouseDown(pt);
					return true;
				
				case WM.MOUSEMOVE:
					// A WParam of exactly 1 means only the left button is held; any other button
					// state is swallowed without starting a drag.
					if (m.WParam.ToInt32() != 1)
						return true;

					pt = m_Parent.PointToClient(Control.MousePosition);
					this.OnDesigningMouseMove(pt);
					return true;
				
				default:
					// Every other client mouse message in the range from MOUSEMOVE to
					// MBUTTONDBLCLK is swallowed at design time so the control never reacts to it.
					if (m.Msg >= WM.MOUSEMOVE && m.Msg <= WM.MBUTTONDBLCLK)
						return true;

					switch (m.Msg)
					{
						case WM.SETCURSOR:
						case WM.NCMOUSEHOVER:
						case WM.MOUSEHOVER:
						case WM.NCMOUSELEAVE:
						case WM.MOUSELEAVE:
							return true;
						default:
							return false;
					}
			}
		}
		/// <summary>
		/// Called when the mouse is down on the command at design time.
		/// </summary>
		protected internal virtual void OnDesigningMouseDown(System.Drawing.Point pt)
		{
			// Design-time input is always reported as a single left click, whatever button was
			// used.
			MouseEventArgs args = new MouseEventArgs (MouseButtons.Left, 1, pt.X, pt.Y, 0);
			m_Parent.DragDropHandler.OnMouseDown(args);
		}
		/// <summary>
		/// Called when the mouse is moved on the command ar at designtime.
		/// </summary>
		protected internal virtual void OnDesigningMouseMove(System.Drawing.Point pt)
		{
			MouseEventArgs args = new MouseEventArgs (MouseButtons.Left, 1, pt.X, pt.Y, 0);
			m_Parent.DragDropHandler.OnMouseMove(args);
		}
		/// <summary>
		/// Releases the hosted control.
		/// </summary>
		protected internal virtual void ReleaseControl()
		{
			if (m_Control == null)
				return;

			// The window subclass is detached before the control is unparented, so messages stop
			// passing through this command first.
			this.ControlWindow.ReleaseHandle();
			m_Control.Parent = null;
			m_Control = null;
		}
		/// <summary>
		/// Virtual method, which replaces the current hosted control with a new one.
		/// </summary>
		public virtual void SetControl(Control c)
		{
			// A command without a control has nothing to lay out, so null is rejected outright.
			if (c == null)
				throw new ArgumentException("You may not assign null as a control to a NControlHostCommand");

			// Any earlier control is released first, so only one window handle is ever subclassed
			// by this command.
			this.ReleaseControl();
			
			m_Control = c;

			// assign the proper handle
			this.ControlWindow = new ControlHostWindow(this);
			// Reading Handle creates the window if it does not yet exist, so the filter is in
			// place before the control is shown.
			this.ControlWindow.AssignHandle(c.Handle);
		}
		/// <summary>
		/// Called when the mouse moves over the command.
		/// </summary>
		protected internal virtual void OnMouseMove()
		{
			if (m_Parent == null || m_Parent.IsDisposing)
				return;

			// Update tooltip
			this.UpdateTooltip();

			// Clear hover
			NCommand hovered = m_Parent.CommandItems[CommandState.Hovered];
			// Only one command on the bar may be hovered, so any other hovered command is cleared
			// before this one takes the hover.
			if (hovered != null && hovered != this)
				m_Parent.ClearHovered(hovered);

			// Clear popup
			NCommand dropped = m_Parent.CommandItems[CommandState.DroppedDown];
			// Moving onto the hosted control closes any open drop-down on the same bar.
			if (dropped != null)
				m_Parent.ClearDropped(dropped);

			// Nothing is repainted if the command is already hovered or does not allow hover,
			// which avoids invalidating the bar on every mouse move.
			if (m_State.m_State == CommandState.Hovered || !m_Properties.m_AllowHover)
				return;

			// Hover
			m_State.m_State = CommandState.Hovered;
			m_Parent.Invalidate(m_State.m_Bounds, true);
		}
		/// <summary>
		/// Called when the mouse is pressed over the command.
		/// </summary>
		protected internal virtual void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
		}
		/// <summary>
		/// Called when the mouse is released over the command.
		/// </summary>
		protected internal virtual void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
		}
		/// <summary>
		/// Called when the mouse moves off the command.
		/// </summary>
		protected internal virtual void OnMouseLeave()
		{
			if (m_Parent == null)
				return;

			if (m_Parent.TooltipsEnabled)
				NCommandParent.Tooltip.RemoveTooltip();
		}
		/// <summary>
		/// Called when the user clicks the command with the mouse.
		/// </summary>
		protected internal override void OnSelect()
		{
		}
		/// <summary>
		/// Returns the data used to serialize the command.
		/// </summary>
		public override NSerializationData GetSerializationData()
		{
			NControlHostCommandData data = new NControlHostCommandData();
			data.Command = this;

			return data;
		}
		/// <summary>
		/// Called when the user presses on a key when the parent has focus
		/// </summary>
		/// <param name="keys"></param>
		protected internal virtual void OnKeyDown(Keys keys)
		{
		}
		/// <summary>
		/// Updates the tooltip.
		/// </summary>
		protected internal virtual void UpdateTooltip()
		{
			if (m_Parent == null)
				return;
			if (!m_Parent.TooltipsEnabled)
				return;
			// While the bar holds mouse capture, as it does during a drag, tooltips stay hidden.
			if (m_Parent.Capture)
			{
				// No tooltips while dragging
				NCommandParent.Tooltip.RemoveTooltip();
				return;
			}
			string pTooltip = GetTooltip();
			if (pTooltip == null || pTooltip.Length == 0)
			{
				NCommandParent.Tooltip.RemoveTooltip();
				return;
			}
			else
			{
				// The tooltip is set only while none is showing, so repeated mouse moves do not
				// restart the one already displayed.
				if (!NCommandParent.Tooltip.TooltipWindow.IsShown)
				{
					CommandMouseTool tt = m_Parent.MouseTool;
					if (tt != null)
						tt.SetTooltipCommand(this, pTooltip);

					NCommandParent.Tooltip.SetTooltip(m_Control);
				}
				return;
			}
		}

		/// <summary>
		/// Called by the command bars Draw method. Each command is responsible 
		/// to draw itself on the screen. Here we check if the command bar parent is a menu
		/// in which case we draw the icon in the whole command area.
		/// </summary>
		protected internal override void OnPaint(Graphics g)
		{
			NCommandRenderer renderer = this.Renderer as NCommandRenderer;

			if (renderer == null)
				return;

			// Inside a menu the whole command area is drawn; on a toolbar only a leading group
			// separator is drawn, since the control paints itself.
			if (m_Parent is NMenuWindow)
				renderer.DrawCommand(this, g);
			else if (m_Properties.m_BeginGroup)
			{
				renderer.DrawSeparator(this, g);
			}
		}
		/// <summary>
		/// Called in order to dispose the Command and release its resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The flag is set first so that layout calls arriving during disposal skip the
			// control.
			isDisposed = true;

			// dispose of the hosted control
			if (disposing && m_Control != null)
			{
				// The subclass is detached before disposal so messages from the dying window are
				// not passed to this command.
				ControlWindow.ReleaseHandle();
				m_Control.Dispose();
			}

			base.Dispose (disposing);
		}
		/// <summary>
		/// Performs layout for the command
		/// </summary>
		protected internal override void SetLocation(System.Drawing.Point pt)
		{
			if (isDisposed || m_Control == null)
				return;

			// The control is moved onto the parent window on first layout, and again when the
			// command moves to another bar.
			if (m_Control.Parent != m_Parent)
				m_Control.Parent = m_Parent;

			int x;
			int y = pt.Y;

			// special case menus
			if (m_Parent is NMenuWindow)
			{
				// In a menu the control is right-aligned: with bounds 200 wide and a control 120
				// wide, x is pt.X + 80.
				x = pt.X + this.m_State.m_Bounds.Width - m_Control.Width;
			}
			else
			{
				x = pt.X;
			}

			m_Control.Location = new Point(x, y);

			m_State.m_Bounds.Location = pt;
		}

		protected internal override void SetVisibility(bool visible)
		{
			if (this.m_Control != null)
				this.m_Control.Visible = visible;

			base.SetVisibility(visible);
		}
		/// <summary>
		/// Queries the UI state of the command and applies the enabled state to the hosted control.
		/// </summary>
		protected internal override void OnQueryUIState(ref NCommandUIState state)
		{
			base.OnQueryUIState(ref state);

			// The control's enabled state changes only when a handler answered the UI query.
			if (!state.Handled)
				return;

			if (this.m_Control != null)
				this.m_Control.Enabled = state.Enabled;
		}
		/// <summary>
		/// Sets the enabled state of the command and the hosted control.
		/// </summary>
		protected internal override void SetEnabled(bool value)
		{
			base.SetEnabled(value);

			if (this.m_Control != null)
				this.m_Control.Enabled = value;
		}
		#endregion

		#region IPersistable Implementation
		/// <summary>
		/// Clones the current command instance.
		/// </summary>
		public override object Clone()
		{
			// Only the size settings are copied; the clone gets no hosted control.
			NControlHostCommand command = (base.Clone() as NControlHostCommand);

			command.HeightValue = HeightValue;
			command.WidthValue = WidthValue;

			return command;
		}
		/// <summary>
		/// Clones the hosted control.
		/// </summary>
		protected virtual Control CloneControl()
		{
			Type controlType		= this.m_Control.GetType();
			System.Reflection.ConstructorInfo constructor	= controlType.GetConstructor(Type.EmptyTypes);
			// The clone is a fresh control of the same type built through its parameterless
			// constructor; no property values are copied.
			return constructor.Invoke(null) as Control;
		}
		#endregion
		#endregion

		#region Properties
		#region Overriden
		/// <summary>
		/// Hides the OwnMeasure property, because this class always needs custom measurement.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(true)]
		public override bool OwnMeasure
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
		/// <summary>
		/// Hides the OwnPaint property, because this class always needs custom painting.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(true)]
		public override bool OwnPaint
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
		#endregion

		#region Misc
		/// <summary>
		/// Gets the control hosted by the command.
		/// </summary>
		[CategoryAttribute("Nevron.CommandBars"),DescriptionAttribute("Gets the control hosted by the command.")]
		[DefaultValue(null)]
		[Browsable(false)]
		public Control HostedControl
		{
			get
			{
				return m_Control;
			}
		}
		/// <summary>
		/// Gets a value indicating if the hosted control has input focus.
		/// </summary>
		[DefaultValue(false)]
		[Browsable(false)]
		public virtual bool Focused
		{
			get
			{
				return this.m_Control.ContainsFocus;
			}
		}
		/// <summary>
		/// Gets or sets the prefered width of the hosted control. This value will
		/// be used if the control is resized by a layout operation.
		/// </summary>
		[CategoryAttribute("Nevron.ControlHostCommand"),DescriptionAttribute("Gets or sets the preffered width of the hosted control. This value will be used if the control is resized by a layout operation.")]
		[DefaultValue(120)]
		[NRunTimeBrowsable(true)]
		public int PrefferedWidth
		{
			get
			{
				return WidthValue;
			}
			set
			{
				WidthValue = value;

				if (this.m_Parent != null)
					this.m_Parent.UpdateCommands(true, true);
			}
		}
		/// <summary>
		/// Gets or sets the prefered height of the hosted control. This value will
		/// be used if the control is resized by a layout operation.
		/// </summary>
		[CategoryAttribute("Nevron.ControlHostCommand"),DescriptionAttribute("Gets or sets the preffered height of the hosted control. This value will be used if the control is resized by a layout operation.")]
		[DefaultValue(22)]
		[NRunTimeBrowsable(true)]
		public int PrefferedHeight
		{
			get
			{
				return HeightValue;
			}
			set
			{
				HeightValue = value;

				if (this.m_Parent != null)
					this.m_Parent.UpdateCommands(true, true);
			}
		}
		/// <summary>
		/// Hides the Commands collection because this command do not support
		/// nested commands.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new NCommandCollection Commands
		{
			get 
			{ 
				// Reading this property always throws, because a hosted control takes the place of
				// child commands.
				throw new ArgumentException("A NControlHostCommand does not support nested commands!");
			}
		}
		/// <summary>
		/// Gets or sets the hosted controls text.
		/// </summary>
		[CategoryAttribute("Nevron.ControlHostCommand"),DescriptionAttribute("Gets or sets the text displayed by the hosted control.")]
		[DefaultValue(null)]
		public string ControlText
		{
			get
			{
				if (this.m_Control == null)
					return null;
				else
					return this.m_Control.Text;
			}
			set
			{
				if (this.m_Control == null)
					return;
				else
					this.m_Control.Text = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating how the command will be
		/// treated when it exceeds the allowed bounds.
		/// </summary>
		[DefaultValue(ExceedBoundsLogic.Hide)]
		[CategoryAttribute("Nevron.ControlHostCommand"),DescriptionAttribute("Gets or sets a value indicating how the command will be treated when it exceeds the allowed bounds.")]
		[NRunTimeBrowsable(true)]
		public ExceedBoundsLogic ExceedBoundsLogic
		{
			get
			{
				return ExceedBehavior;
			}
			set
			{
				ExceedBehavior = value;

				if (this.m_Parent != null)
					this.m_Parent.UpdateCommands(true, true);
			}
		}
		/// <summary>
		/// Gets or sets a value whether the command is enabled
		/// </summary>
		[CategoryAttribute("Nevron.Command"), DefaultValue(true)]
		[Description("Gets or sets a value whether the command is enabled.")]
		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				base.Enabled = value;

				if (this.m_Control != null)
					this.m_Control.Enabled = value;
			}
		}
		#endregion

		#region Property Page
		public override NPropertyPage PropertyPage
		{
			get
			{
				ControlHostPropertyPage page = new ControlHostPropertyPage();
				page.InitFromCommand(this);
				return page;
			}
		}
		#endregion

		#endregion

		#region Members
		#region Public / Protected
		/// <summary>
		/// The control and its subclass window belong to the running form and are not serialized.
		/// </summary>
		[NonSerialized]
		internal System.Windows.Forms.Control m_Control;
		
		[NonSerialized]
		internal ControlHostWindow		ControlWindow;

		internal ExceedBoundsLogic	ExceedBehavior;

		internal bool		SuppressLayout;

		internal bool		ShouldMeasure;

		internal int		WidthValue;

		internal int		HeightValue;
		#endregion
		#endregion
	}
	#endregion
}
