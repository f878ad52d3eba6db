using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NCommandProperties
	{
		// The names the navigation pane and the caption's close command use for the properties.
		internal NDrawImageInfo l1lI1I11l1
		{
			get { return m_ImageInfo; }
		}

		internal Image Image
		{
			get { return m_ImageInfo.Image; }
			set { m_ImageInfo.Image = value; }
		}

		internal int CommandId
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		/// <summary>
		/// The item (a navigation pane's band button) the command stands for.
		/// </summary>
		internal object Item
		{
			get { return l1II1lIIl; }
		}

		internal ref ShowArrowStyle l11IlIIl
		{
			get { return ref m_ShowArrowStyle; }
		}

		/// <summary>
		/// Whether the command takes its enabled and checked states from its context; commands
		/// of their own (a caption's close command) clear both.
		/// </summary>
		internal bool lII1lI1II = true;
		internal bool l1III1lI11 = true;
	}

	public partial class NPaletteColorTable
	{
		// The colours of popup notifications and captions.
		internal NColorInfo m_MainText { get { return ControlTextInfo; } }
		internal NColorInfo m_PrimaryFill { get { return CaptionInfo; } }
		internal NColorInfo m_CaptionText { get { return CaptionTextInfo; } }
		internal NColorInfo lI1ll1llI { get { return CaptionTextInfo; } }
	}
}
