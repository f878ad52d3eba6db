namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The state an NWaitingBarRenderer draws a waiting bar from: the bounds, border and enabled
	/// state of NControlBorderProviderRenderInfo, and the bar's properties (the position and
	/// orientation of the moving block).
	/// </summary>
	public class NWaitingBarRenderInfo : NControlBorderProviderRenderInfo
	{
		internal NWaitingBarProperties m_Properties;
	}
}
