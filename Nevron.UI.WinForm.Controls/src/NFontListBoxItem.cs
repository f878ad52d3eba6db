/*
 * A list item carrying an NFontInfo, passed to the base constructor and also kept in m_Info, plus
 * name and sample sizes and a display style. The copy constructor copies these fields after the
 * base constructor copies the image index, text and checked state.
 */
namespace Nevron.UI.WinForm.Controls
{
	using System;
	using System.ComponentModel.Design.Serialization;

	//////////////////////////////////////////////////////////////////////
	/// NFontListBoxItem
	/// 
	//////////////////////////////////////////////////////////////////////
	[Serializable]
	public class NFontListBoxItem : NListBoxItem
	{
		#region Constructors
		public NFontListBoxItem( NFontInfo info ) : base(info)
		{
			this.m_Info		= info;
		}

		public NFontListBoxItem( NFontListBoxItem item ) : base(item)
		{
			this.m_Info			= item.m_Info;
			this.SampleWidth		= item.SampleWidth;
			this.NameWidth		= item.NameWidth;
			this.SampleHeight		= item.SampleHeight;
			this.NameHeight		= item.NameHeight;
			this.m_Style		= item.m_Style;
		}
		#endregion Constructors

		#region Fields
		internal NFontInfo m_Info;

		internal int NameWidth;
		internal int SampleWidth;
		internal int SampleHeight;
		internal int NameHeight;
		internal FontDisplayStyle m_Style;
		#endregion Fields
	}
}
