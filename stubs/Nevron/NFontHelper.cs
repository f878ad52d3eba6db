// Stand-in for the outside Nevron.UI library's NFontHelper: fills a font list or font combo box
// with the installed font families, one controls-library NFontListBoxItem each (compiled into the
// same assembly), measured for the display style the list shows them in.
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public static class NFontHelper
	{
		/// <summary>
		/// Replaces the items with the installed font families that have a regular, bold or
		/// italic face (in that order of preference), at the size of font, one item a family name
		/// (Mono lists a family once for each of its faces). itemsHeight is the
		/// larger of itemHeight and the height the items need; longestWidth the width of the widest
		/// item. For NameAndSample every item's SampleHeight, which the renderers read as the
		/// offset of the sample column, is the widest name plus a gap, so the samples line up.
		/// </summary>
		public static void PopulateList(NListBoxItemCollection items, FontDisplayStyle style, Font font, int itemHeight, out int itemsHeight, out int longestWidth)
		{
			items.Clear();
			itemsHeight = itemHeight;
			longestWidth = 0;

			System.Collections.Generic.List<NFontListBoxItem> list = new System.Collections.Generic.List<NFontListBoxItem>();
			System.Collections.Generic.HashSet<string> names = new System.Collections.Generic.HashSet<string>();
			int widestName = 0, widestSample = 0;

			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				foreach (FontFamily family in FontFamily.Families)
				{
					FontStyle fontStyle;
					if (family.IsStyleAvailable(FontStyle.Regular))
						fontStyle = FontStyle.Regular;
					else if (family.IsStyleAvailable(FontStyle.Bold))
						fontStyle = FontStyle.Bold;
					else if (family.IsStyleAvailable(FontStyle.Italic))
						fontStyle = FontStyle.Italic;
					else
						continue;
					if (!names.Add(family.Name))
						continue;

					NFontListBoxItem item = new NFontListBoxItem(new NFontInfo(family.Name, font.Size, fontStyle));
					item.m_sText = family.Name;
					item.m_Style = style;

					Size nameSize = TextRenderer.MeasureText(g, family.Name, font);
					item.NameWidth = nameSize.Width;
					item.NameHeight = nameSize.Height;

					Size sampleSize = nameSize;
					if (style != FontDisplayStyle.Name)
					{
						using (Font sampleFont = item.m_Info.CreateFont())
						{
							string sample = style == FontDisplayStyle.NameInFont ? family.Name : NFontListBoxRenderer.SampleText;
							sampleSize = TextRenderer.MeasureText(g, sample, sampleFont);
						}
					}
					item.SampleWidth = sampleSize.Width;

					widestName = Math.Max(widestName, nameSize.Width);
					widestSample = Math.Max(widestSample, sampleSize.Width);
					itemsHeight = Math.Max(itemsHeight, Math.Max(nameSize.Height, sampleSize.Height));
					list.Add(item);
				}
			}

			int sampleOffset = widestName + SampleGap;
			foreach (NFontListBoxItem item in list)
			{
				item.SampleHeight = style == FontDisplayStyle.NameAndSample ? sampleOffset : 0;
				items.Add(item);
			}

			switch (style)
			{
				case FontDisplayStyle.Name:
					longestWidth = widestName;
					break;
				case FontDisplayStyle.NameInFont:
					longestWidth = widestSample;
					break;
				default:
					longestWidth = sampleOffset + widestSample;
					break;
			}
		}

		const int SampleGap = 10;
	}
}
