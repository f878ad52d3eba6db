// Stand-in for the outside Nevron.UI library's NStrokeInfo: the border settings of a decorator
// (colour, width, corner rounding and the rounded edges, pen alignment), made into a pen. Like
// the fill settings it builds on the controls library's NRenderInfo, compiled into the same
// assembly.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI
{
	public class NStrokeInfo : NRenderInfo
	{
		#region Properties

		[DefaultValue(1f)]
		public float Width
		{
			get { return m_Width; }
			set
			{
				if (m_Width == value)
					return;
				m_Width = value;
				this.NotifyPropertyChange("Width");
			}
		}

		/// <summary>
		/// The radius of the rounded corners, in pixels.
		/// </summary>
		[DefaultValue(0f)]
		public float Rounding
		{
			get { return m_Rounding; }
			set
			{
				if (m_Rounding == value)
					return;
				m_Rounding = value;
				this.NotifyPropertyChange("Rounding");
			}
		}

		// The name the entry box uses for the rounding.
		internal float l1lI1I11II { get { return Rounding; } set { Rounding = value; } }

		/// <summary>
		/// The edges whose corners are rounded.
		/// </summary>
		[DefaultValue(RoundingEdges.All)]
		public RoundingEdges Edges
		{
			get { return m_Edges; }
			set
			{
				if (m_Edges == value)
					return;
				m_Edges = value;
				this.NotifyPropertyChange("Edges");
			}
		}

		[DefaultValue(PenAlignment.Center)]
		public PenAlignment Alignment
		{
			get { return m_Alignment; }
			set
			{
				if (m_Alignment == value)
					return;
				m_Alignment = value;
				this.NotifyPropertyChange("Alignment");
			}
		}

		internal float cornerRadius
		{
			get { return m_Rounding; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// A pen in the stroke's colour and width for bounds; null when the stroke is not drawn or
		/// has no width.
		/// </summary>
		public virtual Pen CreatePen(Rectangle bounds)
		{
			if (!drawEnabled || m_Width <= 0)
				return null;
			Pen pen = new Pen(this.Color, m_Width);
			if (m_Alignment != PenAlignment.Outset)
				pen.Alignment = m_Alignment;
			return pen;
		}

		protected override void InitializeDefault()
		{
			base.InitializeDefault();
			m_Width = 1f;
			m_Edges = RoundingEdges.All;
			m_Alignment = PenAlignment.Center;
		}

		#endregion

		#region Fields

		internal float m_Width;
		internal float m_Rounding;
		internal RoundingEdges m_Edges;
		internal PenAlignment m_Alignment;
		internal Color gradient1Override;
		internal Color gradient2Override;

		#endregion
	}
}
