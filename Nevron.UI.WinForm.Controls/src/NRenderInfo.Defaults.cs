using System.Drawing;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Members of the render infos that the controls read besides their drawing settings.
	/// </summary>
	public abstract partial class NRenderInfo
	{
		/// <summary>
		/// Whether the render info is drawn (the same as Draw).
		/// </summary>
		public bool Enabled
		{
			get
			{
				return drawEnabled;
			}
			set
			{
				Draw = value;
			}
		}

		/// <summary>
		/// The colours of the area around the drawn shape, inside and outside the client area.
		/// </summary>
		public Color BackgroundArea;
		public Color BackgroundNonClientArea;

		/// <summary>
		/// Whether the owning control may update the defaults of the render info from its palette
		/// and does so on each palette change.
		/// </summary>
		internal bool m_bCanUpdateDefaults = true;
		internal bool m_bAutoUpdateDefaults = true;
	}
}
