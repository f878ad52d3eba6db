// Stand-in for the outside Nevron.UI library's NUIItem: an element showing an image and a text
// inside its padding. It measures them (its preferred size) and paints them aligned in its bounds,
// either as one block (TreatAsOneEntity, placed by ContentAlign) or each by its own alignment.
// A font set on the item is kept as property entry 18 (ContainsPropEntry); without one the item
// uses the font of its host control. A change of a property that needs a new layout is raised as
// OnPropertyChanged with the property's number and requests the layout (held while suspended).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public partial class NUIItem : NUIElement
	{
		#region Constants

		internal const int TextEntry = 1;
		internal const int ImageEntry = 2;
		internal const int ImageSizeEntry = 3;
		internal const int PaddingEntry = 4;
		internal const int SpacingEntry = 5;
		internal const int FontEntry = 18;

		#endregion

		#region Properties

		public string Text
		{
			get { return m_Text; }
			set
			{
				if (m_Text == value)
					return;
				m_Text = value;
				this.OnLayoutPropertyChanged(TextEntry);
			}
		}

		public virtual Image Image
		{
			get { return m_Image; }
			set
			{
				if (m_Image == value)
					return;
				m_Image = value;
				this.OnLayoutPropertyChanged(ImageEntry);
			}
		}

		/// <summary>
		/// The size the image is drawn in; Size.Empty draws it in its own size.
		/// </summary>
		public virtual Size ImageSize
		{
			get { return m_ImageSize; }
			set
			{
				if (m_ImageSize == value)
					return;
				m_ImageSize = value;
				this.OnLayoutPropertyChanged(ImageSizeEntry);
			}
		}

		public NPadding Padding
		{
			get { return m_Padding; }
		}

		public virtual Font Font
		{
			get
			{
				object font;
				if (m_Props.TryGetValue(FontEntry, out font))
					return (Font)font;
				NUIElementHost host = this.Host;
				return host != null ? host.Font : Control.DefaultFont;
			}
			set
			{
				if (value == null)
					m_Props.Remove(FontEntry);
				else
					m_Props[FontEntry] = value;
				this.OnLayoutPropertyChanged(FontEntry);
			}
		}

		/// <summary>
		/// The text colour; Color.Empty paints in the fore colour of the host control.
		/// </summary>
		public Color ForeColor
		{
			get { return m_ForeColor; }
			set
			{
				m_ForeColor = value;
				this.Invalidate();
			}
		}

		public ContentAlignment TextAlign
		{
			get { return m_TextAlign; }
			set { m_TextAlign = value; this.Invalidate(); }
		}

		public ContentAlignment ImageAlign
		{
			get { return m_ImageAlign; }
			set { m_ImageAlign = value; this.Invalidate(); }
		}

		public ContentAlignment ContentAlign
		{
			get { return m_ContentAlign; }
			set { m_ContentAlign = value; this.Invalidate(); }
		}

		/// <summary>
		/// Whether the image and the text are placed together as one block.
		/// </summary>
		public bool TreatAsOneEntity
		{
			get { return m_bTreatAsOneEntity; }
			set { m_bTreatAsOneEntity = value; this.Invalidate(); }
		}

		/// <summary>
		/// The room between the image and the text.
		/// </summary>
		public int ImageTextSpacing
		{
			get { return m_iImageTextSpacing; }
			set
			{
				if (m_iImageTextSpacing == value)
					return;
				m_iImageTextSpacing = value;
				this.OnLayoutPropertyChanged(SpacingEntry);
			}
		}

		/// <summary>
		/// The size of the item's bounds.
		/// </summary>
		public Size Size
		{
			get { return this.Bounds.Size; }
		}

		/// <summary>
		/// The smallest size the item asks for.
		/// </summary>
		public virtual Size MinimumSize
		{
			get { return m_MinimumSize; }
			set { m_MinimumSize = value; }
		}

		/// <summary>
		/// The cursor the host shows while the mouse is over the item; null keeps the host's.
		/// </summary>
		public Cursor Cursor
		{
			get { return m_Cursor; }
			set { m_Cursor = value; }
		}

		/// <summary>
		/// How the text is laid out (wrapped, aligned) in the content left of the image; null
		/// draws it on one line where GetRenderCache places it.
		/// </summary>
		public NGdiTextFormat GdiTextFormat
		{
			get { return m_GdiTextFormat; }
			set { m_GdiTextFormat = value; this.Invalidate(); }
		}

		public TextRenderMode TextRenderMode
		{
			get { return m_TextRenderMode; }
			set { m_TextRenderMode = value; this.Invalidate(); }
		}

		#endregion

		#region Methods

		public bool ContainsPropEntry(int id)
		{
			return m_Props.ContainsKey(id);
		}

		/// <summary>
		/// Holds back the layout requests of the item until Resume.
		/// </summary>
		public void Suspend()
		{
			m_iSuspended++;
		}

		/// <summary>
		/// Ends a Suspend; with performLayout, a layout requested meanwhile is requested now.
		/// </summary>
		public void Resume(bool performLayout)
		{
			if (m_iSuspended == 0 || --m_iSuspended > 0)
				return;
			bool pending = m_bLayoutPending;
			m_bLayoutPending = false;
			if (pending && performLayout)
				this.RequestLayout();
		}

		public override void Paint(NPaintContext context)
		{
			if (this.Visible)
				this.PaintContent(context);
		}

		/// <summary>
		/// Where the image and the text go in the bounds less the padding, with the font and text
		/// to draw: either side by side as one block (TreatAsOneEntity, placed by ContentAlign) or
		/// each by its own alignment, the text clipped to the content.
		/// </summary>
		public NUIItemRenderCache GetRenderCache(Graphics g)
		{
			NUIItemRenderCache cache = new NUIItemRenderCache();
			Rectangle content = this.ContentRect;
			Size imageSize = this.DrawnImageSize;
			Size textSize = this.TextSize;
			int spacing = m_Image != null && !textSize.IsEmpty ? m_iImageTextSpacing : 0;

			Rectangle imageRect, textRect;
			if (m_bTreatAsOneEntity)
			{
				Size block = new Size(imageSize.Width + spacing + textSize.Width, Math.Max(imageSize.Height, textSize.Height));
				Rectangle blockRect = Align(content, block, m_ContentAlign);
				imageRect = Align(new Rectangle(blockRect.X, blockRect.Y, imageSize.Width, blockRect.Height), imageSize, ContentAlignment.MiddleLeft);
				textRect = Align(new Rectangle(blockRect.X + imageSize.Width + spacing, blockRect.Y, textSize.Width, blockRect.Height), textSize, ContentAlignment.MiddleLeft);
			}
			else
			{
				imageRect = Align(content, imageSize, m_ImageAlign);
				Rectangle textArea = content;
				textArea.X += imageSize.Width + spacing;
				textArea.Width -= imageSize.Width + spacing;
				textRect = Align(textArea, textSize, m_TextAlign);
			}
			textRect.Intersect(content);

			cache.Font = this.Font;
			cache.Text = m_Text;
			cache.Image = m_Image;
			cache.ImageBounds = m_Image != null ? imageRect : Rectangle.Empty;
			cache.TextBounds = textSize.IsEmpty ? Rectangle.Empty : textRect;
			return cache;
		}

		/// <summary>
		/// Paints the image and the text where GetRenderCache places them.
		/// </summary>
		protected virtual void PaintContent(NPaintContext context)
		{
			Graphics g = context.Graphics;
			NUIItemRenderCache cache = this.GetRenderCache(g);

			if (cache.Image != null && !m_bNoAutoPaintImage)
				g.DrawImage(cache.Image, cache.ImageBounds);

			if (!cache.TextBounds.IsEmpty && !m_bNoAutoPaintText)
			{
				Color color = m_ForeColor;
				if (color.IsEmpty)
				{
					NUIElementHost host = this.Host;
					color = host != null ? host.ForeColor : Color.Black;
				}
				Rectangle bounds = cache.TextBounds;
				TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis;
				if (m_GdiTextFormat != null)
				{
					bounds = this.ContentRect;
					if (cache.Image != null)
						bounds = Rectangle.FromLTRB(cache.ImageBounds.Right + m_iImageTextSpacing, bounds.Top, bounds.Right, bounds.Bottom);
					flags = (TextFormatFlags)m_GdiTextFormat.FormatMask | TextFormatFlags.NoPrefix;
				}
				TextRenderer.DrawText(g, cache.Text, cache.Font, bounds, color, flags);
			}
		}

		/// <summary>
		/// Whether a change of the property with this number needs a new layout.
		/// </summary>
		protected virtual bool IsLayoutProperty(int propId)
		{
			switch (propId)
			{
				case TextEntry:
				case ImageEntry:
				case ImageSizeEntry:
				case PaddingEntry:
				case SpacingEntry:
				case FontEntry:
					return true;
			}
			return false;
		}

		void OnLayoutPropertyChanged(int propId)
		{
			NPropertyChangedEventArgs e = new NPropertyChangedEventArgs(null);
			e.PropId = propId;
			this.OnPropertyChanged(e);

			if (m_iSuspended > 0)
				m_bLayoutPending = true;
			else
				this.RequestLayout();
		}

		/// <summary>
		/// The image and text side by side plus the padding; an item with neither needs no room.
		/// </summary>
		protected override Size CalcPreferredSize()
		{
			Size imageSize = this.DrawnImageSize;
			Size textSize = this.TextSize;
			Size size = Size.Empty;
			if (m_Image != null || !textSize.IsEmpty)
			{
				int spacing = m_Image != null && !textSize.IsEmpty ? m_iImageTextSpacing : 0;
				size = new Size(
					imageSize.Width + spacing + textSize.Width + m_Padding.Left + m_Padding.Right,
					Math.Max(imageSize.Height, textSize.Height) + m_Padding.Top + m_Padding.Bottom);
			}
			Size minimum = this.MinimumSize;
			return new Size(Math.Max(size.Width, minimum.Width), Math.Max(size.Height, minimum.Height));
		}

		protected virtual bool ShouldSerializeItemStyle()
		{
			return false;
		}

		protected virtual bool ShouldSerializePadding()
		{
			return m_Padding.All != 0;
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();

			m_Props = new Dictionary<int, object>();
			m_Text = string.Empty;
			m_ForeColor = Color.Empty;
			m_TextAlign = ContentAlignment.MiddleLeft;
			m_ImageAlign = ContentAlignment.MiddleLeft;
			m_ContentAlign = ContentAlignment.MiddleLeft;
			m_bTreatAsOneEntity = true;
			m_iImageTextSpacing = 3;
			m_Padding = new NPadding();
			m_Padding.PropertyChanged += delegate { this.OnLayoutPropertyChanged(PaddingEntry); };
		}

		/// <summary>
		/// A rectangle of the given size placed in area by the alignment.
		/// </summary>
		internal static Rectangle Align(Rectangle area, Size size, ContentAlignment align)
		{
			int x = area.X, y = area.Y;
			if ((align & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0)
				x += (area.Width - size.Width) / 2;
			else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0)
				x = area.Right - size.Width;
			if ((align & (ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight)) != 0)
				y += (area.Height - size.Height) / 2;
			else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0)
				y = area.Bottom - size.Height;
			return new Rectangle(new Point(x, y), size);
		}

		Rectangle ContentRect
		{
			get
			{
				Rectangle r = this.Bounds;
				return new Rectangle(r.X + m_Padding.Left, r.Y + m_Padding.Top, r.Width - m_Padding.Left - m_Padding.Right, r.Height - m_Padding.Top - m_Padding.Bottom);
			}
		}

		Size DrawnImageSize
		{
			get
			{
				if (m_Image == null)
					return Size.Empty;
				return m_ImageSize.IsEmpty ? m_Image.Size : m_ImageSize;
			}
		}

		Size TextSize
		{
			get
			{
				if (string.IsNullOrEmpty(m_Text))
					return Size.Empty;
				return TextRenderer.MeasureText(m_Text, this.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPrefix);
			}
		}

		#endregion

		#region Fields

		internal Dictionary<int, object> m_Props;
		internal string m_Text;
		internal Image m_Image;
		internal Size m_ImageSize;
		internal NPadding m_Padding;
		internal Color m_ForeColor;
		internal ContentAlignment m_TextAlign;
		internal ContentAlignment m_ImageAlign;
		internal ContentAlignment m_ContentAlign;
		internal bool m_bTreatAsOneEntity;
		internal TextRenderMode m_TextRenderMode;
		internal NGdiTextFormat m_GdiTextFormat;
		internal int m_iImageTextSpacing;
		internal Size m_MinimumSize;
		internal Cursor m_Cursor;
		internal int m_iSuspended;
		internal bool m_bLayoutPending;

		#endregion
	}
}
