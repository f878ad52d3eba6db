using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	#region NExtendedGroupBox
	/// <summary>
	/// This class implements an extended group box that supports header with item and customizable header 
	/// fill and stroke.
	/// </summary>
	[
	ToolboxBitmap(typeof(NGroupBoxEx), "Resources.ToolboxBitmaps.NGroupBoxEx.bmp"),
	LicenseProvider(typeof(NLicenseProvider))
	]
	public class NGroupBoxEx : NShadowDecorator
	{
		/// <summary>
		/// This is the child control that hosts the header item; its Bounds are set only by
		/// UpdateLayout.
		/// </summary>
		internal NShadowDecorator	shadowDecorator;
		internal GroupBoxExItem	headerElement;
		internal int 		headerMargin;
		internal bool 		isUpdatingBounds;

		/// <summary>
		/// Constructor
		/// </summary>
		public NGroupBoxEx()
		{
			// enable double buffering and all paint events
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			
			// enable transparent background colors
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			
			InitializeComponent();

			headerMargin = 10;

			headerElement = new GroupBoxExItem();
			// The header item is placed inside the child decorator, not in this control's element.
			shadowDecorator.Element = headerElement;
			
			headerElement.LayoutRequested += new EventHandler(OnHeaderItemLayoutRequested);			

			// The initial layout runs after the header exists; OnSizeChanged skips layout while
			// headerElement is still null during InitializeComponent.
			UpdateLayout();
		}
		/// <summary>
		/// Raises the SizeChanged event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);

			if(headerElement != null)
			{
				UpdateLayout();
			}
		}

		/// <summary>
		/// Gets the rectangle that represents the display area of the control.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				Rectangle rect = base.DisplayRectangle;
			
				// Child controls start below half of the header strip's height, plus the header's
				// downward shadow offset.
				int topShift = shadowDecorator.shadowSettings.drawEnabled ? 
					shadowDecorator.shadowSettings.offsetYValue : 0;
				// Example: a 20 px header with a shadow offset of 3 moves the display area down 13
				// px. The result is clamped so the area never moves upward.
				int delta = System.Math.Max(0, topShift + shadowDecorator.Height / 2);

				rect.Y += delta;
				rect.Height -= delta;

				return rect;
			}
		}
		/// <summary>
		/// Gets the bounds of the element with any snap behaviour applied.
		/// </summary>
		/// <returns></returns>
		protected override Rectangle GetRenderRect()
		{
			Rectangle rect = base.GetRenderRect ();

			int topShift = shadowDecorator.shadowSettings.drawEnabled ? 
				shadowDecorator.shadowSettings.offsetYValue : 0;
			// The group frame starts at the middle of the header strip, so the strip straddles the
			// top edge. Example: height 20 with shadow 4 gives a shift of 8.
			int delta = (shadowDecorator.Height - topShift) / 2;
			
			delta = System.Math.Max(0, delta);

			rect.Y += delta;
			rect.Height -= delta;

			return rect;
		}

		/// <summary>
		/// Disposes of the resources (other than memory) used by this NExtendedGroupBox.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// Dispose can run more than once; clearing headerElement makes the font release below
			// happen once.
			if(headerElement != null)
			{
				// Dispose of the self owned font object if it exists.
				if(headerElement.ContainsPropEntry(18))
					((Font)headerElement.Font).Dispose();

				headerElement = null;
			}
			base.Dispose (disposing);
		}

		#region Overrides
		internal void UpdateLayout()
		{
			// Should the header be visible
			if(!headerElement.Visible)
			{
				// A hidden header hides the whole strip and skips the bounds calculation.
				shadowDecorator.Visible = false;
				return;
			}
		
			shadowDecorator.Visible = true;
		
			// Calculate preffered size
			Size prefferedSize = shadowDecorator.CalculatePreferredSize();
		
			// The header is kept headerMargin from both sides, and also clear of this control's
			// own rounded corners and horizontal shadow offset.
			int headerWidth = this.Width - 2 * headerMargin;
			if(strokeInfo.drawEnabled)
				headerWidth -= (int)(2 * strokeInfo.cornerRadius);
			if(shadowSettings.drawEnabled)
				headerWidth -= shadowSettings.offsetXValue;

			// The actual size is a mininum between preferereded width and width without the padding
			int width = System.Math.Min(headerWidth, prefferedSize.Width);
			int height = prefferedSize.Height;
			
			// Header location
			int left = headerMargin;
			int top = 0;

			if(shadowSettings.drawEnabled)
			{
				// Get the shadow offset
				if(shadowSettings.offsetXValue < 0)
					left += -shadowSettings.offsetXValue;
			
				if(shadowSettings.offsetYValue < 0)
					top += -shadowSettings.offsetYValue;
			}


			// Set the bounds
			isUpdatingBounds = true;
			shadowDecorator.Bounds = new Rectangle(left, top, width, height);
			isUpdatingBounds = false;
		}

		/// <summary>
		/// A header change can change its preferred size, so the layout runs again and the frame
		/// repaints.
		/// </summary>
		private void OnHeaderItemLayoutRequested(object sender, EventArgs e)
		{
			UpdateLayout();
			Invalidate();
		}
		#endregion

		#region Properties

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NFillInfo HeaderFillInfo
		{
			get
			{
				return shadowDecorator.fillInfo;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NStrokeInfo HeaderStrokeInfo
		{
			get
			{
				return shadowDecorator.strokeInfo;
			}
		}

		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NShadowInfo HeaderShadowInfo
		{
			get
			{
				return shadowDecorator.shadowSettings;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public NGraphicsOptions HeaderGraphicsOptions
		{
			get
			{
				return shadowDecorator.graphicsOptions;
			}
		}
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		TypeConverter(typeof(ExpandableObjectConverter))
		]
		public NUIItem HeaderItem
		{
			get
			{
				return headerElement;
			}
		}
		#endregion

		#region Serialization

		/// <summary>
		/// Each Header property is written by the designer only when its object differs from its
		/// defaults.
		/// </summary>
		private bool ShouldSerializeHeaderFillInfo()
		{
			return NUISystem.ShouldSerializeObject(shadowDecorator.fillInfo);
		}

		private bool ShouldSerializeHeaderStrokeInfo()
		{
			return NUISystem.ShouldSerializeObject(shadowDecorator.strokeInfo);
		}

		private bool ShouldSerializeHeaderShadowInfo()
		{
			return NUISystem.ShouldSerializeObject(shadowDecorator.shadowSettings);
		}

		private bool ShouldSerializeHeaderGraphicsOptions()
		{
			return NUISystem.ShouldSerializeObject(shadowDecorator.graphicsOptions);
		}

		private bool ShouldSerializeHeaderItem()
		{
			return NUISystem.ShouldSerializeObject(headerElement);
		}
		#endregion
		
		#region Initialize Component
		/// <summary>
		/// Initializes the visual components.
		/// </summary>
		private void InitializeComponent()
		{
			shadowDecorator = new NShadowDecorator();
			((System.ComponentModel.ISupportInitialize)(this.shadowDecorator)).BeginInit();
			this.SuspendLayout();
			// 
			// shadowDecorator
			// 
			this.shadowDecorator.BackColor = System.Drawing.Color.Transparent;
			this.shadowDecorator.Location = new System.Drawing.Point(16, 0);
			this.shadowDecorator.Name = "shadowDecorator";
			this.shadowDecorator.TabIndex = 1;
			this.Controls.Add(this.shadowDecorator);
			// 
			// NExtendedGroupBox
			// 
			this.Name = "NExtendedGroupBox";
			this.Size = new System.Drawing.Size(320, 240);
			((System.ComponentModel.ISupportInitialize)(this.shadowDecorator)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	} 
	#endregion
}
