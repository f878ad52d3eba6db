// Stand-in for the outside Nevron.UI library's caption buttons: NCaptionButtonItem, a small button
// of a caption that shows a glyph (or the image of its image set for its state) and is known by its
// id; a click on it is raised by its caption as ButtonItemClick; and
// NUIItemImageSet, the images of an item for each of its states.
using System;
using System.Drawing;

namespace Nevron.UI
{
	public class NCaptionButtonItem : NUIItem, Nevron.Utility.INIdentifiable
	{
		/// <summary>
		/// The glyph drawn when the image set has no image for the state.
		/// </summary>
		public CommonGlyphs Glyph
		{
			get { return m_Glyph; }
			set { m_Glyph = value; this.Invalidate(); }
		}

		public Size GlyphSize
		{
			get { return m_GlyphSize; }
			set { m_GlyphSize = value; this.Invalidate(); }
		}

		/// <summary>
		/// Identifies the button (which caption command it stands for).
		/// </summary>
		public int Id
		{
			get { return m_Id; }
			set { m_Id = value; }
		}

		public NUIItemImageSet ImageSet
		{
			get { return m_ImageSet; }
		}

		protected override Size CalcPreferredSize()
		{
			return new Size(16, 16);
		}

		/// <summary>
		/// A click is also raised as the ButtonItemClick of the caption the button is in.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			NCaptionElement caption = m_Parent as NCaptionElement;
			if (caption != null)
				caption.OnButtonItemClick(this);
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_GlyphSize = new Size(8, 8);
			m_ImageSet = new NUIItemImageSet();
		}

		protected override void PerformDispose()
		{
			m_ImageSet.Dispose();
			base.PerformDispose();
		}

		internal CommonGlyphs m_Glyph;
		internal Size m_GlyphSize;
		internal int m_Id;
		internal NUIItemImageSet m_ImageSet;
	}

	/// <summary>
	/// The images of an item for its states; null where there is none. Dispose disposes them.
	/// </summary>
	public class NUIItemImageSet : IDisposable
	{
		public Image NormalImage;
		public Image HotImage;
		public Image PressedImage;
		public Image DisabledImage;
		public Image InactiveImage;

		public void Dispose()
		{
			foreach (Image image in new Image[] { NormalImage, HotImage, PressedImage, DisabledImage, InactiveImage })
			{
				if (image != null)
					image.Dispose();
			}
			NormalImage = HotImage = PressedImage = DisabledImage = InactiveImage = null;
		}
	}
}
