using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
	public sealed partial class NUIManager
	{
		/// <summary>
		/// The global frame template: the appearance of the frames of the forms that use it
		/// (UseGlobalTemplate) and set none of their own; by default a frame drawn in the palette.
		/// </summary>
		internal static NFrameAppearance l1lIIlIllI = new NFrameAppearance();

		/// <summary>
		/// Registers a window that paints its own frame with the library (as a component).
		/// </summary>
		internal static void lIl1l1IIIl(Component window)
		{
			RegisterComponent(window);
		}

		internal static void lIl1IlI111(Component window)
		{
			UnregisterComponent(window);
		}
	}

	public partial class NPalette
	{
		/// <summary>
		/// Whether controls paint the Windows classic look: the palette keeps the Windows colours
		/// and Windows draws without visual styles.
		/// </summary>
		public bool IsWindowsClassicThemeEnabled
		{
			get { return m_ColorScheme == ColorScheme.WindowsDefault && !IsXPThemeEnabled; }
		}
	}

	public partial class NPaletteColorTable
	{
		// Window frames: the caption (and frame) colour.
		internal NColorInfo l11II1I { get { return CaptionInfo; } }
	}

	public partial class NCommandProperties
	{
		// The command's id (a system command's code), glyph and whether a group starts with it.
		internal int lII11l1ll { get { return m_ID; } set { m_ID = value; } }
		internal CommonGlyphs l11ll11II1 { get { return m_Glyphs; } set { m_Glyphs = value; } }
	}

	public partial class NMenuOptions
	{
		/// <summary>
		/// Whether the image column is doubled (an image beside the check mark).
		/// </summary>
		internal bool l1lIIIIl11 { get { return showImageAndCheck; } set { showImageAndCheck = value; } }
	}

	public sealed partial class NControlHelper
	{
		const int WM_SETREDRAW = 0x000B;
		const int WM_MOUSELEAVE = 0x02A3;
		const int WM_NCMOUSELEAVE = 0x02A2;
		const uint TME_LEAVE = 0x2;
		const uint TME_NONCLIENT = 0x10;
		const uint TME_CANCEL = 0x80000000;

		/// <summary>
		/// Asks for WM_MOUSELEAVE (WM_NCMOUSELEAVE with TME_NONCLIENT) once the mouse leaves the
		/// control's client area (its frame); TME_CANCEL stops asking. The mouse is looked at on a
		/// timer.
		/// </summary>
		public static void TrackMouseEvent(Control control, uint flags)
		{
			Timer timer;
			s_Trackers.TryGetValue(control, out timer);
			if ((flags & TME_CANCEL) != 0 || (flags & TME_LEAVE) == 0)
			{
				if (timer != null)
				{
					timer.Dispose();
					s_Trackers.Remove(control);
				}
				return;
			}
			if (timer != null || !control.IsHandleCreated)
				return;

			bool nonClient = (flags & TME_NONCLIENT) != 0;
			timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				if (!control.IsDisposed && control.IsHandleCreated)
				{
					Point pt = Control.MousePosition;
					Rectangle window = control.Parent == null ? control.Bounds : control.Parent.RectangleToScreen(control.Bounds);
					Rectangle client = control.RectangleToScreen(control.ClientRectangle);
					bool inside = nonClient ? window.Contains(pt) && !client.Contains(pt) : client.Contains(pt);
					if (inside)
						return;
				}
				timer.Dispose();
				s_Trackers.Remove(control);
				if (!control.IsDisposed && control.IsHandleCreated)
					Nevron.Utility.NUser32.SendMessage(control.Handle, nonClient ? WM_NCMOUSELEAVE : WM_MOUSELEAVE, IntPtr.Zero, IntPtr.Zero);
			};
			s_Trackers[control] = timer;
			timer.Start();
		}

		/// <summary>
		/// The innermost visible control of the application's forms at a screen point, or null.
		/// </summary>
		public static Control ControlFromPoint(Point pt)
		{
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
			{
				Control control = Application.OpenForms[i];
				if (!control.Visible || !control.Bounds.Contains(pt))
					continue;
				Control child;
				while ((child = control.GetChildAtPoint(control.PointToClient(pt))) != null && child.Visible)
					control = child;
				return control;
			}
			return null;
		}

		/// <summary>
		/// Stops (false) or resumes (true) the window's redrawing.
		/// </summary>
		public static void UpdateVisibility(IntPtr handle, bool visible)
		{
			Nevron.Utility.NUser32.SendMessage(handle, WM_SETREDRAW, new IntPtr(visible ? 1 : 0), IntPtr.Zero);
		}

		/// <summary>
		/// The child controls of parent that are docked.
		/// </summary>
		public static ArrayList GetDockedControls(Control parent)
		{
			ArrayList docked = new ArrayList();
			foreach (Control child in parent.Controls)
			{
				if (child.Dock != DockStyle.None)
					docked.Add(child);
			}
			return docked;
		}

		static readonly System.Collections.Generic.Dictionary<Control, Timer> s_Trackers = new System.Collections.Generic.Dictionary<Control, Timer>();
	}
}
