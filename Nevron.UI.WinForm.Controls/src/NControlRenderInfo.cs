/*
 * Carries what a renderer needs to draw a control: its client and bounds rectangles, whether it is
 * enabled and its window handle, and a subclass adds a border style, size and base color. Each
 * property only stores and returns its field, with no checks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Nevron.Utility;

namespace Nevron.UI.WinForm.Controls
{
	public class NControlRenderInfo
	{
		#region Fields

		/// <summary>
		/// Both rectangles start as Rectangle.Empty and neither is derived from the other here; the
		/// caller fills each one.
		/// </summary>
		internal Rectangle    m_ClientRect, m_BoundsRect;

		internal bool         m_Enabled;

		internal IntPtr       m_HWND;

		#endregion

		#region Constructors

		/// <summary>
		/// Defaults describe an enabled control with no window handle and empty rectangles.
		/// </summary>
		public NControlRenderInfo ()
		{
			m_ClientRect			= Rectangle.Empty;
			m_BoundsRect			= Rectangle.Empty;

			m_Enabled		= true;

			m_HWND			= IntPtr.Zero;
		}
		#endregion	
	
		#region Public Properties

		[Browsable(false)]
		public Rectangle ClientRectangle
		{
			get
			{
				return m_ClientRect;
			}
			set
			{
				m_ClientRect = value;
			}
		}

		[Browsable(false)]
		public Rectangle Bounds
		{
			get
			{
				return m_BoundsRect;
			}
			set
			{
				m_BoundsRect = value;
			}
		}

		[Browsable(false)]
		public bool Enabled
		{
			get
			{
				return m_Enabled;
			}
			set
			{
				m_Enabled = value;
			}
		}

		[Browsable(false)]
		public IntPtr ControlHandle
		{
			get
			{
				return m_HWND;
			}
			set
			{
				m_HWND = value;
			}
		}
		#endregion
	}

	public class NControlBorderProviderRenderInfo: NControlRenderInfo
	{
		#region Fields

		internal BorderStyle3D m_BorderStyle;

		/// <summary>
		/// Starts at zero and has no public property, so only code in this assembly can change it.
		/// </summary>
		internal int m_BorderSize;

		internal Color m_BaseBorderColor;

		#endregion

		public NControlBorderProviderRenderInfo () : base()
		{
			m_BorderStyle		= BorderStyle3D.Fixed3D;
			m_BorderSize		= 0;

		    m_BaseBorderColor	= Color.Empty;
		}
		#region Public Properties
		[Browsable(false)]
		public BorderStyle3D BorderStyle
		{
			get
			{
				return m_BorderStyle;
			}
			set
			{
				m_BorderStyle = value;
			}
		}

		[Browsable(false)]
		public Color BaseBorderColor
		{
			get
			{
				return m_BaseBorderColor;
			}
			set
			{
				m_BaseBorderColor = value;
			}
		}
		#endregion
	}

}
