/*
 * A Windows Forms control that hosts one NTrackBarElement, paints it through a renderer chosen
 * from the palette, and fits its bounds to the element's preferred size. InitializeDefault creates
 * the element and subscribes to its property changes. Each change repaints the control and, when
 * auto-sizing applies, either swaps width and height or recomputes the bounds. PerformAutoSize
 * clears autoSizeEnabled around its own SetBoundsCore call, so that SetBoundsCore applies the
 * computed size as it is instead of recomputing it. Arrow keys are claimed as input keys so they
 * reach the control.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	[DefaultPropertyAttribute("Value")]
	[ToolboxBitmapAttribute(typeof(NTrackBar), "Resources.ToolboxBitmaps.NTrackBar.bmp")]
	[DesignerAttribute(typeof(NTrackBarDesigner))]
	public class NTrackBar : NShadowDecorator
	{
		#region Constructors

		public NTrackBar()
		{
		}

		#endregion

		#region Overrides

		public override bool CanHostElement(INUIElement element)
		{
			// Only track bar elements can be hosted; any other element type is refused.
			return element is NTrackBarElement;
		}
		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			shadowSettings.m_bAutoUpdateDefaults = false;
			shadowSettings.m_bCanUpdateDefaults = false;

			// autoSizeEnabled starts true; ShouldAutoSize and OnTrackBarElementPropertyChanged
			// both require it before resizing.
			autoSizeEnabled = true;
			trackBarElement = new NTrackBarElement();
			// From here on, every element property change runs OnTrackBarElementPropertyChanged,
			// which repaints and may resize the control.
			trackBarElement.PropertyChanged += new NPropertyChangedEventHandler(OnTrackBarElementPropertyChanged);
			trackBarElement.FocusOnMouseDown = true;
			this.Element = trackBarElement;
		}

		/// <summary>
		/// The 150x40 default only holds until auto-sizing runs, for example in EndInit, which
		/// replaces it with the element's preferred size.
		/// </summary>
		protected override System.Drawing.Size DefaultSize
		{
			get
			{
				return new System.Drawing.Size(150, 40);
			}
		}


		/// <summary>
		/// With auto-sizing active, the requested size is replaced. First the non-client margin is
		/// removed to get a client size, then the element's preferred size for that client area is
		/// computed, and CalculatePreferredSize adds the margin back.
		/// </summary>
		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (!this.ShouldAutoSize())
			{
				base.SetBoundsCore (x, y, width, height, specified);
				return;
			}

			Rectangle rectBounds = this.DisplayRectangle;

			// The margin is the left inset plus the right inset. Example: Width 150 with
			// DisplayRectangle from 2 to 148 removes 4, so a 200 request becomes a proposed 196.
			width -= rectBounds.Left + (this.Width  - rectBounds.Right);
			height -= rectBounds.Top + (this.Height  - rectBounds.Bottom);

			Size size = this.CalculatePreferredSize(new Size(width, height));
			width = size.Width;
			height = size.Height;

			base.SetBoundsCore (x, y, width, height, specified);
		}
		protected override void OnLayoutPropertyChanged(object sender, NPropertyChangedEventArgs e)
		{
			base.OnLayoutPropertyChanged (sender, e);
			// A layout property may change the element's preferred size, so the bounds are
			// recomputed after the base handling.
			this.PerformAutoSize();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Nothing is drawn while the element is hidden or no renderer is available.
			if (!trackBarElement.Visible)
				return;

			NTrackBarRenderer renderer = this.Renderer;
			if (renderer == null)
				return;

			// init the graphics
			Graphics g = e.Graphics;
			// The control's graphics options are applied before the renderer draws, so they govern
			// the whole track bar.
			graphicsOptions.Apply(g);

			// render the track bar
			renderer.Render(g, trackBarElement, m_Palette);
		}
		/// <summary>
		/// Both the client and the non-client background take the palette's control colour.
		/// </summary>
		protected override void InitDefaultColors()
		{
			base.InitDefaultColors();

			fillInfo.BackgroundArea = m_Palette.m_ColorTable.m_Control.Color;
			fillInfo.BackgroundNonClientArea = m_Palette.m_ColorTable.m_Control.Color;
		}
		public override void EndInit()
		{
			base.EndInit ();
			// PerformAutoSize does not check isInitializing, so the size is recomputed here once
			// initialization finishes.
			this.PerformAutoSize();
		}

		protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
		{
			// Arrow keys are reported as input keys so they go to the control's key handling
			// rather than being used for focus navigation.
			switch(keyData)
			{
				case System.Windows.Forms.Keys.Up:
				case System.Windows.Forms.Keys.Down:
				case System.Windows.Forms.Keys.Left:
				case System.Windows.Forms.Keys.Right:
					return true;

				default:
					return base.IsInputKey (keyData);
			}
		}
		#endregion

		#region AutoSize
		/// <summary>
		/// Size.Empty is passed so the element keeps its current ProposedBounds while the preferred
		/// size is computed.
		/// </summary>
		protected virtual void PerformAutoSize()
		{
			AutoSizeMask mask = trackBarElement.AutoSizeMask;

			if (mask == AutoSizeMask.None || !trackBarElement.Visible)
				return;

			// Calc preffered size
			Size prefferedSize = this.CalculatePreferredSize(Size.Empty);

			// Clearing autoSizeEnabled makes ShouldAutoSize return false inside SetBoundsCore, so
			// the preferred size is set directly and not recalculated; the flag is restored right
			// after.
			autoSizeEnabled = false;

			// Set the size
			this.SetBoundsCore(this.Left, this.Top, prefferedSize.Width, prefferedSize.Height, BoundsSpecified.Size);

			autoSizeEnabled = true;
		}
		/// <summary>
		/// Returns proposed unchanged for a hidden element. Otherwise it returns the element's
		/// preferred size plus the non-client insets, so the result is a full control size. A
		/// non-empty proposed size first becomes the element's ProposedBounds at the origin.
		/// </summary>
		protected virtual Size CalculatePreferredSize(Size proposed)
		{
			if (!trackBarElement.Visible)
				return proposed;

			// Set the proposed bounds
			if (proposed != Size.Empty)
				trackBarElement.ProposedBounds = new Rectangle(Point.Empty, proposed);

			// Calc preffered size
			Size prefferedSize = trackBarElement.PrefferedSize;

			Rectangle displayRetangle = this.DisplayRectangle;
			prefferedSize.Width += displayRetangle.Left + (this.Width- displayRetangle.Right);
			prefferedSize.Height += displayRetangle.Top + (this.Height - displayRetangle.Bottom);

			return prefferedSize;
		}
		/// <summary>
		/// Auto-sizing needs all four conditions: initialization finished, the flag set, a non-None
		/// AutoSizeMask and a visible element.
		/// </summary>
		protected virtual bool ShouldAutoSize()
		{
			if (isInitializing || !autoSizeEnabled)
				return false;

			if (trackBarElement.AutoSizeMask == AutoSizeMask.None)
				return false;

			if (!trackBarElement.Visible)
				return false;

			return true;
		}
		#endregion

		#region Rendering

		/// <summary>
		/// The WindowsDefault scheme picks the XP or the classic renderer depending on whether XP
		/// theming is enabled; every other scheme uses the shared Default renderer.
		/// </summary>
		protected virtual NTrackBarRenderer DefaultRenderer
		{
			get
			{
				NTrackBarRenderer renderer = null; 

				ColorScheme scheme = m_Palette.m_ColorScheme;
				if (scheme == ColorScheme.WindowsDefault)
				{
					if (m_Palette.IsXPThemeEnabled)
						renderer = NTrackBarRenderer.XpRenderer;
					else
						renderer = NTrackBarRenderer.ClassicRenderer;
				}
				else
					renderer = NTrackBarRenderer.Default;
			
				return renderer;
			}
		}
		#endregion

		#region NUI

		private void OnTrackBarElementPropertyChanged(object sender, NPropertyChangedEventArgs e)
		{
			// Invalidate(true) repaints child controls as well, and it runs even when no resize
			// follows.
			this.Invalidate(true);

			if (isInitializing || !autoSizeEnabled || trackBarElement.AutoSizeMask == AutoSizeMask.None)
				return;

			// For property id 5011 the current width and height are swapped rather than
			// recomputed; any other property triggers a full auto-size.
			if (e.PropId == 5011)
				this.Size = new Size(this.Height, this.Width);
			else
				this.PerformAutoSize();
		}
		#endregion

		#region Public properties
		/// <summary>
		/// Gets the generic NTrackBar UI element which is hosted on this control.
		/// </summary>
		[DescriptionAttribute("Gets the generic NTrackBar UI element which is hosted on this control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public NTrackBarElement TrackBarElement
		{
			get
			{
				return trackBarElement;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual NTrackBarRenderer Renderer
		{
			get
			{
				// An explicitly assigned renderer wins; otherwise DefaultRenderer is evaluated on
				// each access, so it follows palette and theme changes.
				if (m_Renderer != null)
					return m_Renderer;
				else
					return this.DefaultRenderer;
			}
			set
			{
				if (m_Renderer == value)
					return;

				// Assigning null returns the control to the palette-driven default renderer.
				m_Renderer = value;

				this.Invalidate(true);
			}
		}
		#endregion

		#region Serialization

		protected virtual bool ShouldSerializeTrackBarElement()
		{
			// The element's content is written by the designer only when NUISystem reports it as
			// needing serialization.
			return NUISystem.ShouldSerializeObject (trackBarElement);
		}
		#endregion

		#region Fields
		/// <summary>
		/// Created in InitializeDefault; NTrackBarDesigner reads it directly to get the orientation
		/// and the AutoSizeMask.
		/// </summary>
		[NonSerializedAttribute]
		internal NTrackBarElement trackBarElement;

		/// <summary>
		/// Gate read by ShouldAutoSize and the property-change handler; PerformAutoSize turns it
		/// off temporarily.
		/// </summary>
		[NonSerializedAttribute]
		internal bool autoSizeEnabled;

		/// <summary>
		/// Explicit renderer; null means the Renderer getter falls back to DefaultRenderer.
		/// </summary>
		[NonSerialized]
		internal NTrackBarRenderer m_Renderer;
		#endregion
	}
}
