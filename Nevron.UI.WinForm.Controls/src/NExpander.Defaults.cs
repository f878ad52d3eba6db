using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NExpander
	{
		#region Static Constructor

		/// <summary>
		/// Gives each state flag its own bit of Flags and each event its key; the header defaults
		/// are a bold font and 16 x 16 images.
		/// </summary>
		static NExpander()
		{
			AnimateBit = BitVector32.CreateMask();
			ExpandingBit = BitVector32.CreateMask(AnimateBit);
			CollapsingBit = BitVector32.CreateMask(ExpandingBit);
			m_iStateAnimating = BitVector32.CreateMask(CollapsingBit);
			AnimatingDownBit = BitVector32.CreateMask(m_iStateAnimating);
			ExpandOnEndBit = BitVector32.CreateMask(AnimatingDownBit);
			InitializingBit = BitVector32.CreateMask(ExpandOnEndBit);
			CapturingBit = BitVector32.CreateMask(InitializingBit);
			DrawBorderBit = BitVector32.CreateMask(CapturingBit);
			ResizingBit = BitVector32.CreateMask(DrawBorderBit);
			CachedPaintBit = BitVector32.CreateMask(ResizingBit);
			FocusRectBit = BitVector32.CreateMask(CachedPaintBit);

			EventStateChanged = new object();
			EventAnimationBegin = new object();
			EventAnimationEnd = new object();

			s_HeaderImageSize = new Size(16, 16);
			DefaultHeaderFont = new Font(Control.DefaultFont, FontStyle.Bold);
			// The header item only reserves room with it; the header image itself is drawn by
			// the renderer.
			DefaultHeaderImage = new Bitmap(1, 1);
		}

		#endregion

		#region Implementation

		/// <summary>
		/// The defaults of a new expander: expanded, animated, with a focus rectangle, no border,
		/// no images and 16 x 16 header image room.
		/// </summary>
		private void InitializeDefaults()
		{
			Flags = new BitVector32(0);
			Flags[AnimateBit] = true;
			Flags[FocusRectBit] = true;

			m_State = ExpanderState.Expanded;
			PendingState = ExpanderState.Expanded;
			ExpandedSize = this.Size;

			AnimationData = new NImageAnimationInfo();
			ArrowImages = new NExpanderArrowImageSet(this);
			ThemeArrowImages = new NExpanderArrowImageSet(this);

			BackgroundSegments = new NSegmentedImage();
			BackgroundSegments.PropertyChanged += new PropertyChangedEventHandler(OnSegmentsChanged);
			HeaderSegments = new NSegmentedImage();
			HeaderSegments.PropertyChanged += new PropertyChangedEventHandler(OnSegmentsChanged);

			HeaderImageSizeValue = s_HeaderImageSize;
			HeaderElement.ImageSize = new Size(HeaderImageSizeValue.Width, 1);

			UpdateLayout();
		}

		private void OnSegmentsChanged(object sender, PropertyChangedEventArgs e)
		{
			Invalidate(true);
		}

		/// <summary>
		/// Paints the part of the parent's background and foreground that lies under the given
		/// client rectangle, so the control looks transparent there.
		/// </summary>
		protected void PaintTransparentBackground(Graphics g, Rectangle clipRect)
		{
			NControlHelper.PaintParentUnder(this, g, clipRect);
		}

		#endregion

		#region Fields

		/// <summary>
		/// The room at the right of the header for the collapse/expand arrow.
		/// </summary>
		internal static readonly Size s_ImageSize = new Size(19, 19);
		/// <summary>
		/// The size of the drawn arrow glyph (used when there is no arrow image): the arrow room.
		/// </summary>
		internal static readonly Size l11lIIl11l = s_ImageSize;

		#endregion
	}
}
