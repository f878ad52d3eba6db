namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The names the panel reads and writes a scroll range by: the value, the range bounds, the
	/// page (the visible extent) and whether the content needs the bar.
	/// </summary>
	public abstract partial class NScrollInfo
	{
		internal int m_Value
		{
			get { return CurrentValue; }
			set { CurrentValue = value; }
		}

		internal int m_Min
		{
			get { return Minimum; }
			set { Minimum = value; }
		}

		internal int m_Max
		{
			get { return Maximum; }
			set { Maximum = value; }
		}

		internal bool m_bNeeded
		{
			get { return IsLayoutVisible; }
			set { IsLayoutVisible = value; }
		}

		internal int m_Page;
	}
}
