namespace Nevron.UI.WinForm.Controls
{
	public partial class NWaitingBar
	{
		/// <summary>
		/// Fills the render info from the control: its bounds, state, handle, properties (the
		/// block's position and orientation), border style and border colour.
		/// </summary>
		protected virtual void UpdateRenderInfo()
		{
			m_RenderInfo.Bounds = this.ClientRectangle;
			m_RenderInfo.ClientRectangle = this.ClientRectangle;
			m_RenderInfo.m_Enabled = this.Enabled;
			m_RenderInfo.m_HWND = this.Handle;
			m_RenderInfo.m_Properties = m_Properties;
			m_RenderInfo.BorderStyle = m_Border.l1Il1Ill;
			m_RenderInfo.m_BorderSize = this.BorderWidth;
			m_RenderInfo.BaseBorderColor = this.DefaultBaseBorderColor;
		}
	}
}
