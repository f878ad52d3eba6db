using System.Windows.Forms;
using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// A timer that NTimerManager runs for an owner; Code tells the owner which of its timers
	/// ticked.
	/// </summary>
	public class NTimer : Timer
	{
		internal NTimer(INTimerCallBack owner, int code, object tag)
		{
			m_Owner = owner;
			m_Code = code;
			Tag = tag;
		}

		public int Code
		{
			get { return m_Code; }
		}

		internal readonly INTimerCallBack m_Owner;
		readonly int m_Code;
	}
}
