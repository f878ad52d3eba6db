/*
 * Keeps a command's layout state, which its owner reads and writes through the internal fields:
 * bounds, measured text and image sizes, current state and style, and flags for capture, wrapping
 * and visibility. The public properties give read-only views, and Visible joins the layout's own
 * hidden and collapsed flags with the command's visible property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Holds the layout state of a command.
	/// </summary>   
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public partial class CommandLayout2
	{                         
		#region Constructors	
		internal CommandLayout2(NCommand parent)
		{
			m_Command = parent;
			m_State = CommandState.Default; 
			m_CurrStyle = CommandStyle.Image;
			m_Bounds = Rectangle.Empty;
			m_TextSize = Size.Empty;
			m_ImageSize = Size.Empty;
			m_Capture = false;
			m_Active = true;
			m_Scale = 1;
			m_Dirty = false;
		}
		#endregion

		#region Properties
		public Rectangle Bounds{ get{ return m_Bounds; } }
		public CommandState State{ get{ return m_State; } }
		public bool Visible
		{
			get
			{
				// True only when the command is neither hidden nor collapsed here and its
				// properties' m_bVisible is set; it reads m_Command, so the parent must not be
				// null.
				if(m_Hidden)
					return false;
				if(!m_Command.m_Properties.m_bVisible)
					return false;
				if(m_Collapsed)
					return false;
				return true;
			}
		}
		public Size TextSize{get{ return m_TextSize; }}
		public bool Capture
		{
			get
			{
				return m_Capture;
			}
		}

		public bool Wrapped
		{
			get
			{
				return m_Wrapped;
			}
		}
		#endregion
					
		#region Fields
		internal CommandState m_State;
		internal CommandStyle m_CurrStyle;		   
		internal bool	m_Hidden;
		internal Rectangle m_Bounds;
		internal Size m_TextSize;
		internal Size m_ImageSize;
		internal bool m_Collapsed;
		internal bool	m_Capture;
		internal bool	m_Wrapped;
		internal bool	m_Active;
		internal int m_Index;
		internal int m_Scale;
		internal bool m_Dirty;
        
		// DO NOT SERIALIZE BELOW
		[NonSerialized]
		internal NCommand m_Command;
 		#endregion
	}
}
