// Stand-in for the outside Nevron.UI library's NUIItem: an element showing an image and a text
// inside its padding. It measures them (its preferred size) and paints them aligned in its bounds,
// either as one block (TreatAsOneEntity, placed by ContentAlign) or each by its own alignment.
// A font set on the item is kept as property entry 18 (ContainsPropEntry); without one the item
// uses the font of its host control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public class NUIItem : NUIElement
	{
		#region Constants

		internal const int FontEntry = 18;
		internal const int ImageTextSpacing = 3;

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
				this.RequestLayout();
			}
		}

		public Image Image
		{
			get { return m_Image; }
			set
			{
				if (m_Image == value)
					return;
				m_Image = value;
				this.RequestLayout();
			}
		}

		/// <summary>
		/// The size the image is drawn in; Size.Empty draws it in its own size.
		/// </summary>
		public Size ImageSize
		{
			get { return m_ImageSize; }
			set
			{
				if (m_ImageSize == value)
					return;
				m_ImageSize = value;
				this.RequestLayout();
			}
		}

		public NPadding Padding
		{
			get { return m_Padding; }
		}

		public Font Font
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
				this.RequestLayout();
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
		/// Paints the image and the text in the bounds less the padding.
		/// </summary>
		public override void Paint(NPaintContext context)
		{
			if (!this.Visible)
				return;

			Graphics g = context.Graphics;
			Rectangle content = this.ContentRect;
			Size imageSize = this.DrawnImageSize;
			Size textSize = this.TextSize;
			bool hasText = !textSize.IsEmpty;

			Rectangle imageRect, textRect;
			if (m_bTreatAsOneEntity)
			{
				int spacing = m_Image != null && hasText ? ImageTextSpacing : 0;
				Size block = new Size(imageSize.Width + spacing + textSize.Width, Math.Max(imageSize.Height, textSize.Height));
				Rectangle blockRect = Align(content, block, m_ContentAlign);
				imageRect = Align(new Rectangle(blockRect.X, blockRect.Y, imageSize.Width, blockRect.Height), imageSize, ContentAlignment.MiddleLeft);
				textRect = Align(new Rectangle(blockRect.X + imageSize.Width + spacing, blockRect.Y, textSize.Width, blockRect.Height), textSize, ContentAlignment.MiddleLeft);
			}
			else
			{
				imageRect = Align(content, imageSize, m_ImageAlign);
				Rectangle textArea = content;
				if (m_Image != null)
				{
					textArea.X += imageSize.Width + ImageTextSpacing;
					textArea.Width -= imageSize.Width + ImageTextSpacing;
				}
				textRect = Align(textArea, textSize, m_TextAlign);
			}

			if (m_Image != null)
				g.DrawImage(m_Image, imageRect);

			if (hasText)
			{
				Color color = m_ForeColor;
				if (color.IsEmpty)
				{
					NUIElementHost host = this.Host;
					color = host != null ? host.ForeColor : Color.Black;
				}
				textRect.Intersect(content);
				TextRenderer.DrawText(g, m_Text, this.Font, textRect, color, TextFormatFlags.NoPrefix | TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.EndEllipsis);
			}
		}

		/// <summary>
		/// The image and text side by side plus the padding; an item with neither needs no room.
		/// </summary>
		protected override Size CalcPreferredSize()
		{
			Size imageSize = this.DrawnImageSize;
			Size textSize = this.TextSize;
			if (m_Image == null && textSize.IsEmpty)
				return Size.Empty;

			int spacing = m_Image != null && !textSize.IsEmpty ? ImageTextSpacing : 0;
			return new Size(
				imageSize.Width + spacing + textSize.Width + m_Padding.Left + m_Padding.Right,
				Math.Max(imageSize.Height, textSize.Height) + m_Padding.Top + m_Padding.Bottom);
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
			m_Padding = new NPadding();
			m_Padding.PropertyChanged += delegate { this.RequestLayout(); };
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

		#endregion
	}
}
