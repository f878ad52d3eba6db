/*
 * A Splitter that paints itself as a gripper centered in its client area. The shape comes from
 * GripperStyle, and the direction comes from Orientation, which follows Dock. OnPaint passes
 * GetGripperRect's result to NGripperRenderer.DrawGripper with the back color. GetGripperRect
 * centers a bar 40 pixels long and 3 (rectangle styles) or 4 (flat styles) thick, shifting raised
 * and emboss styles by one pixel. SetBoundsCore keeps the size at least the dock-dependent
 * MinimumSize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	[Designer(typeof(NButtonDesigner))]
	[LicenseProvider(typeof(NLicenseProvider))]
	[ToolboxBitmap(typeof(Nevron.UI.WinForm.Controls.NSplitter), "Resources.ToolboxBitmaps.NSplitter.bmp")]
	public class NSplitter : System.Windows.Forms.Splitter
	{
		public NSplitter()
		{
			NUIManager.ValidateLicense(this.GetType(), EditionType.DevEdition);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);

			DefaultSize = 30;
		}

		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			NGripperRenderer.DrawGripper(
				e.Graphics, 
				this.GetGripperRect(), 
				this.BackColor, 
				this.GripperStyle , 
				this.Orientation);
		}
		/// <summary>
		/// Sizes are raised before the base applies them; for example, docked Left, a requested
		/// 3x20 becomes 5x34. With Dock set to None or Fill, MinimumSize is empty and nothing
		/// changes.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			Size minSize = this.MinimumSize;

			width = Math.Max(width, minSize.Width);
			height = Math.Max(height, minSize.Height);			
			
			base.SetBoundsCore (x, y, width, height, specified);
		}

        /// <summary>
        /// Represnets the gripper length of the splitter.
        /// </summary>
        internal static int GripperLength      = 40;
        /// <summary>
        /// Represents the gripper thickness used by the rectangle gripper styles.
        /// </summary>
        internal static int GripperThickness       = 3;       
        /// <summary>
        /// Represents the gripper thickness used by the flat gripper styles.
        /// </summary>
        internal static int AltGripperThickness          = 4;      

		/// <summary>
		/// A read-only, dock-based minimum that hides Control.MinimumSize. The long side of 34 is
		/// shorter than GripperLength 40, so at minimum length (34-40)/2 puts the gripper 3 pixels
		/// before the client edge.
		/// </summary>
		public new virtual Size MinimumSize
		{
			get
			{
				Size minSize = Size.Empty;;
				switch(this.Dock)
				{
					case DockStyle.Left:
					case DockStyle.Right:
						minSize.Width = 5;
						minSize.Height = 34;
						break;
					case DockStyle.Top:
					case DockStyle.Bottom:
						minSize.Height = 5;
						minSize.Width = 34;
						break;
				}
				return minSize;
			}
		}		

		protected internal virtual Rectangle GetGripperRect()
		{
			Rectangle gripperRect = Rectangle.Empty;
			Rectangle clientRect = this.ClientRectangle;
			// Example: a horizontal 200x5 splitter with FlatRaised gives x=(200-40)/2=80 and
			// y=(5-4)/2+1=1 by integer division, a 40x4 rect at (80,1).
			switch (Orientation)
			{
                case Orientation.Horizontal:																
					switch(this.GripperStyle)
					{
						case GripperStyle.Rectangles:
							gripperRect = new Rectangle(
								clientRect.Left + (clientRect.Width - GripperLength) /2 ,
								clientRect.Top + (clientRect.Height - GripperThickness) / 2,
								GripperLength, 
								GripperThickness );
							break;
						case GripperStyle.RectangleRaised:
						case GripperStyle.RectangleEmboss:
							gripperRect = new Rectangle(
								clientRect.Left + (clientRect.Width - GripperLength) /2 ,
								clientRect.Top + (clientRect.Height - GripperThickness) / 2 + 1,
								GripperLength, 
								GripperThickness );
							break;
						case GripperStyle.Flat:
							gripperRect = new Rectangle(
								clientRect.Left + (clientRect.Width - GripperLength) /2 ,
								clientRect.Top + (clientRect.Height - AltGripperThickness) / 2,
								GripperLength, 
								AltGripperThickness);
							break;
						case GripperStyle.FlatRaised:
						case GripperStyle.FlatEmboss:
							gripperRect = new Rectangle(
								clientRect.Left + (clientRect.Width - GripperLength) /2 ,
								clientRect.Top + (clientRect.Height - AltGripperThickness) / 2 + 1,
								GripperLength, 
								AltGripperThickness);
							break;
						// GripperStyle never returns Default, because it maps Default to
						// FlatRaised; any style not listed here leaves Rectangle.Empty.
						default:
							break;
					}
					break;
				case Orientation.Vertical:					
					switch(this.GripperStyle)
					{
						case GripperStyle.RectangleRaised:
						case GripperStyle.RectangleEmboss:
							gripperRect = new Rectangle(
								clientRect.Left + (clientRect.Width - GripperThickness) / 2 + 1,
								clientRect.Top + (clientRect.Height - GripperLength) /2 ,								 
								GripperThickness,
								GripperLength);
							break;
						case GripperStyle.Rectangles:
							gripperRect = new Rectangle(
								clientRect.Left + (clientRect.Width - GripperThickness) / 2 ,
								clientRect.Top + (clientRect.Height - GripperLength) /2 , 							
								GripperThickness, 
								GripperLength );
							break;
						case GripperStyle.Flat:
							gripperRect = new Rectangle(							
								clientRect.Left + (clientRect.Width - AltGripperThickness) / 2,
								clientRect.Top + (clientRect.Height - GripperLength) /2,
								AltGripperThickness,
								GripperLength);
							break;
						case GripperStyle.FlatEmboss:
						case GripperStyle.FlatRaised:
							gripperRect = new Rectangle(									
								clientRect.Left + (clientRect.Width - AltGripperThickness) / 2 + 1,
								clientRect.Top + (clientRect.Height - GripperLength) /2 ,								 
								AltGripperThickness,
								GripperLength);
							break;
						default:
							break;
					}
					break;
			}
			return gripperRect;
		}		
		#endregion

		#region Hidden properties
		/// <summary>
		/// BackColor and ForeColor still work but are hidden from the property grid and never
		/// serialized; OnPaint passes BackColor to the gripper renderer.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		new public Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		[NObfuscatorVisibleAttribute(false)]
		private bool ShouldSerializeBackColor()
		{
			return false;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		new public Color ForeColor
		{
			get
			{
				return base.ForeColor;
			}
			set
			{
				base.ForeColor = value;
			}
		}

		[NObfuscatorVisibleAttribute(false)]
		private bool ShouldSerializeForeColor()
		{
			return false;
		}
		#endregion

		#region Public Properties			
		[Description("Gets or sets the style used when drawing the gripper.")]		
        public GripperStyle GripperStyle
		{
			get
			{
				// Default is stored as-is but read back as FlatRaised; ShouldSerializeGripperStyle
				// checks the stored value, so Default is never written out.
				if(this.GripperStyleValue == GripperStyle.Default )
					return GripperStyle.FlatRaised;
				else
					return GripperStyleValue;
			}
			set
			{
				// The comparison uses the mapped getter, so setting FlatRaised while Default is
				// stored returns early and the stored value stays Default.
				if( this.GripperStyle == value )
					return;

				GripperStyleValue = value;
                this.Invalidate();
			}
		}		

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.Orientation Orientation
		{
			get
			{
				// Top and Bottom docks give Horizontal; Left, Right, Fill and None all fall
				// through to Vertical.
				switch(this.Dock)
				{
					case DockStyle.Top:
					case DockStyle.Bottom:
						return Orientation.Horizontal;
					default:						
						return Orientation.Vertical;								
				}				
			}
		}

		protected virtual bool ShouldSerializeGripperStyle()
		{
			return (GripperStyleValue != GripperStyle.Default );
		}
		#endregion

		#region Data
		new internal int DefaultSize;
		internal Nevron.UI.GripperStyle GripperStyleValue;		
		#endregion
	}
}
