using System;
using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NProgressBar
	{
		/// <summary>
		/// Fills the render info from the control: its bounds, state, handle, font, properties,
		/// border style and border colour.
		/// </summary>
		protected virtual void UpdateRenderInfo()
		{
			RenderInfo.Bounds = this.ClientRectangle;
			RenderInfo.ClientRectangle = this.ClientRectangle;
			RenderInfo.m_Enabled = this.Enabled;
			RenderInfo.m_HWND = this.Handle;
			RenderInfo.m_Font = this.Font;
			RenderInfo.Properties = m_Properties;
			RenderInfo.BorderStyle = ControlBorder.l1Il1Ill;
			RenderInfo.m_BorderSize = this.BorderWidth;
			RenderInfo.BaseBorderColor = this.DefaultBaseBorderColor;
		}
	}

	public partial class NProgressBarRenderInfo
	{
		/// <summary>
		/// The visual-styles theme handle of the progress bar class: there is no theme here, so
		/// it is always zero.
		/// </summary>
		public IntPtr Theme
		{
			get { return IntPtr.Zero; }
		}

		/// <summary>
		/// The colour the border is drawn in.
		/// </summary>
		public Color BorderColor
		{
			get { return m_BaseBorderColor; }
		}
	}
}
