using System.Drawing;
using System.Drawing.Text;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NFrameAppearance
	{
		/// <summary>
		/// A new instance of a frame appearance the library brings (null for PredefinedFrame.None).
		/// </summary>
		public static NFrameAppearance GetPredefinedFrame(PredefinedFrame frame)
		{
			switch (frame)
			{
				case PredefinedFrame.Simple: return new SimpleFrameAppearance();
				case PredefinedFrame.Inspirat: return new InspiratFrameAppearance();
				case PredefinedFrame.Office2007Aqua: return new Office2007AquaFrameAppearance();
				case PredefinedFrame.Office2007Blue: return new Office2007BlueFrameAppearance();
				case PredefinedFrame.OpusAlpha: return new OpusAlphaFrameAppearance();
				case PredefinedFrame.VistaRoyal: return new VistaRoyalFrameAppearance();
				case PredefinedFrame.VistaSlate: return new VistaSlateFrameAppearance();
			}
			return null;
		}

		/// <summary>
		/// Creates the images and sets the metrics the ShouldSerialize methods treat as defaults: a
		/// 26 pixel caption, 4 pixel borders, 16x16 buttons 2 pixels apart with 8x8 glyphs, the
		/// caption text and image on the middle left.
		/// </summary>
		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			this.CreateObjects();

			captionHeight = 26;
			leftBorder = 4;
			rightBorder = 4;
			topBorder = 4;
			bottomBorder = 4;
			buttonSpacing = 2;
			imageOffset = new Size(0, 1);
			buttonsOffset = new Size(0, 4);
			buttonSize = new Size(16, 16);
			buttonGlyphSize = new Size(8, 8);
			textAlign = ContentAlignment.MiddleLeft;
			imageAlign = ContentAlignment.MiddleLeft;
			relationBetweenImageAndText = ImageTextRelation.ImageBeforeText;
			textRenderingHint = TextRenderingHint.ClearTypeGridFit;
			textFormat = NGdiTextFormat.Default;
		}

		/// <summary>
		/// The rectangles of the segment's transparent pixels moved by (dx, dy).
		/// </summary>
		internal static Rectangle[] TransLate(NImageSegment segment, int dx, int dy)
		{
			Rectangle[] rects = (Rectangle[])segment.TransparentPixels.Clone();
			for (int i = 0; i < rects.Length; i++)
				rects[i].Offset(dx, dy);
			return rects;
		}

		internal NUIItemImageSet CloseImageSet { get { return closeButtonImages; } }
		internal NUIItemImageSet MaximizeImageSet { get { return maximizeButtonImages; } }
		internal NUIItemImageSet MinimizeImageSet { get { return minimizeButtonImages; } }
		internal NUIItemImageSet HelpImageSet { get { return helpButtonImages; } }

		/// <summary>
		/// Where the caption's image and text start, from the caption's top-left corner.
		/// </summary>
		internal Size ContentOffset { get { return imageOffset; } }
		internal Size DefaultButtonSize { get { return buttonSize; } }
		internal Size GlyphSize { get { return buttonGlyphSize; } }
		internal int TopBorderHeight { get { return topBorder; } }
		public bool IsDisposed { get { return m_bDisposed; } }
	}
}
