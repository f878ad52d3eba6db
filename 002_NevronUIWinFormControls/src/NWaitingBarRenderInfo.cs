namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The state an NWaitingBarRenderer draws a waiting bar from: the bounds, border and enabled
	/// state of NControlBorderProviderRenderInfo.
	/// </summary>
	public class NWaitingBarRenderInfo : NControlBorderProviderRenderInfo
	{
	}
}
