using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The base of the controls that show how the mouse interacts with them (default, hovered,
	/// pressed) and paint through a renderer in the colours of its palette.
	/// </summary>
	public class NInteractiveControl : Control, INPaletteProvider, INRendererProvider, INUpdateable
	{
		/// <summary>
		/// The renderer the control paints with.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual NUIRenderer Renderer
		{
			get { return m_Renderer; }
			set { m_Renderer = value; }
		}

		/// <summary>
		/// The palette of the control: that of its renderer.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual NPalette Palette
		{
			get
			{
				NUIRenderer renderer = Renderer;
				return renderer != null ? renderer.m_Palette : null;
			}
		}

		/// <summary>
		/// Repaints in the colours of palette; the derived controls copy it into their own.
		/// </summary>
		public virtual void ApplyPalette(NPalette palette)
		{
			Invalidate();
		}

		/// <summary>
		/// Takes over the palette of another interactive control.
		/// </summary>
		public virtual void UpdateFrom(object from)
		{
			NInteractiveControl control = from as NInteractiveControl;
			if (control == null || control.Palette == null || Palette == null)
				return;
			Palette.Copy(control.Palette);
		}

		/// <summary>
		/// Sets the interaction state and repaints.
		/// </summary>
		protected internal virtual void SetState(InteractiveState state)
		{
			m_State = state;
			Invalidate();
		}

		internal NUIRenderer m_Renderer;
		internal InteractiveState m_State;
		// The control that takes the focus in place of this one (an edit box), if any.
		internal Control m_SetFocusSimulator;
	}
}
