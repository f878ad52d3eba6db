using System;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	internal partial class FrameElement
	{
		/// <summary>
		/// The caption's answer to a hit-test message (see HitTest).
		/// </summary>
		internal IntPtr l11lllI111(Message m)
		{
			return HitTest(m);
		}
	}
}
