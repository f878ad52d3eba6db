/*
 * A list box of NCommand objects. Each item is measured at 22 px, plus 6 when the command's
 * l1l1llI1l is set, and shows the image the command supplies. The renderer draws the base item and
 * then, for an NComboBoxCommand, paints the hosted combo box to the right of the text. For a
 * command with child commands it draws an east arrow and a separator line instead. Items whose tag
 * is not an NCommand keep base behavior.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.Utility;
using Nevron.UI.WinForm.Docking;
using Nevron.UI.WinForm.Shell;
using Nevron.Dom;

namespace Nevron.UI.WinForm.Controls
{
	//////////////////////////////////////////////////////////////////////
	/// NCommandListBox
	/// Lists NCommands with their images
	//////////////////////////////////////////////////////////////////////
	internal class NCommandListBox : NListBox
	{
		#region Constructors
		internal NCommandListBox() : base()
		{
			
		}
		#endregion
		
		#region Overrides
		protected override void OnMeasureItem(MeasureItemEventArgs e)
		{
			// Base measuring runs first, and the height is then overridden for valid indices.
			base.OnMeasureItem (e);
			int index = e.Index;
			// Indices outside the item range, such as -1, leave the base result unchanged.
			if(index < 0 || index > this.Items.Count - 1 )
				return;

			NListBoxItem item = this.Items[index];
			// Every item gets 22 px, including items whose tag is not a command.
			e.ItemHeight	= 22;
			NCommand comm	= item.TagObject as NCommand;

			if(comm == null)
				return;

			// For example, 22 becomes 28.
			if(comm.m_Properties.l1l1llI1l)
				e.ItemHeight	+= 6;
		}

		protected override NListBoxRenderer CreateRendererCore() 
		{
			return new NCommandListBoxRenderer(this);
		}

		protected internal override Image GetImage(NListBoxItem item) 
		{
			NCommand comm = item.TagObject as NCommand;

			// Non-command tags use the base image lookup.
			if(comm == null)
				return base.GetImage(item);
			else
				return comm.GetImage();
		}
		#endregion
	}

	//////////////////////////////////////////////////////////////////////
	/// NCommandListBoxRenderer
	//////////////////////////////////////////////////////////////////////
	internal class NCommandListBoxRenderer : NListBoxRenderer
	{
		#region Constructors
		internal NCommandListBoxRenderer(NCommandListBox list) : base(list)
		{
		}
		#endregion
		
		#region Overrides
		public override void DrawItem(Graphics g, NListBoxItem item)
		{
			base.DrawItem (g, item);
			NCommand comm = item.TagObject as NCommand;

			if( comm == null )
				return;

			//combo box
			if(comm is NComboBoxCommand )
			{
				this.DrawComboBoxCommand( g, item, comm as NComboBoxCommand );
				return;
			}

			// The arrow is drawn only for commands that have children, and never for combo-box
			// commands, which return above.
			if(comm.childCommands.Count > 0 )
				this.DrawCommandArrow( g, item, comm );
		}
		#endregion
		
		#region Helpers
		internal void DrawCommandArrow( Graphics g, NListBoxItem item, NCommand comm )
		{
			Rectangle rect = item.ItemRect;

			// The arrow is 6 by 12, 12 px in from the right and vertically centered; in a 28 px
			// item its top is Top + 8.
			Rectangle arrowRect	= new Rectangle(rect.Right-12,rect.Top+(rect.Height-12)/2, 6, 12);
			this.DrawArrow( g, arrowRect, Direction.East );

			m_Pen.Color = item.Hovered ? 
				this.m_Palette.m_ColorTable.l11Ill1II.Color : 
				this.m_Palette.m_ColorTable.l1IIl1II1.Color;
			// Disabled lists draw the separator in GrayText, whatever the hover state.
			if(!this.m_Parent.Enabled)
				m_Pen.Color = SystemColors.GrayText;

			g.DrawLine(m_Pen, arrowRect.Left - 7, rect.Top+1, arrowRect.Left - 7, rect.Bottom - 2);
		}

		internal void DrawComboBoxCommand( Graphics g, NListBoxItem item, NComboBoxCommand comm )
		{
			Rectangle rect = item.ItemRect;
			
			NListBox list			= this.m_Parent as NListBox;
			// The same layout as the context list: with ItemHeight 22 and text width 60, the combo
			// starts 97 px in and fills the rest, minus 2 px.
			int itemHeight			= list.ItemHeight + 6;
			NComboBox combo			= comm.HostedControl;
			combo.m_List.m_Renderer.m_Palette.Copy(this.m_Palette);
			combo.m_List.m_Renderer.Update();

			combo.InteractiveBorderFlag	= true;

			Size size				= NUIRenderer.MeasureText(g, comm.m_Properties.m_sText, m_Parent.Font, l1II1llI1);
			size.Width				+= itemHeight + 8;
			size.Width				= Math.Min(size.Width, rect.Width - 50);
			Rectangle comboRect		= new Rectangle(rect.Left + size.Width + 1, rect.Top, rect.Width-size.Width - 2, rect.Height-1);
			// State and scheme are saved, overridden for painting and restored, so the shared
			// hosted combo keeps its own look.
			InteractiveState state	= combo.m_State;
			combo.m_State			= item.Hovered && this.m_Parent.ContainsFocus ? 
				InteractiveState.Hovered : 
				InteractiveState.Default;

			NPalette comboPalette	= combo.Palette;
			ColorScheme savedScheme = comboPalette.l1llll1I;
			if(comboPalette.IsWindowsClassicThemeEnabled)
				comboPalette.l1llll1I = ColorScheme.Standard;

			combo.PaintControl(g, comboRect, this.m_Parent.Enabled);

			comboPalette.l1llll1I	= savedScheme;
			combo.m_State			= state;
		}
		#endregion
	}
}
