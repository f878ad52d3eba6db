/*
 * Paints the parent background and the spin buttons of an up-down control from the renderer's
 * palette. DrawButton picks colors by button state for non-default schemes and hands
 * WindowsDefault to DrawButtonWindowsDefault, which uses ControlPaint borders or NUxTheme spin
 * drawing depending on the palette's l1IIIII1l flag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public class NUpDownRenderer : NControlRenderer
	{
		#region Constructors

		public NUpDownRenderer(UpDownBase parent)
			: base(parent)
		{
		}
		#endregion

		#region Methods
		/// <summary>
		/// Paints the background of the parent control.
		/// </summary>
		/// <param name="g">Graphics object representing the drawing canvase.</param>
		protected internal override void DrawParentBackground(Graphics g)
		{
			// Clears the whole surface with the palette's control color.
			g.Clear(this.m_Palette.m_ColorTable.m_Control.Color);
		}

		protected internal virtual void DrawButton(Graphics g, NSpinButton button)
		{
			if (this.m_Palette.l1llll1I == ColorScheme.WindowsDefault)
			{
				this.DrawButtonWindowsDefault(g, button);
				return;
			}

			Rectangle bounds = button.hitBounds; 
			Nevron.UI.BorderStyle3D spinStyle = Nevron.UI.BorderStyle3D.Rectangle; 
			Rectangle rectArrow = button.arrowBounds; 

			// Fill and pen colors follow the state; a disabled parent then overrides the fill with
			// a grayed control color.
			switch (button.m_State)
			{
				case InteractiveState.Default:
					this.m_Brush.Color = this.m_Palette.m_ColorTable.m_Control.Color;
					this.m_Pen.Color = this.m_Palette.m_ColorTable.lIIlIlIll.Color;
					spinStyle = Nevron.UI.BorderStyle3D.RaisedInner;
					break;
				case InteractiveState.Hovered:
					this.m_Brush.Color = this.m_Palette.m_ColorTable.l1IlIl1l1.Color;
					this.m_Pen.Color = this.m_Palette.m_ColorTable.l11Ill1II.Color;
					spinStyle = Nevron.UI.BorderStyle3D.RaisedInner;
					break;
				case InteractiveState.Pressed:
					this.m_Brush.Color = this.m_Palette.m_ColorTable.l111l1IIl.Color;
					this.m_Pen.Color = this.m_Palette.m_ColorTable.l11Ill1II.Color;
					spinStyle = Nevron.UI.BorderStyle3D.SunkenInner;
					break;
			}

			if (this.m_Parent.Enabled == false)
			{
				this.m_Brush.Color = this.m_Palette.m_ColorTable.m_Control.GetGrayed(-30);
			}

			g.FillRectangle(this.m_Brush, bounds);

			// The brush is recolored before DrawArrow runs, grayed with -100 when the parent is
			// disabled.
			this.m_Brush.Color = this.m_Palette.m_ColorTable.lII1l1I11.Color;
			if (this.m_Parent.Enabled == false)
			{
				this.m_Brush.Color = this.m_Palette.m_ColorTable.lII1l1I11.GetGrayed(-100);
			}

			this.DrawArrow(g, rectArrow, button.m_Direction);

			spinStyle = Nevron.UI.BorderStyle3D.Rectangle;

			bounds.Width -= 1;
			bounds.Height -= 1;

			DrawBorder3D(g, bounds, spinStyle, m_Palette.m_ColorTable.m_Control.Color, this.m_Pen.Color);
		}

		protected internal virtual void DrawButtonWindowsDefault(Graphics g, NSpinButton button)
		{
			Rectangle bounds = button.hitBounds; 
			Rectangle rectArrow; 

			// Without l1IIIII1l, default and hovered both draw raised and pressed draws sunken,
			// through ControlPaint.
			if (this.m_Palette.l1IIIII1l == false)
			{
				switch (button.m_State)
				{
					case InteractiveState.Default:
					case InteractiveState.Hovered:
						ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.RaisedInner);
						break;
					case InteractiveState.Pressed:
						ControlPaint.DrawBorder3D(g, bounds, Border3DStyle.SunkenOuter);
						break;
				}

				this.m_Brush.Color = this.m_Palette.m_ColorTable.lII1l1I11.Color;
				rectArrow = button.arrowBounds;

				this.DrawArrow(g, rectArrow, button.m_Direction);
			}
			else
			{
				// Themed part is 1 for Up and 2 for any other direction; state is 1 default, 2
				// hovered, 3 pressed, and 4 whenever the parent is disabled, overriding the
				// others.
				int ix = (button.m_Direction == Direction.Up) ? 1 : 2;
				int iy = 1;

				switch (button.m_State)
				{
					case InteractiveState.Default:
						break;
					case InteractiveState.Hovered:
						iy = 2;
						break;
					case InteractiveState.Pressed:
						iy = 3;
						break;
				}

				bounds = button.hitBounds;

				if (!m_Parent.Enabled)
					iy = 4;

				Nevron.Utility.NUxTheme.DrawThemeBackground(Nevron.Utility.WindowClass.SPIN, g, ix, iy, bounds);
			}
		}
		#endregion
	}
}
