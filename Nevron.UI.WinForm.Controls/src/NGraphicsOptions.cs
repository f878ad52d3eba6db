using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The settings a control applies to its graphics before painting (smoothing of the rounded
	/// shapes).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NGraphicsOptions
	{
		public NGraphicsOptions()
		{
			m_SmoothingMode = SmoothingMode.AntiAlias;
		}

		[DefaultValue(SmoothingMode.AntiAlias)]
		public SmoothingMode SmoothingMode
		{
			get
			{
				return m_SmoothingMode;
			}
			set
			{
				if (m_SmoothingMode == value)
					return;
				m_SmoothingMode = value;

				// The owning control repaints with the new setting.
				System.Windows.Forms.Control owner = m_Owner as System.Windows.Forms.Control;
				if (owner != null)
					owner.Invalidate(true);
			}
		}

		public void Apply(Graphics g)
		{
			g.SmoothingMode = m_SmoothingMode;
		}

		/// <summary>
		/// Records the control the options belong to.
		/// </summary>
		public void UpdateReferences(object owner)
		{
			m_Owner = owner;
		}

		internal SmoothingMode m_SmoothingMode;
		internal object m_Owner;
	}
}
