using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// The border a control draws in its non-client area: it reserves the border's width on each
	/// side when the window calculates its client area (WM_NCCALCSIZE) and paints the border in
	/// the palette's colours when the window paints its frame (WM_NCPAINT). The style Default
	/// takes the control's default style (INControlBorderProvider.DefaultBorderStyle).
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class NControlBorder
	{
		#region Constructors

		public NControlBorder(Control owner)
		{
			m_Owner = owner;
			m_BorderStyle = BorderStyle3D.Default;
			m_bInteractive = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// The style of the border; Default takes the control's default style.
		/// </summary>
		[DefaultValue(BorderStyle3D.Default)]
		[Description("The style of the border; Default takes the control's default style.")]
		public BorderStyle3D BorderStyle
		{
			get { return m_BorderStyle; }
			set
			{
				if (m_BorderStyle == value)
					return;
				m_BorderStyle = value;
				Update();
			}
		}

		/// <summary>
		/// Whether the border is drawn in the highlight colour while the control is hot (focused or
		/// under the mouse).
		/// </summary>
		[DefaultValue(true)]
		[Description("Whether the border is drawn in the highlight colour while the control is hot.")]
		public bool InteractiveBorder
		{
			get { return m_bInteractive; }
			set
			{
				m_bInteractive = value;
				Update();
			}
		}

		/// <summary>
		/// The width of the border on each side, in pixels.
		/// </summary>
		[Browsable(false)]
		public int BorderWidth
		{
			get { return GetWidth(l1Il1Ill); }
		}

		/// <summary>
		/// The style drawn: BorderStyle, or the control's default style for Default.
		/// </summary>
		internal BorderStyle3D l1Il1Ill
		{
			get
			{
				if (m_BorderStyle != BorderStyle3D.Default)
					return m_BorderStyle;
				INControlBorderProvider provider = m_Owner as INControlBorderProvider;
				BorderStyle3D style = provider != null ? provider.DefaultBorderStyle : BorderStyle3D.Fixed3D;
				return style == BorderStyle3D.Default ? BorderStyle3D.Fixed3D : style;
			}
		}

		// The names the controls use for the style, the width and the interactive flag.
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BorderStyle3D Style { get { return BorderStyle; } set { BorderStyle = value; } }
		internal int m_BorderWidth { get { return BorderWidth; } }
		internal int lI1I11lIl { get { return BorderWidth; } }
		internal int Width { get { return BorderWidth; } }
		internal int BorderThickness { get { return BorderWidth; } }
		internal bool InteractiveBorderFlag { get { return m_bInteractive; } }
		internal bool l1llI111lI { get { return m_bInteractive; } }

		#endregion

		#region Methods

		/// <summary>
		/// Lets the control take over a change of the border: it calculates its non-client area
		/// again and repaints.
		/// </summary>
		public void Update()
		{
			INControlBorderProvider provider = m_Owner as INControlBorderProvider;
			if (provider != null)
				provider.UpdateBorder();
			if (m_Owner.IsHandleCreated)
				m_Owner.Invalidate(true);
		}

		/// <summary>
		/// Handles WM_NCCALCSIZE: the client rectangle the message carries (the first rectangle of
		/// its NCCALCSIZE_PARAMS, or its RECT) shrinks by the border width on each side.
		/// </summary>
		public void CalcNonClientSize(ref Message m)
		{
			int width = BorderWidth;
			if (width == 0 || m.LParam == IntPtr.Zero)
				return;
			RECT rect = (RECT)Marshal.PtrToStructure(m.LParam, typeof(RECT));
			rect.left += width;
			rect.top += width;
			rect.right = Math.Max(rect.left, rect.right - width);
			rect.bottom = Math.Max(rect.top, rect.bottom - width);
			Marshal.StructureToPtr(rect, m.LParam, false);
		}

		/// <summary>
		/// Handles WM_NCPAINT: paints the border of control along the edges of its window.
		/// </summary>
		public void PaintNonClient(Control control, NPalette palette, Message m)
		{
			if (BorderWidth == 0 || !control.IsHandleCreated)
				return;
			m.HWnd = control.Handle;
			PaintEventArgs e = BeginWindowPaint(ref m);
			if (e == null)
				return;
			try
			{
				PaintBorder(e.Graphics, control, palette);
			}
			finally
			{
				EndWindowPaint(ref m, e);
			}
		}

		// The names the controls use for the two message handlers.
		internal void ProcessNCCALCSIZE(ref Message m) { CalcNonClientSize(ref m); }
		internal void OnWMNCCALCSIZE(ref Message m) { CalcNonClientSize(ref m); }
		internal void OnNcCalcSize(ref Message m) { CalcNonClientSize(ref m); }
		internal void lI11I11I1(ref Message m) { CalcNonClientSize(ref m); }
		internal void ProcessNCPAINT(Control control, NPalette palette, Message m) { PaintNonClient(control, palette, m); }
		internal void OnWMNCPAINT(Control control, NPalette palette, Message m) { PaintNonClient(control, palette, m); }
		internal void OnNcPaint(Control control, NPalette palette, Message m) { PaintNonClient(control, palette, m); }
		internal void l1lllIlI1I(Control control, NPalette palette, Message m) { PaintNonClient(control, palette, m); }

		/// <summary>
		/// Draws the border of control into g, whose origin is the top-left corner of the window.
		/// </summary>
		internal void PaintBorder(Graphics g, Control control, NPalette palette)
		{
			INControlBorderProvider provider = control as INControlBorderProvider;
			NPaletteColorTable colors = palette.m_ColorTable;
			Color baseColor = provider != null ? provider.DefaultBaseBorderColor : colors.m_Control.Color;
			bool hot = m_bInteractive && provider != null && provider.IsBorderHot && control.Enabled;
			Color borderColor = hot ? colors.HighlightInfo.Color : colors.ControlBorderInfo.Color;
			if (!control.Enabled)
				borderColor = colors.ControlBorderInfo.GetGrayed(-30);

			Rectangle rect = new Rectangle(0, 0, control.Width - 1, control.Height - 1);
			BorderStyle3D style = l1Il1Ill;
			if (style == BorderStyle3D.WindowsXP || style == BorderStyle3D.Solid || style == BorderStyle3D.Single)
				style = BorderStyle3D.Flat;
			NUIRenderer.DrawBorder3D(g, rect, style, baseColor, borderColor);

			// A wider border than the lines drawn (Double) has its gap filled with the base colour.
			if (style == BorderStyle3D.Double)
			{
				rect.Inflate(-1, -1);
				using (Pen pen = new Pen(baseColor))
					g.DrawRectangle(pen, rect);
			}
		}

		/// <summary>
		/// The border width of a style: none for None, one line for the flat and single-edge
		/// styles, two for the three-dimensional ones, three for Double.
		/// </summary>
		static int GetWidth(BorderStyle3D style)
		{
			switch (style)
			{
				case BorderStyle3D.None:
					return 0;
				case BorderStyle3D.Fixed3D:
				case BorderStyle3D.Raised:
				case BorderStyle3D.Sunken:
				case BorderStyle3D.Raised2:
				case BorderStyle3D.Etched:
				case BorderStyle3D.Bump:
				case BorderStyle3D.Flat3D:
				case BorderStyle3D.FlatThick:
				case BorderStyle3D.RaisedInnerSunkenOuter:
				case BorderStyle3D.SunkenInnerRaisedOuter:
				case BorderStyle3D.Float:
				case BorderStyle3D.FloatDiamond:
					return 2;
				case BorderStyle3D.Double:
					return 3;
				default:
					return 1;
			}
		}

		/// <summary>
		/// A Graphics on the whole window of the message (the frame included), as the window DC of
		/// Windows gives: Windows Forms under Mono paints the non-client area this way. Null where
		/// there is no such painting.
		/// </summary>
		internal static PaintEventArgs BeginWindowPaint(ref Message m)
		{
			if (s_PaintEventStart == null)
				return null;
			object[] args = { m, m.HWnd, false };
			PaintEventArgs e = s_PaintEventStart.Invoke(null, args) as PaintEventArgs;
			m = (Message)args[0];
			return e;
		}

		internal static void EndWindowPaint(ref Message m, PaintEventArgs e)
		{
			object[] args = { m, m.HWnd, false, e };
			s_PaintEventEnd.Invoke(null, args);
			m = (Message)args[0];
		}

		#endregion

		#region Nested Types

		[StructLayout(LayoutKind.Sequential)]
		struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		#endregion

		#region Fields

		internal Control m_Owner;
		internal BorderStyle3D m_BorderStyle;
		internal bool m_bInteractive;

		static readonly Type s_XplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
		static readonly MethodInfo s_PaintEventStart = s_XplatUI == null ? null : s_XplatUI.GetMethod("PaintEventStart", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		static readonly MethodInfo s_PaintEventEnd = s_XplatUI == null ? null : s_XplatUI.GetMethod("PaintEventEnd", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

		#endregion
	}
}
