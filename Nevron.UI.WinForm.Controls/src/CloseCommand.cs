/*
 * Draws and places a caption-kind command whose text is centered and colored by hover or push
 * state. The command is pinned to the right edge of its parent. The constructor makes the command
 * measure and paint itself. OnPaint borrows the string format of the parent's renderer and puts
 * its alignments back when it is done.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;


namespace Nevron.UI.WinForm.Controls
{
	// *****************************************************************************
	/// <summary>
	/// Close button shown in a command parent
	/// </summary>
	internal class CloseCommand : NCommand
	{
		// *****************
		internal CloseCommand()
		{	// *****************			
			this.commandKind = CommandKind.Caption;
			this.m_Properties.l11IlIIl = ShowArrowStyle.Never;
			this.m_Properties.m_Style = CommandStyle.Text;
			this.m_State.m_CurrStyle = CommandStyle.Text;
			this.ownsMeasure = true;
			this.ownsPaint = true;
			// Do not reflect context
			this.m_Properties.lII1lI1II = false;
			this.m_Properties.l1III1lI11 = false;
			// *****************
		}
		protected internal override void OnPaint(Graphics g)
		{		// *****************
			NCommandRenderer cr = this.m_Parent.m_Renderer;
			StringAlignment la = cr.l1II1llI1.LineAlignment;
			StringAlignment ha = cr.l1II1llI1.Alignment;

			// The format object belongs to the parent's renderer, so the alignments saved above
			// are restored at the end; without that, later commands drawn with it would inherit
			// the centering.
			cr.l1II1llI1.LineAlignment = StringAlignment.Center;
			cr.l1II1llI1.Alignment = StringAlignment.Center;

			cr.DrawCommandBackground(this, g);
			cr.DrawCommandBorder(this, g);

			Rectangle textRect = this.m_State.l11lllIl1l;
			textRect.Offset(1,1);

			switch(this.m_State.m_State)
			{
				case CommandState.Hovered:
				case CommandState.Pushed:
					cr.m_Brush.Color = cr.m_Palette.m_ColorTable.lII1l1I11.Color;
					break;
				default:
					cr.m_Brush.Color = cr.m_Palette.m_ColorTable.lI1ll1llI.Color;
					break;
			}

			g.DrawString(this.m_Properties.m_sText, cr.lI1Il1I1, cr.m_Brush, textRect , cr.l1II1llI1);
			cr.l1II1llI1.LineAlignment = la;
			cr.l1II1llI1.Alignment = ha;
			// *****************
		}
		 /// <summary>
		/// The button is always aligned at the right end of the parent, centered vertically
		/// </summary>
		/// <param name="pt"></param>
		protected internal override void SetLocation(Point pt)
		{		// *****************
				int iDim = this.m_State.l11lllIl1l.Width;
				pt.X = this.m_Parent.Width - iDim - 1;
				// The width is also used as the height, and Y is clamped to at least 1. For
				// example, ContentHeight 20 and width 14 give Y = 3, while width 24 gives -2,
				// which is clamped to 1.
				pt.Y = Math.Max(1, (this.m_Parent.ContentHeight - iDim)/2);

				this.m_State.l11lllIl1l.Location = pt;
				// *****************
		}

		protected internal override string GetTooltip()
		{		// *****************
				return "Close";
				// *****************
		}
		// *****************
	}
}
