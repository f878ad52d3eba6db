// Stand-in for the outside Nevron.UI library's NFontInfo: a font family with the size and style a
// font list shows it in, creating that font on request.
using System;
using System.Drawing;

namespace Nevron.UI
{
	[Serializable]
	public class NFontInfo
	{
		public NFontInfo(string familyName, float size, FontStyle style)
		{
			m_FamilyName = familyName;
			m_Size = size;
			m_Style = style;
		}

		/// <summary>
		/// A new font each call; the caller disposes it.
		/// </summary>
		public Font CreateFont()
		{
			return new Font(m_FamilyName, m_Size, m_Style);
		}

		public override string ToString()
		{
			return m_FamilyName;
		}

		/// <summary>
		/// Whether the list marks the font with its image (the same flag as m_bUseSize).
		/// </summary>
		internal bool l11llIl1ll
		{
			get { return m_bUseSize; }
		}

		internal string m_FamilyName;
		internal float m_Size;
		internal FontStyle m_Style;
		internal bool m_bUseSize;
	}
}
