/*
 * A rich-text label that hosts a child entry control beside it, where CreateEntryControl supplies
 * the child (none in the base, a flat NTextBox in NEntryBox). ElementBounds confines the label to
 * one side according to LabelControlRelation and RightToLeft, and LayoutEntryControl puts the
 * child in the remaining display area. DoPaint fills a rounded frame behind the child. Mouse enter
 * and leave on the container or the child, plus focus enter and leave, move State between Default,
 * Hovered and Pressed; each change reloads colors through InitDefaultColors and repaints. A
 * tooltip is created on mouse enter and disposed on leave.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Nevron.Dom;
using Nevron.UI;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The class is abstract, so it is hidden from the toolbox while subclasses can appear there.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class NEntryContainer : NRichTextLabel
	{
		#region Constructors

		public NEntryContainer() : base()
		{
		}

		#endregion

		#region Overrides

		public override void ApplyPalette(NPalette palette)
		{
			// The base call runs first so that m_Palette holds the new palette before it is
			// forwarded to a palette-aware child.
			base.ApplyPalette(palette);

			INPaletteProvider pal = entryControl as INPaletteProvider;
			if(pal != null)
				pal.ApplyPalette(this.m_Palette);
		}

		public override Rectangle ElementBounds
		{
			get
			{
				// With no child the label takes the full bounds. Otherwise each LabelSize
				// component that is 0 falls back to the item's preferred size and is clamped to
				// the bounds. For example, 200x34 bounds with a preferred 60x16 and
				// LabelBeforeControl give width 60 at the left, or at Right - 60 under
				// right-to-left.
				Rectangle bounds = base.ElementBounds;

				if(entryControl == null)
					return bounds;

				Size deflSize = this.m_Item.PrefferedSize;
				int width = labelSize.Width > 0 ? labelSize.Width : deflSize.Width;
				int height = labelSize.Height > 0 ? labelSize.Height : deflSize.Height;

				width = Math.Min(bounds.Width, width);
				height = Math.Min(bounds.Height, height);

				Rectangle rect = bounds;

				bool rightToLeft = this.RightToLeft == RightToLeft.Yes;
				switch(labelControlRelation)
				{
					case LabelControlRelation.LabelBeforeControl:
					{
						rect.Width = width;
						if(rightToLeft)
							rect.X = bounds.Right - width;

						break;
					}
					case LabelControlRelation.ControlBeforeLabel:
					{
						rect.Width = width;
						if(!rightToLeft)
							rect.X = bounds.Right - width;

						break;
					}
					// Vertical relations change only the height, so the label keeps the full
					// width.
					case LabelControlRelation.LabelAboveControl:
					{
						rect.Height = height;
						break;
					}
					case LabelControlRelation.ControlAboveLabel:
					{
						rect.Height = height;

						rect.Y = bounds.Bottom - height;
						break;
					}
				}

				return rect;
			}
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			this.labelSize = Size.Empty;

			// The child is created once. Hooking its mouse events makes hovering over the child
			// count as hovering over the container.
			entryControl = this.CreateEntryControl();
			if(entryControl != null)
			{
				entryControl.Parent = this;
				entryControl.MouseEnter += new EventHandler(OnEntryControlMouseEnter);
				entryControl.MouseLeave += new EventHandler(OnEntryControlMouseLeave);
			}

			this.interactiveEnabled = true;
			this.labelControlRelation = LabelControlRelation.LabelBeforeControl;

			this.TabStop = true;

			this.m_State = InteractiveState.Default;
			this.clientPadding.All = 2;
			// This stroke value is the corner radius and, halved and rounded, the inset used by
			// DoPaint and the control-bounds methods.
			this.strokeInfo.l1lI1I11II = 5f;
			this.labelControlSpacing = 6;
		}

        protected override Size DefaultSize
        {
            get
            {
                return new Size(200, 34);
            }
        }

		protected override void InitDefaultColors()
		{
			// Default defers to base. Hovered and Pressed load fill and stroke colors from palette
			// entries. Any other state leaves the colors as they are.
			switch(m_State)
			{
				case InteractiveState.Default :
					base.InitDefaultColors();

					return;

				case InteractiveState.Hovered :
				{
					this.fillInfo.l11llIlI1I = m_Palette.m_ColorTable.lIIl1ll1l.Color;
					this.fillInfo.l1lIIIII1I = m_Palette.m_ColorTable.l1llIlIl1.Color;
					this.fillInfo.l1lII1lII1 = m_Palette.m_ColorTable.l1IlIl1l1.Color;

					this.strokeInfo.l11llIlI1I = m_Palette.m_ColorTable.l11Ill1II.Color;
					this.fillInfo.l1lIIIII1I = m_Palette.m_ColorTable.l1llIlIl1.Color;
					this.fillInfo.l1lII1lII1 = m_Palette.m_ColorTable.l1IlIl1l1.Color;

					return;
				}
				case InteractiveState.Pressed :
				{
					this.fillInfo.l11llIlI1I = m_Palette.m_ColorTable.lIIl1ll1l.Color;
					this.fillInfo.l1lIIIII1I = m_Palette.m_ColorTable.l1lIl1l11I.Color;
					this.fillInfo.l1lII1lII1 = m_Palette.m_ColorTable.lIlllIl1.Color;

					this.strokeInfo.l11llIlI1I = m_Palette.m_ColorTable.l11Ill1II.Color;
					this.fillInfo.l1lIIIII1I = m_Palette.m_ColorTable.l1lIl1l11I.Color;
					this.fillInfo.l1lII1lII1 = m_Palette.m_ColorTable.lIlllIl1.Color;

					return;				
				}
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);

			// Setting the child's bounds in LayoutEntryControl can raise layout again, and this
			// flag stops that recursion.
			if(suppressLayout)
				return;

			this.LayoutEntryControl();
		}

		protected override void OnRightToLeftChanged(EventArgs e)
		{
			base.OnRightToLeftChanged(e);

			// A right-to-left change swaps sides, so layout runs again.
			PerformLayout();
		}

		protected override void DoPaint(Graphics g)
		{
			base.DoPaint (g);

			if(entryControl == null)
				return;

			NRectangle rect = new NRectangle(entryControl.Bounds);

			// The frame extends offset pixels around the child on every side and 1 extra pixel
			// upward. The corner radius is passed by ref to CreateRoundedPath, and a null path
			// means nothing is filled.
			int offset = (int)Nevron.Utility.RoundingUtility.Round(strokeInfo.l1lI1I11II / 2.0F);
			int cornerRadius = (int)strokeInfo.l1lI1I11II;
			NRectangle hintRect = new NRectangle(
				rect.X - offset,
				rect.Y - offset - 1,
				rect.Width + 2 * offset,
				rect.Height + 2 * offset + 1);

			System.Drawing.Drawing2D.GraphicsPath path = NPathHelper.CreateRoundedPath(hintRect.ToRectangleF(), ref cornerRadius, strokeInfo.m_Edges);

			if(path == null)
				return;

			SolidBrush textboxBkBrush = new SolidBrush(this.m_Palette.m_ColorTable.l1lll1II.Color);

			g.FillPath(textboxBkBrush, path);	
			textboxBkBrush.Dispose();

			path.Dispose();
		}

		protected override void OnGotFocus(EventArgs e)
		{	
			base.OnGotFocus (e);

			// Focus given to the container is passed on to the child so input goes there.
			if(entryControl != null)
				entryControl.Focus();
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter (e);
			
			// While focus is inside, the state stays Pressed and the container is not a tab stop
			// on its own. OnLeave restores both.
			this.ApplyInteractiveState(InteractiveState.Pressed);
			this.TabStop = false;
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave (e);

			Point p = this.ClientMouse;
			bool hovered = this.ClientRectangle.Contains(p);
			// On leave, the state becomes Hovered if the mouse is still over the control, else
			// Default.
			this.ApplyInteractiveState(hovered ? InteractiveState.Hovered : InteractiveState.Default);
			this.TabStop = true;
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter (e);
	
			this.ProcessMouseEnter(false);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave (e);

			this.ProcessMouseLeave(false);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// Clicking the label area focuses the child, unless focus is already inside.
			if(this.ContainsFocus)
				return;

			if(this.entryControl != null)
				entryControl.Focus();
		}

		protected override void ProcessTimerTick(NTimer timer)
		{
		}

		protected override void OnElementLayoutRequested()
		{
			// A layout request from the element triggers a full control layout, so the child is
			// repositioned too.
			this.PerformLayout();
		}
		#endregion

		#region Protected

		protected virtual void LayoutEntryControl()
		{
			if(entryControl == null)
				return;

			// LayoutElement runs first so that m_Item.Size is current for the bounds methods. The
			// item is suspended while the child moves, and the element is laid out again
			// afterwards.
			this.LayoutElement();

			m_Item.Suspend();

			suppressLayout = true;
			entryControl.Bounds = GetEntryControlBounds();
			suppressLayout = false;

			m_Item.Resume(false);

			this.LayoutElement();
		}

		protected virtual Rectangle GetEntryControlBounds()
		{    	
			bool rightToLeft = this.RightToLeft == RightToLeft.Yes;
			Rectangle rect = Rectangle.Empty;

			// The argument means "control on the left" or "control on top". In left-to-right mode
			// LabelBeforeControl passes false, putting the control on the right. Any unlisted
			// relation yields Rectangle.Empty.
			switch(labelControlRelation)
			{
				case LabelControlRelation.LabelBeforeControl:
					rect = GetHorizontalControlBounds(rightToLeft);
					break;
				case LabelControlRelation.ControlBeforeLabel:
					rect = GetHorizontalControlBounds(!rightToLeft);
					break;
				case LabelControlRelation.LabelAboveControl:
					rect = GetVerticalControlBounds(true);
					break;
				case LabelControlRelation.ControlAboveLabel:
					rect = GetVerticalControlBounds(false);
					break;
			}

			return rect;
		}

		protected virtual void UpdateInteractiveState()
		{
			// When interaction is disabled the state is forced to Default.
			if(!interactiveEnabled)
			{
				ApplyInteractiveState(InteractiveState.Default);
				return;
			}

			bool hovered = this.ClientRectangle.Contains(this.ClientMouse);
			ApplyInteractiveState(hovered ? InteractiveState.Hovered : InteractiveState.Default);
		}

		protected virtual void ApplyInteractiveState(InteractiveState state)
		{
			// Nothing happens when the state is unchanged. Invalidate(true) also repaints
			// children, and is skipped before the handle exists.
			if(m_State == state)
				return;
			m_State = state;
			this.InitDefaultColors();

			//invalidate if the hande has been created
			if(this.IsHandleCreated)
				Invalidate(true);
		}

		protected virtual Control CreateEntryControl()
		{
			// Returning null means no child: ElementBounds returns the full bounds, and layout and
			// the frame painting are skipped.
			return null;
		}
		protected virtual void OnEntryControlMouseEnter(object sender, EventArgs e)
		{
			// Passing true marks the event as coming from the child, so no tooltip is shown for
			// it.
			ProcessMouseEnter(true);
		}
		protected virtual void OnEntryControlMouseLeave(object sender, EventArgs e)
		{
			ProcessMouseLeave(true);
		}
		protected virtual bool CanBeInteractive()
		{
			// Hover feedback needs the parent form to be the active form and focus to be outside,
			// so that a focused, Pressed container keeps its state. It also needs Interactive to
			// be on.
			Form parentForm = this.FindForm();
			if(parentForm == null || parentForm != Form.ActiveForm)
				return false;

			if(this.ContainsFocus)
				return false;

			return this.interactiveEnabled;
		}
		#endregion
		#region State
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public InteractiveState State
		{
			get
			{
				return m_State;
			}
		}
		#endregion

		#region Properties
		[DefaultValue(true)]
		[Description("Gets or sets a value indicating whether the control will be interactive - will display visual cues.")]
		public bool Interactive
		{
			get
			{
				return interactiveEnabled;
			}
			set
			{
				if(interactiveEnabled == value)
					return;

				interactiveEnabled = value;

				// The state is re-evaluated immediately, so turning interaction off drops any
				// hover look.
				this.UpdateInteractiveState();

			}
		}
		[Description("Gets or sets the spacing between the label and the control.")]
		[DefaultValue(6)]
		public int LabelControlSpacing
		{
			get
			{
				return labelControlSpacing;
			}
			set
			{
				// Negative spacing is clamped to 0, and layout runs only on an actual change.
				value = Math.Max(0, value);

				if(labelControlSpacing == value)
					return;

				labelControlSpacing = value;;
				this.PerformLayout();
			}
		}
		/// <summary>
		/// Hidden from the designer and serialization; the child is created in code.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new Control.ControlCollection Controls
		{
			get
			{
				return base.Controls;
			}
		}

		[Description("Gets or sets the relation between the label and control in this entry container.")]
		[DefaultValue(LabelControlRelation.LabelBeforeControl)]
		public LabelControlRelation LabelControlRelation
		{
			get
			{
				return labelControlRelation;
			}
			set
			{
				if(labelControlRelation == value)
					return;

				labelControlRelation = value;

				this.PerformLayout();
			}
		}

		[DefaultValue(null)]
		[Description("Gets or sets the tooltip text to be displayed when the mouse hovers the control.")]
		public string TooltipText
		{
			get
			{
				return tooltipText;
			}
			set
			{
				tooltipText = value;
			}
		}
		[Description("Gets or sets the label size. If empty the preferred one is used.")]
		public Size LabelSize
		{
			get
			{
				return labelSize;
			}
			set
			{
				// Negative components are clamped to 0. A 0 component means ElementBounds uses the
				// preferred size for it.
				value.Width = Math.Max(0, value.Width);
				value.Height = Math.Max(0, value.Height);

				if(labelSize == value)
					return;

				labelSize = value;
				this.PerformLayout();
			}
		}
		private bool ShouldSerializeLabelSize()
		{
			// The size is serialized only when it is not Size.Empty.
			return !this.labelSize.IsEmpty;
		}
		#endregion

		#region Implementation

		internal Rectangle GetHorizontalControlBounds(bool left)
		{
			NSize itemSize = new NSize(m_Item.Size);
			NRectangle clientRect = new NRectangle(this.DisplayRectangle);

			int offset = (int)Nevron.Utility.RoundingUtility.Round(strokeInfo.l1lI1I11II / 2.0F);
			// With offset 3, a display area of 196x30 at (2,2), a 60 px item and spacing 6, the
			// width is 196-60-6-6 = 124 and the height 24. A left control sits at (5,5); a right
			// one at 198-124-3 = 71.
			int controlWidth = Math.Max(0, clientRect.Width - itemSize.Width - 2 * offset - labelControlSpacing);
			int controlHeight = Math.Max(0, clientRect.Height - 2 * offset);

			NPoint controlPoint;
			if(left)
				controlPoint = new NPoint(clientRect.X + offset, clientRect.Y + offset);
			else				
				controlPoint = new NPoint(clientRect.Right - controlWidth - offset, clientRect.Y + offset);

			return new Rectangle(controlPoint.X, controlPoint.Y, controlWidth, controlHeight);
		}

		internal Rectangle GetVerticalControlBounds(bool top)
		{
			NSize itemSize = new NSize(m_Item.Size);
			NRectangle clientRect = new NRectangle(this.DisplayRectangle);

			int offset = (int)Nevron.Utility.RoundingUtility.Round(strokeInfo.l1lI1I11II / 2.0F);
			int controlWidth = Math.Max(0, clientRect.Width - 2 * offset);
			// top = true means the label is above, so the control is placed against the bottom;
			// false puts it at the top.
			int controlHeight = Math.Max(0, clientRect.Height - 2 * offset - itemSize.Height - labelControlSpacing);

			NPoint controlPoint;
			if(top)
				controlPoint = new NPoint(clientRect.X + offset, clientRect.Bottom - offset - controlHeight);
			else				
				controlPoint = new NPoint(clientRect.X + offset, clientRect.Y + offset);

			return new Rectangle(controlPoint.X, controlPoint.Y, controlWidth, controlHeight);
		}

		internal void ProcessMouseEnter(bool entryControlHovered)
		{
			// Only entering the container itself creates a tooltip.
			if(!entryControlHovered)
				SetTooltip();

			if(CanBeInteractive())
				this.ApplyInteractiveState(InteractiveState.Hovered);
		}

		internal void ProcessMouseLeave(bool entryControlHovered)
		{
			// The tooltip is disposed on leaving either the container or the child.
			if(this.tooltip != null)
			{
				tooltip.Dispose();
				tooltip = null;
			}

			if(CanBeInteractive())
				this.ApplyInteractiveState(InteractiveState.Default);
		}


		internal void SetTooltip()
		{
			// Does nothing for empty text, or when a tooltip already exists.
			if(this.tooltipText == null || this.tooltipText.Length == 0)
				return;

			if(tooltip != null)
				return;

			tooltip = new NTooltip();
			tooltip.Content.Text = tooltipText;
			tooltip.SetTooltip(this);
		}
		#endregion

		#region Fields

		/// <summary>
		/// The Default, Hovered or Pressed state that chooses the colors in InitDefaultColors.
		/// </summary>
		internal InteractiveState m_State;
		internal bool interactiveEnabled;
		internal Control entryControl;
		internal LabelControlRelation labelControlRelation;
		internal int labelControlSpacing;
		internal string tooltipText;
		internal Size labelSize;

		/// <summary>
		/// True only while LayoutEntryControl sets the child's bounds.
		/// </summary>
		[NonSerialized]
		internal bool suppressLayout;
		[NonSerialized]
		internal NTooltip tooltip;

		#endregion
	}

	[ToolboxItem(true)]
	public class NEntryBox : NEntryContainer
	{
		#region Constructors

		public NEntryBox() : base()
		{
		}

		#endregion

		#region Overrides

		protected override Control CreateEntryControl()
		{
			NTextBox entryControl = new NTextBox();

			entryControl.Border.Style = BorderStyle3D.Flat;
			// AutoSize is turned off so that the bounds set by LayoutEntryControl stand.
			entryControl.AutoSize = false;

			return entryControl;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Content serialization lets the designer save the inner text box's properties. Returns
		/// null if the child is not an NTextBox.
		/// </summary>
		[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("Gets the internal NTextBox of this entry container.")]
		public NTextBox EditControl
		{
			get
			{
				return entryControl as NTextBox;
			}
		}

		#endregion
	}
}
